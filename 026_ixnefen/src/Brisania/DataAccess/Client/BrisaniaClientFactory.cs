/*
 * Supplies the Brisania ADO.NET provider objects through the standard DbProviderFactory overrides,
 * so generic data-access code can build commands, connections, parameters and adapters without
 * naming Brisania types. Each factory method returns a fresh object and, when Debug.TRACE is set,
 * first reports its class and method name through Debug.logMethod.
 */
using System.Data.Common;
using System.Reflection;

using ixnefen;

namespace Brisania.DataAccess.Client
{
    public class BrisaniaClientFactory : DbProviderFactory
    {
        /// <summary>
        /// Shared instance; provider registration through DbProviderFactories reads a public static
        /// field named Instance, though the public constructor still allows other instances.
        /// </summary>
        public static readonly BrisaniaClientFactory Instance = new BrisaniaClientFactory();

        /// <summary>
        /// As a field it hides the inherited property only when accessed through this type; code
        /// holding a DbProviderFactory reference reads the base property instead.
        /// </summary>
        public bool CanCreateDataSourceEnumerator;

        public BrisaniaClientFactory()
        {
            if(Debug.TRACE)
            {
                // GetCurrentMethod here yields ".ctor", and GetType().Name gives the runtime type,
                // so a subclass logs its own name.
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
        }

        public override DbCommand CreateCommand()
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
            // A new command on every call; nothing is cached or shared between callers.
            return new BrisaniaCommand();
        }

        public override DbCommandBuilder CreateCommandBuilder()
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
            return new BrisaniaCommandBuilder();
        }

        public override DbConnection CreateConnection()
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
            return new BrisaniaConnection();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
            return new BrisaniaConnectionStringBuilder();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
            return new BrisaniaDataAdapter();
        }

        public override DbDataSourceEnumerator CreateDataSourceEnumerator()
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
            // Returns an enumerator whatever CanCreateDataSourceEnumerator holds.
            return new BrisaniaDataSourceEnumerator();
        }

        public override DbParameter CreateParameter()
        {
            if(Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, new object[]{MethodBase.GetCurrentMethod().Name});
            }
            return new BrisaniaParameter();
        }
    }
}
