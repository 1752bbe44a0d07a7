/*
 * Holds a name and an optional address that only the constructors set; the class has no setters,
 * so the values do not change after construction. Both getters write a trace entry before
 * returning when Debug.TRACE is on.
 */
using System.Data.Common;
using System.Reflection;
using ixnefen;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace Brisania.DataAccess.Client
{
	public sealed class BrisaniaAQAgent
	{
		/// <summary>
		/// Stays null when the one-argument constructor is used.
		/// </summary>
		private string address;

		// Members
		private string name;

		// Constructors
		public BrisaniaAQAgent(string name)
		{
			// The name is stored before the trace check, so it is set whether or not tracing is
			// on.
			this.name = name;
			if (Debug.TRACE)
			{
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			}
		}

		public BrisaniaAQAgent(string name, string address)
		{
			this.name = name;
			this.address = address;
			if (Debug.TRACE)
			{
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			}
		}

		// Public instance properties
		public string Address
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return address;
			}
		}

		public string Name
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return name;
			}
		}
	}
}
