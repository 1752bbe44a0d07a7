/*
 * Marks a class or struct, once and without passing to derived types, with a non-empty UDT type
 * name that is fixed at construction and read back through a getter. Both the constructor and the
 * getter log a trace line when tracing is on.
 */
using System;

/**
 * @file BrisaniaCustomTypeMappingAttribute.cs
 * @details @ref Brisania.DataAccess.Types.BrisaniaCustomTypeMappingAttribute 정의 파일
 */
namespace Brisania.DataAccess.Types
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public sealed class BrisaniaCustomTypeMappingAttribute : Attribute
    {
        // Fields
        private string udtTypeName;

        // Constructors
        public BrisaniaCustomTypeMappingAttribute(string udtTypeName)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("Start Method ", this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Only null and "" are rejected; a whitespace-only name such as " " is stored.
            if (udtTypeName is null || udtTypeName == "")
            {
                // Thrown without a message or parameter name.
                throw new ArgumentException();
            }

            this.udtTypeName = udtTypeName;
        }

        // Properties
        public string UdtTypeName
        {
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("Start Property ", this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);

                return udtTypeName;
            }
        }
    }
}
