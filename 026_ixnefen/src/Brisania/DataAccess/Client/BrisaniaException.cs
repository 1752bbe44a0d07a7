/*
 * Builds a `DbException` from a numeric error code, resolving the message text and SQL state
 * through two resource bundles loaded from embedded property files when the type is first used.
 * Each constructor takes an error code, looks up its SQL state, fixes the exception's own
 * `Message` and `Number`, and adds exactly one `BrisaniaError` to `Errors`. The `int`/`long`
 * overloads build their text through `getMsg` and `setFirstErrtoException`, while the `string`
 * overloads take the caller's text. With `Debug.TRACE` on, the constructors and property getters
 * log their values.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using ixnefen;
using ixnefen.util;
using System.Resources;

namespace Brisania.DataAccess.Client
{
    [Serializable()]
    public sealed class BrisaniaException : DbException
    {
        private string dataSource;
        private bool isRecoverable;
        private string message;
        private int number;
        private string procedure;

        private const string ODP_ERROR_FILE      = "Brisania.DataAccess.ixnefen.err.Message_gen.properties";
        private const string SQL_STATE_FILE     = "Brisania.DataAccess.ixnefen.err.SqlState_gen.properties";

        /// <summary>
        /// Static initializers run in textual order; the file names come from constants, so both
        /// bundles are built before any constructor runs.
        /// </summary>
        private static TbResourceBundle _errorMsgBundle = new TbResourceBundle(ErrorFileName);
        private static TbResourceBundle _sqlStateBundle = new TbResourceBundle(SqlStateFileName);

        /// <summary>
        /// After construction this holds exactly one entry, because each constructor adds one
        /// error.
        /// </summary>
        private BrisaniaErrorCollection errors = new BrisaniaErrorCollection();
        private string source = "Brisania Data Provider for .NET";

        //designated for internal use
        internal BrisaniaException(string errMsg, int errCode)
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, errMsg, errCode);
            }
            string sqlState = getSQLState(errCode);
            // The caller's text gets the code's key as a prefix, so `Message` and the stored error
            // read as key, colon, text, like `getMsg` output.
            errMsg = TbResourceBundle.getKey(errCode) + ":" + errMsg;
            number = errCode;
            message = errMsg;
            errors.Add(new BrisaniaError(errMsg, sqlState, errCode));
        }

        //designated for internal use
        internal BrisaniaException(int errCode, string subErrMsg)
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, errCode, subErrMsg);
            }
            number = errCode;
            // Unlike the other overloads, the sub-message is used verbatim, with no key prefix and
            // no bundle text.
            message = subErrMsg;
            string sqlState = getSQLState(errCode);
            errors.Add(new BrisaniaError(this.message, sqlState, errCode));
        }

        //designated for internal use
        internal BrisaniaException(int errCode)
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, errCode);
            }
            string sqlState = getSQLState(errCode);
            getMsg(errCode);
            // With an empty sub-message, `Message` becomes just the bundle text for `errCode`. The
            // error added below carries an empty message.
            setFirstErrtoException(errCode, "");
            errors.Add(new BrisaniaError("", sqlState, errCode));
        }

        internal BrisaniaException(int errCode , long subErrMsg)
        {

            errors = new BrisaniaErrorCollection();
            source = "Brisania Data Provider for .NET";

            if (Debug.TRACE == true)
            {
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, errCode, subErrMsg);
            }

            // `Convert.ToString` of a number is never null or empty, so the suffix below is always
            // added. For example, `subErrMsg` 0 gives `Msg` as the `getMsg` text plus " - 0".
            string subMsg = Convert.ToString(subErrMsg);
            string sqlState = getSQLState(errCode);

            string Msg = getMsg(errCode);

            if ((subMsg != null) && !("".Equals(subMsg)))
            {
                Msg = Msg + " - " + subMsg;
            }

            // `message` is still null here, so this sets `Number` and `Message` to the same text
            // as `Msg`.
            setFirstErrtoException(errCode, subMsg);

            errors.Add(new BrisaniaError(Msg, sqlState, errCode));
        }

        internal BrisaniaException(int errCode, int subErrMsg)
        {

            errors = new BrisaniaErrorCollection();
            source = "Brisania Data Provider for .NET";

            if (Debug.TRACE == true)
            {
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, errCode, subErrMsg);
            }

            // Same path as the `long` overload. The number becomes the text after " - ", for
            // example " - 42" for `subErrMsg` 42.
            string subMsg = Convert.ToString(subErrMsg);
            string sqlState = getSQLState(errCode);

            string Msg = getMsg(errCode);

            if ((subMsg != null) && !("".Equals(subMsg)))
            {
                Msg = Msg + " - " + subMsg;
            }

            setFirstErrtoException(errCode, subMsg);

            errors.Add(new BrisaniaError(Msg, sqlState, errCode));
        }

        /// <summary>
        /// Fills `number` and `message` only while `message` is null, so a value set earlier is
        /// never overwritten. The suffix " - sub" is appended only for a non-empty `subErrMsg`.
        /// </summary>
        private void setFirstErrtoException(int errCode, string subErrMsg)
        {
            if (message == null)
            {
                number = errCode;
                message = getMsg(errCode);
                if ((subErrMsg != null) && !("".Equals(subErrMsg)))
                {
                    message = message + " - " + subErrMsg;
                }
            }
        }

        //designated for inside use
        internal static string ErrorFileName
        {
            get
            {
                return BrisaniaException.ODP_ERROR_FILE;
            }
        }

        //designated for inside use
        internal static string SqlStateFileName
        {
            get
            {
                return BrisaniaException.SQL_STATE_FILE;
            }
        }

        /// <summary>
        /// Returns the key for `no`, a colon, and the bundle text. A missing resource file or key
        /// yields a "not found" sentence instead of throwing, so building the exception does not
        /// fail on a lookup.
        /// </summary>
        public string getMsg(int no)
        {
            try
            {
                return TbResourceBundle.getKey(no) + ":" + _errorMsgBundle.getValue(no);
            }
            catch (MissingManifestResourceException)
            {
                return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + BrisaniaException.ErrorFileName + "] is not found.";
            }
            catch (KeyNotFoundException)
            {
                return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + BrisaniaException.ErrorFileName + "] is not found.";
            }
        }

        /// <summary>
        /// Same pattern against the SQL state bundle. The result, including any "not found" text,
        /// becomes the SQL state of the stored error.
        /// </summary>
        public string getSQLState(int no)
        {
            try
            {
                return TbResourceBundle.getKey(no) + ":" + _sqlStateBundle.getValue(no);
            }
            catch (MissingManifestResourceException)
            {
                return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + BrisaniaException.ErrorFileName + "] is not found.";
            }
            catch (KeyNotFoundException)
            {
                return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + BrisaniaException.ErrorFileName + "] is not found.";
            }
        }


        public string DataSource
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, dataSource, "Not Implemented.");
                }
                return dataSource;
            }
        }

        /// <summary>
        /// Returns the collection built in the constructor; callers that change it change this
        /// exception's error list.
        /// </summary>
        public BrisaniaErrorCollection Errors
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, errors);
                }
                return errors;
            }
        }
        public bool IsRecoverable
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, isRecoverable, "Not Implemented.");
                }
                return isRecoverable;
            }
        }
        /// <summary>
        /// Holds the text fixed at construction: the key-prefixed caller text, the verbatim
        /// sub-message, or the bundle text with an optional " - sub" suffix, depending on the
        /// overload.
        /// </summary>
        public override string Message
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, message);
                }
                return message;
            }
        }
        /// <summary>
        /// Equals the `errCode` passed to whichever constructor built the exception.
        /// </summary>
        public int Number
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, number);
                }
                return number;
            }
        }
        public string Procedure
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, procedure, "Not Implemented.");
                }
                return procedure;
            }
        }
        /// <summary>
        /// Returns the provider name assigned in the field initializer.
        /// </summary>
        public override string Source
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, source, "Not Implemented.");
                }
                return source;
            }
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod("Start Method ", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// String concatenation treats a null `Message` or `StackTrace` as empty. An exception
        /// never thrown therefore prints its message followed by a bare newline.
        /// </summary>
        public override string ToString()
        {
            return this.Message + "\n" + this.StackTrace;
        }
    }
}
