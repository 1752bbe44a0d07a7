/*
 * Hands out numbers from counters stored in the BIG2SYSCOSEQNO and BIG2SYSCOSUBSEQNO tables. Each
 * call reserves a block of cnt consecutive numbers and returns the first one. Every full overload
 * pushes the caller's connections, opens a transaction, reads the counter row with a for-update
 * query, writes the advanced value back, commits, and pops the connections in a finally block.
 * When no row exists yet, a static lock around a second read decides which caller in this process
 * inserts the row, seeded from a setup option. The main counters can also restart when the day,
 * month or year changes.
 */
using System;
using System.Collections.Generic;
using System.Data;

using FenlaVan.Core;

namespace FenlaVan.Common.Manager
{
    public static class Big2SysCoLastSeqnoManager
    {
        /// <summary>
        /// Serializes the re-read-and-insert path of GetLastSeqno; being static, it is shared by
        /// every caller in the process.
        /// </summary>
        static private object _Sync = new object();
        /// <summary>
        /// Plays the same role for GetLastObjSubSeqno, independently of _Sync.
        /// </summary>
        static private object _SyncSub = new object();
        /// <summary>
        /// Reserves one number, using the DBObject of the given Big2DBIO.
        /// </summary>
        public static int GetLastSeqno(string coId, string jobId, string jobObjKindId, string jobSeqNoTypeCd, Big2DBIO dbio)
        {
            return GetLastSeqno(coId, jobId, jobObjKindId, jobSeqNoTypeCd, 1, dbio.DBObject);
        }

        /// <summary>
        /// Reserves cnt numbers, using the DBObject of the given Big2DBIO.
        /// </summary>
        public static int GetLastSeqno(string coId, string jobId, string jobObjKindId, string jobSeqNoTypeCd, int cnt, Big2DBIO dbio)
        {
            return GetLastSeqno(coId, jobId, jobObjKindId, jobSeqNoTypeCd, cnt, dbio.DBObject);
        }

        /// <summary>
        /// Reserves one number on the given DBObject.
        /// </summary>
        public static int GetLastSeqno(string coId, string jobId, string jobObjKindId, string jobSeqNoTypeCd, Big2DBObject dbObject)
        {
            return GetLastSeqno(coId, jobId, jobObjKindId, jobSeqNoTypeCd, 1, dbObject);
        }

        /// <summary>
        /// Returns the first of cnt consecutive numbers for the key (coId, jobId, jobObjKindId,
        /// jobSeqNoTypeCd) and stores the number after the block as LASTSEQNO, so the stored value
        /// is the next one to hand out. Example: with LASTSEQNO 10 and cnt 3 it returns 10 and
        /// stores 13, reserving 10, 11 and 12.
        /// </summary>
        public static int GetLastSeqno(string coId, string jobId, string jobObjKindId, string jobSeqNoTypeCd, int cnt, Big2DBObject dbObject)
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("COID", coId);
            keyValues.Add("JOBID", jobId);
            keyValues.Add("JOBOBJKINDID", jobObjKindId);
            keyValues.Add("JOBSEQNOTYPECD", jobSeqNoTypeCd);

