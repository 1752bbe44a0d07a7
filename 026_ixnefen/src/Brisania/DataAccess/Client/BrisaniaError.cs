/*
 * Represents one error reported by the Brisania client as a serializable record whose values
 * cannot change after construction. Only the internal constructor sets data, copying reason, SQL
 * state and vendor code, so only code inside this assembly creates instances. ArrayBindIndex,
 * DataSource, Procedure and Source are never assigned and return 0 or null, and their traces carry
 * the "Not Implemented." label. Message and Number return what the constructor stored.
 */
using System;
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
    [Serializable]
    public sealed class BrisaniaError
    {
        private int arrayBindIndex;
        private string dataSource;
        private string message;
        private int number;
        private string procedure;
        private string source;
        private string state;

        /// <summary>
        /// Values are taken as given with no checks, so a null reason gives a null Message.
        /// </summary>
        internal BrisaniaError(string reason, string sqlState, int vendorCode)
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, reason, sqlState, vendorCode);
            }
            number = vendorCode;
            message = reason;
            state = sqlState;
        }

        public int ArrayBindIndex
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, arrayBindIndex, "Not Implemented.");
                }
                return arrayBindIndex;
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
        public string Message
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
        /// Holds the vendor code passed to the constructor, not the SQL state.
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
        public string Source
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

        /// <summary>
        /// Joins number and message with one space: vendor code 942 and reason "table missing" give
        /// "942 table missing"; a null message gives "942 " because string concatenation treats
        /// null as empty.
        /// </summary>
        public override string ToString()
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "Not Implemented.");
            }
            return number.ToString() + " " + message;
        }
    }
}
