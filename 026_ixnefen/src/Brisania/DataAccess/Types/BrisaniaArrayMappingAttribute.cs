namespace Brisania.DataAccess.Types
{
	using System;
	using System.Reflection;

	using ixnefen;

	/// <summary>
	/// Marks a field or property that is mapped to an array parameter.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	sealed public class BrisaniaArrayMappingAttribute : Attribute
	{
		/// <summary>
		/// Construct and initializes a new instance of the <see cref="BrisaniaArrayMappingAttribute"/> class.
		/// </summary>
		public BrisaniaArrayMappingAttribute()
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);


		}
	}			
}