            // Paired with PopConnections in the finally block, so the caller's connection state is
            // restored on every return and on exceptions.
            dbObject.PushConnections();
            try
            {
                decimal resultNo;
                // The option gives the first number of a new or restarted counter; a missing or
                // non-numeric value falls back to 1.
                string sysCoStartingSeqnoS = Big2DBIOManager.GetSetupOption("Big2SysCoStartSeqno");
                if (decimal.TryParse(sysCoStartingSeqnoS, out resultNo) == false) resultNo = 1;
                dbObject.BeginTransaction();
                // Read after BeginTransaction so that the row lock, the UpdateTable and the Commit
                // all belong to one transaction.
                DataTable seqnoDt = dbObject.SysDBIO.ExecuteQueryForUpdate("BIG2SYSCOSEQNO", "SelectKey4", keyValues);
                // Fast path: an existing row is advanced without taking the lock.
                if (seqnoDt != null && seqnoDt.Rows.Count == 1)
                {
                    // Update Only Detected
                    DataRow seqnoDr = seqnoDt.Rows[0];

                    DateTime txDateTime = Big2CommonUtility.GetSystemDateTime();
                    string beforeTxDate = "";
                    string afterTxDate = "";
                    // Picks the period to compare: the full date for DD, year and month for MM,
                    // year for YY. Any other code leaves both strings empty, so they compare equal
                    // and the counter never restarts. MM and YY cut a prefix of TXDATE, which
                    // throws if the stored value is shorter than 6 or 4 characters.
                    switch (jobSeqNoTypeCd)
                    {
                        case "DD":
                            beforeTxDate = seqnoDr["TXDATE"].ToString();
                            afterTxDate = txDateTime.ToString("yyyyMMdd");
                            break;
                        case "MM":
                            beforeTxDate = seqnoDr["TXDATE"].ToString().Substring(0, 6);
                            afterTxDate = txDateTime.ToString("yyyyMM");
                            break;
                        case "YY":
                            beforeTxDate = seqnoDr["TXDATE"].ToString().Substring(0, 4);
                            afterTxDate = txDateTime.ToString("yyyy");
                            break;
                    }
                    // A new period restarts the counter. Example: with start 1 and cnt 2, a row
                    // last touched in an earlier month under MM returns 1 and stores 3, whatever
                    // LASTSEQNO held before.
                    if (beforeTxDate != afterTxDate)
                    {
                        seqnoDr["LASTSEQNO"] = resultNo + cnt;
                    }
                    else
                    {
                        resultNo = Convert.ToDecimal(seqnoDr["LASTSEQNO"]);
                        seqnoDr["LASTSEQNO"] = resultNo + cnt;
                    }
                    // TXDATE is always rewritten as today's full yyyyMMdd, whatever the type code,
                    // so the next call compares against this call's period.
                    seqnoDr["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                    seqnoDr["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                    seqnoDr["MODIFYPROTECTHASH"] = "hash";
                    dbObject.SysDBIO.UpdateTable("BIG2SYSCOSEQNO", seqnoDt);
                    dbObject.Commit();
                    // The decimal-to-int cast throws OverflowException if the value is outside the
                    // int range.
                    return (int)resultNo;
                }

                // No row was found, so callers in this process take turns here. The repeated query
                // sees a row inserted by an earlier holder of the lock, so within this process
                // only the first caller inserts.
                lock (_Sync)
                {
                    DataTable seqnoDt2 = dbObject.SysDBIO.ExecuteQueryForUpdate("BIG2SYSCOSEQNO", "SelectKey4", keyValues);
                    if (seqnoDt2 == null || seqnoDt2.Rows.Count != 1)
                    {
                        // The new row is seeded with start + cnt and the start value is returned.
                        // Example: with start 1 and cnt 5 it stores 6 and returns 1.
                        DataTable newSeqnoDt = dbObject.SysDBIO.GetEmptyTable("BIG2SYSCOSEQNO");
                        DataRow newSeqnoDr = newSeqnoDt.NewRow();
                        newSeqnoDr["COID"] = coId;
                        newSeqnoDr["JOBID"] = jobId;
                        newSeqnoDr["JOBOBJKINDID"] = jobObjKindId;
                        newSeqnoDr["JOBSEQNOTYPECD"] = jobSeqNoTypeCd;
                        newSeqnoDr["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                        newSeqnoDr["LASTSEQNO"] = resultNo + cnt;
                        newSeqnoDr["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                        newSeqnoDr["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                        newSeqnoDt.Rows.Add(newSeqnoDr);

                        dbObject.SysDBIO.UpdateTable("BIG2SYSCOSEQNO", newSeqnoDt);
                        dbObject.Commit();
                        return (int)resultNo;
                    }

                    // Another caller created the row in the meantime; it is advanced with the same
                    // period logic as the fast path.
                    DataRow seqnoDr2 = seqnoDt2.Rows[0];

                    DateTime txDateTime = Big2CommonUtility.GetSystemDateTime();
                    string beforeTxDate = "";
                    string afterTxDate = "";
                    switch (jobSeqNoTypeCd)
                    {
                        case "DD":
                            beforeTxDate = seqnoDr2["TXDATE"].ToString();
                            afterTxDate = txDateTime.ToString("yyyyMMdd");
                            break;
                        case "MM":
                            beforeTxDate = seqnoDr2["TXDATE"].ToString().Substring(0, 6);
                            afterTxDate = txDateTime.ToString("yyyyMM");
                            break;
                        case "YY":
                            beforeTxDate = seqnoDr2["TXDATE"].ToString().Substring(0, 4);
                            afterTxDate = txDateTime.ToString("yyyy");
                            break;
                    }
                    if (beforeTxDate != afterTxDate)
                    {
                        seqnoDr2["LASTSEQNO"] = resultNo + cnt;
                    }
                    else
                    {
                        resultNo = Convert.ToDecimal(seqnoDr2["LASTSEQNO"]);
                        seqnoDr2["LASTSEQNO"] = resultNo + cnt;
                    }
                    seqnoDr2["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                    seqnoDr2["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                    seqnoDr2["MODIFYPROTECTHASH"] = "hash";
                    dbObject.SysDBIO.UpdateTable("BIG2SYSCOSEQNO", seqnoDt2);
                    dbObject.Commit();
                    return (int)resultNo;
                }
            }
            finally
            {
                dbObject.PopConnections();
            }
        }

        /// <summary>
        /// Reserves one sub number, using the DBObject of the given Big2DBIO.
        /// </summary>
        public static int GetLastObjSubSeqno(string coId, string jobId, string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd, Big2DBIO dbio)
        {
            return GetLastObjSubSeqno(coId, jobId, jobObjKindId, strObjId, jobSubSeqNoTypeCd, 1, dbio.DBObject);
        }

        /// <summary>
        /// Reserves cnt sub numbers, using the DBObject of the given Big2DBIO.
        /// </summary>
        public static int GetLastObjSubSeqno(string coId, string jobId, string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd, int cnt, Big2DBIO dbio)
        {
            return GetLastObjSubSeqno(coId, jobId, jobObjKindId, strObjId, jobSubSeqNoTypeCd, cnt, dbio.DBObject);
        }

        /// <summary>
        /// Reserves one sub number on the given DBObject.
        /// </summary>
        public static int GetLastObjSubSeqno(string coId, string jobId, string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd, Big2DBObject dbObject)
        {
            return GetLastObjSubSeqno(coId, jobId, jobObjKindId, strObjId, jobSubSeqNoTypeCd, 1, dbObject);
        }

        /// <summary>
        /// Uses the same reservation scheme as GetLastSeqno, keyed additionally by strObjId and by
        /// jobSubSeqNoTypeCd. Unlike the main counter, this one has no TXDATE and never restarts by
        /// period; it only keeps counting up.
        /// </summary>
        public static int GetLastObjSubSeqno(string coId, string jobId, string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd, int cnt, Big2DBObject dbObject)
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("COID", coId);
            keyValues.Add("JOBID", jobId);
            keyValues.Add("JOBOBJKINDID", jobObjKindId);
            keyValues.Add("OBJID", strObjId);
            keyValues.Add("SUBSEQNOTYPECD", jobSubSeqNoTypeCd);
            dbObject.PushConnections();
            try
            {
                decimal resultNo;
                // The sub counter takes its start value from its own option, again defaulting to
                // 1.
                string sysCoStartingSeqnoS = Big2DBIOManager.GetSetupOption("Big2SysCoStartSeqnoSub");
                if (decimal.TryParse(sysCoStartingSeqnoS, out resultNo) == false) resultNo = 1;
                dbObject.BeginTransaction();
                DataTable seqnoDt = dbObject.SysDBIO.ExecuteQueryForUpdate("BIG2SYSCOSUBSEQNO", "SelectKey5", keyValues);
                if (seqnoDt != null && seqnoDt.Rows.Count == 1)
                {
                    // Update Only Detected
                    DataRow seqnoDr = seqnoDt.Rows[0];
                    // Returns the stored next number and advances it by cnt. Example: stored 4
                    // with cnt 1 returns 4 and stores 5.
                    resultNo = Convert.ToDecimal(seqnoDr["LASTSEQNO"]);
                    seqnoDr["LASTSEQNO"] = resultNo + cnt;
                    seqnoDr["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                    seqnoDr["MODIFYPROTECTHASH"] = "hash";
                    dbObject.SysDBIO.UpdateTable("BIG2SYSCOSUBSEQNO", seqnoDt);
                    dbObject.Commit();
                    return (int)resultNo;
                }

                // Because _SyncSub is a separate lock from _Sync, creating a sub counter does not
                // wait on the creation of a main counter.
                lock (_SyncSub)
                {
                    DataTable seqnoDt2 = dbObject.SysDBIO.ExecuteQueryForUpdate("BIG2SYSCOSUBSEQNO", "SelectKey5", keyValues);
                    if (seqnoDt2 == null || seqnoDt2.Rows.Count != 1)
                    {
                        DataTable newSeqnoDt = dbObject.SysDBIO.GetEmptyTable("BIG2SYSCOSUBSEQNO");
                        DataRow newSeqnoDr = newSeqnoDt.NewRow();
                        newSeqnoDr["COID"] = coId;
                        newSeqnoDr["JOBID"] = jobId;
                        newSeqnoDr["JOBOBJKINDID"] = jobObjKindId;
                        newSeqnoDr["OBJID"] = strObjId;
                        newSeqnoDr["SUBSEQNOTYPECD"] = jobSubSeqNoTypeCd;
                        // The new row stores start + cnt, and the start value itself is returned
                        // as the first number.
                        newSeqnoDr["LASTSEQNO"] = resultNo + cnt;
                        newSeqnoDr["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                        newSeqnoDr["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                        newSeqnoDt.Rows.Add(newSeqnoDr);

                        dbObject.SysDBIO.UpdateTable("BIG2SYSCOSUBSEQNO", newSeqnoDt);
                        dbObject.Commit();
                        return (int)resultNo;
                    }

                    // The row appeared while this caller waited for the lock, so it is advanced
                    // like the fast path.
                    DataRow seqnoDr2 = seqnoDt2.Rows[0];
                    resultNo = Convert.ToDecimal(seqnoDr2["LASTSEQNO"]);
                    seqnoDr2["LASTSEQNO"] = resultNo + cnt;
                    seqnoDr2["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                    seqnoDr2["MODIFYPROTECTHASH"] = "hash";
                    dbObject.SysDBIO.UpdateTable("BIG2SYSCOSUBSEQNO", seqnoDt2);
                    dbObject.Commit();
                    // The same int cast applies here and throws OverflowException outside the int
                    // range.
                    return (int)resultNo;
                }
            }
            finally
            {
                dbObject.PopConnections();
            }
        }
    }
}
