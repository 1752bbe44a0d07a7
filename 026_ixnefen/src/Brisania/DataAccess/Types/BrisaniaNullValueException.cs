/*
 * Exception type for a null value, carrying an optional message. It passes that message, or an
 * empty string from the parameterless form, to `BrisaniaTypeException`, and traces each
 * construction when `Debug.TRACE` is set.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using ixnefen;

namespace Brisania.DataAccess.Types
{
    [Serializable]
    public sealed class BrisaniaNullValueException : BrisaniaTypeException
    {
        public BrisaniaNullValueException() : base("")
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
        }

        public BrisaniaNullValueException(string message) : base(message)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, message);
            }
        }

        /// <summary>
        /// Runtime deserialization calls this constructor to rebuild the exception. It must stay
        /// protected with this exact signature for `[Serializable]` round-trips to work.
        /// </summary>
        protected BrisaniaNullValueException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, info.ToString(), context.ToString());
            }
        }
    }
}
