/*
 * Wraps a database behind a connection string with startup, shutdown, SQL execution and version
 * lookup, but each public method and the constructor only write an entry trace when Debug.TRACE is
 * set. No call order is enforced between methods.
 */
using System;
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
	public class BrisaniaDatabase : IDisposable 
	{
	    private string serverVersion;

		public BrisaniaDatabase(String connectionString)
		{
			// The type name comes from GetType(), so a subclass logs under its own name.
			if(Debug.TRACE)
				Debug.logMethod( "Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );			
		}
		
		public String ServerVersion
		{ 
			get
			{
				// GetCurrentMethod() inside a getter yields the accessor name, get_ServerVersion.
				if(Debug.TRACE)
					Debug.logMethod( "Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );	
				return serverVersion;
			}
		}
		
		public void Dispose()
        {
		}
		
		protected void Dispose(bool disposing)		
		{
		}

		public void ExecuteNonQuery(string sql)
		{
			if(Debug.TRACE)
				Debug.logMethod( "Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		}
		
		public void Shutdown() 
		{
			if(Debug.TRACE)
				Debug.logMethod( "Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		}

		/// <summary>
		/// Both overloads log the same name, Shutdown, so the trace cannot tell them apart.
		/// </summary>
		public void Shutdown(BrisaniaDBShutdownMode shutdownMode, bool bCloseDismountAndFinalize) 
		{
			if(Debug.TRACE)
				Debug.logMethod( "Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		} 

		public void Startup() 
		{
			if(Debug.TRACE)
				Debug.logMethod( "Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		}

		public void Startup(BrisaniaDBStartupMode startupMode, String pfile, bool bMountAndOpen) 
		{
			if(Debug.TRACE)
				Debug.logMethod( "Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name )	;	
		}
	}
}
