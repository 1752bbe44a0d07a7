/*
 * Keeps four process-wide counter trees, for database access, job transactions, job modules and
 * other work, and creates each root on first access. The Append methods walk a key path of child
 * nodes under one root and add an elapsed time in milliseconds to the last node's counter. For
 * example, a module call is filed under job, then module, then method.
 */
using FenlaVan.Core.Counter;


namespace FenlaVan.Common.Manager
{
    public static class Big2CounterManager
    {

        /// <summary>
        /// The root is created lazily by the property below, as are the other three roots.
        /// </summary>
        private static Big2CounterNode _DBIO;
        public static Big2CounterNode DBIO
        {
            get
            {
                if( _DBIO == null ) {
                    _DBIO = new Big2CounterNode();
                }
                return _DBIO;
            }
        }

        private static Big2CounterNode _JobTx;
        public static Big2CounterNode JobTx
        {
            get
            {
                if( _JobTx == null ) {
                    _JobTx = new Big2CounterNode();
                }
                return _JobTx;
            }
        }

        private static Big2CounterNode _JobModule;
        public static Big2CounterNode JobModule
        {
            get
            {
                if( _JobModule == null ) {
                    _JobModule = new Big2CounterNode();
                }
                return _JobModule;
            }
        }

        private static Big2CounterNode _Etc;
        public static Big2CounterNode Etc
        {
            get
            {
                if( _Etc == null ) {
                    _Etc = new Big2CounterNode();
                }
                return _Etc;
            }
        }

        /// <summary>
        /// When sqlId is null, the method name fills that level instead. AppendDBIOProcTime, by
        /// contrast, passes sqlId as given.
        /// </summary>
        public static Big2CounterNode GetCounterNode(string jobId, string tableId, string sqlId, string method, string dataProvider )
        {
            return DBIO.GetChild(jobId ).GetChild( tableId ).GetChild( sqlId == null ? method : sqlId ).GetChild( dataProvider );
        }

        public static void AppendDBIOProcTime( string jobId, string tableId, string sqlId, string dataProvider, int milliSeconds )
        {
            DBIO.GetChild( jobId ).GetChild( tableId ).GetChild( sqlId ).GetChild( dataProvider ).Counter.AppendProcTime( milliSeconds );
        }

        public static void AppendJobTxProcTime( string jobId, string txId, string procType, int milliSeconds )
        {
            JobTx.GetChild( jobId ).GetChild( txId ).GetChild( procType ).Counter.AppendProcTime( milliSeconds );
        }

        public static void AppendJobModuleProcTime( string jobId, string moduleId, string method, int milliSeconds )
        {
            JobModule.GetChild( jobId ).GetChild( moduleId ).GetChild( method ).Counter.AppendProcTime( milliSeconds );
        }

        /// <summary>
        /// Other work uses a two-level path, parent then child.
        /// </summary>
        public static void AppendEtcProcTime( string parentId, string childId, int milliSeconds )
        {
            Etc.GetChild( parentId ).GetChild( childId ).Counter.AppendProcTime( milliSeconds );
        }
    }
}
