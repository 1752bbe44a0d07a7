/*
 * Supplies a DbDataSourceEnumerator for the Brisania client that finds no data sources.
 * GetDataSources builds a new DataTable with no columns or rows on every call, so callers that
 * list servers get an empty result rather than an exception. The constructor only writes a trace
 * entry when Debug.TRACE is on.
 */
using System.Data;
using System.Data.Common;
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
    //------------------------------------------------------------------------------------------------
    public class BrisaniaDataSourceEnumerator : DbDataSourceEnumerator
    {
        public BrisaniaDataSourceEnumerator()
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod("Start Method ", GetType().Name,
                                MethodBase.GetCurrentMethod().Name);
            }
        }

        override public DataTable GetDataSources()
        {
            if (Debug.TRACE == true)
            {
                Debug.logMethod("Start Method ", GetType().Name,
                                MethodBase.GetCurrentMethod().Name);
            }
            // Not supported. return blank data table.
            return new DataTable();
        }

    }//class
}//namespace
