/*
 * Stores six settings for an XML save: key and update column arrays, a row tag, a table name, XSLT
 * text and its parameters. Each property reads or writes its backing field directly, and when
 * Debug.TRACE is true it first passes the type name, member name and value to Debug.logMethod. No
 * setter checks its value, so null or empty arrays are stored as given. Clone is the only member
 * that copies the arrays; the getters and setters pass array references straight through.
 */
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
    public sealed class BrisaniaXmlSaveProperties : System.ICloneable
    {
        /// <summary>
        /// Held by reference: the setter stores the caller's array and the getter returns that same
        /// array, so element edits made on either side are seen by both.
        /// </summary>
        private string[] keyColumnsList;
        private string rowTag;
        private string table;
        private string[] updateColumnList;
        private string xslt;
        private string xsltParams;
        /// <summary>
        /// Leaves every field null; the body only makes the optional trace call.
        /// </summary>
        public BrisaniaXmlSaveProperties() {
            if (Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }
        public string[] KeyColumnsList {
            get {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        keyColumnsList, "Not implemented.");
                }

                return keyColumnsList;
            }
            set {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        value, "Not implemented.");
                }

                keyColumnsList = value;
            }
        }
        public string RowTag {
            get {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        rowTag, "Not implemented.");
                }

                return rowTag;
            }
            set {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        value, "Not implemented.");
                }

                rowTag = value;
            }
        }
        public string Table {
            get {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        table, "Not implemented.");
                }

                return table;
            }
            set {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        value, "Not implemented.");
                }

                table = value;
            }
        }
        /// <summary>
        /// The property is named UpdateColumnsList while its field is updateColumnList; both refer
        /// to the same array.
        /// </summary>
        public string[] UpdateColumnsList {
            get {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        updateColumnList, "Not implemented.");
                }

                return updateColumnList;
            }
            set {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        value, "Not implemented.");
                }

                updateColumnList = value;
            }
        }
        public string Xslt {
            get {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        xslt, "Not implemented.");
                }

                return xslt;
            }
            set {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        value, "Not implemented.");
                }

                xslt = value;
            }
        }
        public string XsltParams {
            get {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        xsltParams, "Not implemented.");
                }

                return xsltParams;
            }
            set {
                if (Debug.TRACE)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                        value, "Not implemented.");
                }

                xsltParams = value;
            }
        }
        public object Clone() {
            if (Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name,
                    "Not implemented.");
            }

            // MemberwiseClone copies all six fields by reference, and sharing the string fields is
            // harmless because .NET strings are immutable.
            BrisaniaXmlSaveProperties clone = (BrisaniaXmlSaveProperties)MemberwiseClone();
            // Gives the clone its own array so that changing an element in one copy does not
            // change the other; Array.Clone is shallow, which is enough for string elements, and a
            // null array stays null.
            clone.keyColumnsList = keyColumnsList == null ? null : (string[])keyColumnsList.Clone();
            // Same copy for the update columns, so for example a clone's UpdateColumnsList[0] can
            // be replaced without touching the original.
            clone.updateColumnList = updateColumnList == null ? null : (string[])updateColumnList.Clone();
            return clone;
        }
    }
}
