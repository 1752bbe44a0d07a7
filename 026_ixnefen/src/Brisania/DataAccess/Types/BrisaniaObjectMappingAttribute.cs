/*
 * Marks a property or field with the position or the name it maps to, one mark per member, also
 * seen on overriding members of derived classes. Each constructor fills one of the two settings
 * and leaves the other at its default.
 */
using System;
using System.Reflection;
using System.Data;
using ixnefen;

namespace Brisania.DataAccess.Types
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
                    AllowMultiple = false,
                    Inherited = true)]
    public sealed class BrisaniaObjectMappingAttribute : Attribute
    {
        /// <summary>
        /// -1 is the default kept when the name constructor is used, and an empty string is the
        /// default kept when the index constructor is used.
        /// </summary>
        private int attributeIndex = -1;
        private string attributeName = "";

        public BrisaniaObjectMappingAttribute(int attrIndex)
        {

            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
            
            this.attributeIndex = attrIndex;
        }

        public BrisaniaObjectMappingAttribute(string attrName)
        {

            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            // Stored as given. A null argument makes `AttributeName` return null rather than the
            // empty default.
            this.attributeName = attrName;
        }

        public int AttributeIndex
        {
            get
            {
                if (Debug.TRACE)
                {
                    // Unlike the other types, the log entry here starts with a "Start Property "
                    // label ahead of the type and accessor names.
                    Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return this.attributeIndex;
            }
        }

        public string AttributeName
        {
            get
            {

                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return this.attributeName;
            }
        }
    }
}
