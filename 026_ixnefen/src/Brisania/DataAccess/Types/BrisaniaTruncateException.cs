/*
 * A sealed, serializable exception derived from BrisaniaTypeException. Each constructor forwards
 * to the base and then, when Debug.TRACE is set, logs its arguments under the runtime type name.
 */
using ixnefen;
using System;
using System.Runtime.Serialization;
using System.Reflection;
namespace Brisania.DataAccess.Types
{
  [Serializable]
  public sealed class BrisaniaTruncateException : BrisaniaTypeException
  {
        public BrisaniaTruncateException() : base("")
        {
          if (Debug.TRACE)
          {
              Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
          }
        }

        /// <summary>
        /// With tracing on, constructing this with "x" logs twice, once in the base constructor and
        /// once here. Both entries read BrisaniaTruncateException and .ctor, because GetType()
        /// already returns the derived type inside the base.
        /// </summary>
        public BrisaniaTruncateException(string message) : base(message)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, message);
            }
        }
        
        protected BrisaniaTruncateException(SerializationInfo info, StreamingContext context) 
                : base(info, context)
        {   
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, info.ToString(), context.ToString());
            }
        }
  }
}
