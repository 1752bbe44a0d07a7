/*
 * Fills a table-name column in a caller's DataTable from SYSJOBTABLE, matching rows by job ID and
 * table ID; the short overload uses the column names JOBID, TABLEID and TABLENAME.
 */
using FenlaVan.Core;

namespace FenlaVan.Common.Manager
{
    public static class Big2JobTableManager
    {
        static public void JoinTableName(System.Data.DataTable dt, Big2DBIO dbio)
        {
            JoinTableName(dt, "JOBID", "TABLEID", "TABLENAME", dbio);
        }
        static public void JoinTableName(System.Data.DataTable dt, string colNameJobId, string colNameTableId, string colNameTableName, Big2DBIO dbio)
        {
            System.Data.DataTable jobTableTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTABLE", "SelectKey0");
            Dictionary<string, System.Data.DataRow> idLookup = new Dictionary<string, System.Data.DataRow>();
            foreach (System.Data.DataRow jobTableRec in jobTableTable.Rows)
            {
                // Keys join the job and table IDs with "^", e.g. "J01^T01"; Add throws if two
                // SYSJOBTABLE rows give the same key.
                idLookup.Add(jobTableRec["JOBID"].ToString() + "^" + jobTableRec["TABLEID"].ToString(), jobTableRec);
            }

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                string id = dr[colNameJobId].ToString() + "^" + dr[colNameTableId].ToString();
                // Rows without a match keep their current value in the name column.
                if (idLookup.ContainsKey(id)) {
                    dr[colNameTableName] = idLookup[id]["TABLENAME"];
                }
            }
        }
    }
}
