/*
 * Stores BrisaniaError objects in an ArrayList and hides the base indexer with a typed one, so
 * reads need no cast. Reading a slot that holds another type throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
    [Serializable]
    public sealed class BrisaniaErrorCollection : ArrayList
    {
        /// <summary>
        /// Declared new rather than override, so it applies only through this type; code holding an
        /// ArrayList reference can still store any object.
        /// </summary>
        public new BrisaniaError this[int index]
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, index);
                }
                return (BrisaniaError)base[index];
            }
            set
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, index, value);
                }
                base[index] = value;
            }
        }
    }
}
