/*
 * Records operational events in the system database, filtered by a per-company minimum level, with
 * a local text file as a fallback record when the database write fails. Each event becomes one
 * SYSOPEREVENTLOG header row and one SYSOPEREVENTLOGIMG row holding the long content, both written
 * through a Big2DBObject opened for "SYS" and closed afterwards.
 */
using System;
using FenlaVan.Core;
using System.Data;

namespace FenlaVan.Common.Manager
{
    public static class Big2EventManager
    {
        /// <summary>
        /// Events logged without a company id go under the "CO" company.
        /// </summary>
        public static void AddEventLog(EnumBig2EventLevel eventLevel, string strCATEGORY, string strKEYWORDSTR, string strSOURCESTR, string strADDCONTENT)
        {
            AddEventLog(eventLevel, "CO", strCATEGORY, strKEYWORDSTR, strSOURCESTR, strADDCONTENT);
        }

        public static void AddEventLog(EnumBig2EventLevel eventLevel, string strCOID, string strCATEGORY, string strKEYWORDSTR, string strSOURCESTR, string strADDCONTENT)
        {
            // The company option EventLevelCD must name a member of EnumBig2EventLevel, or
            // Enum.Parse throws before any connection object is created. Levels compare by enum
            // value, so an event is kept only when its value is at least the configured one.
            EnumBig2EventLevel logLevelCd = (EnumBig2EventLevel)Enum.Parse(typeof(EnumBig2EventLevel), Big2OptionManager.GetCoOption(strCOID, "EventLevelCD"));
            if (eventLevel < logLevelCd) return;
            Big2DBObject obj = new Big2DBObject("SYS");

            try
            {
                DataTable masterTable = obj.SysDBIO.GetEmptyTable("SYSOPEREVENTLOG");
                DataRow masterRow = masterTable.NewRow();
                masterRow["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                masterRow["SEQNO"] = Big2OperLastSeqnoManager.GetLastSeqno("EVENTLOG", obj.SysDBIO);
                masterRow["ID"] = Guid.NewGuid().ToString();
                masterRow["EVENTLEVELCD"] = eventLevel.ToString();
                masterRow["CATEGORY"] = strCATEGORY;
                masterRow["KEYWORDSTR"] = strKEYWORDSTR;
                masterRow["HOSTID"] = System.Net.Dns.GetHostName();
                masterRow["PROCID"] = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
                // A null or empty company id is stored as "CO".
                masterRow["COID"] = (string.IsNullOrEmpty(strCOID) ? "CO" : strCOID);
                masterRow["SOURCESTR"] = strSOURCESTR;
                masterRow["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                masterRow["MODIFYPROTECTHASH"] = "hash";

                masterTable.Rows.Add(masterRow);

                DataTable imgTable = obj.SysDBIO.GetEmptyTable("SYSOPEREVENTLOGIMG");
                DataRow imgRow = imgTable.NewRow();

                // The image row copies TXDATE (today as yyyyMMdd), SEQNO and the new GUID ID from
                // the header, which ties the content to its header row.
                imgRow["TXDATE"] = masterRow["TXDATE"];
                imgRow["SEQNO"] = masterRow["SEQNO"];
                imgRow["ID"] = masterRow["ID"];
                imgRow["ADDCONTENT"] = strADDCONTENT;
                imgRow["MODIFYPROTECTHASH"] = "hash";

                imgTable.Rows.Add(imgRow);

                obj.SysDBIO.UpdateTable("SYSOPEREVENTLOG", masterTable);
                obj.SysDBIO.UpdateTable("SYSOPEREVENTLOGIMG", imgTable);
            }
            catch (Exception e)
            {
                // On failure the arguments and the exception go to the local file, then the
                // exception is rethrown; the finally block still closes the connection object.
                WriteSystemEventLog("AddEventLog[" + strCOID + "][" + strCATEGORY + "][" + strKEYWORDSTR + "][" + strSOURCESTR + "][" + strADDCONTENT + "]");
                WriteSystemEventLog(e.ToString());
                throw e;
            }
            finally
            {
                if (obj != null) obj.Close();   
            }
        }

        /// <summary>
        /// Appends a timestamped entry to a fixed file under /tmp, creating the directory if
        /// needed; every error is swallowed, so this method never throws.
        /// </summary>
        public static void WriteSystemEventLog(string log)
        {
            try
            {
                if (!System.IO.Directory.Exists("/tmp")) System.IO.Directory.CreateDirectory("/tmp");

                using (System.IO.FileStream fs = new System.IO.FileStream("/tmp/FenlaVan_Login_Exception_Log.txt", System.IO.FileMode.Append, System.IO.FileAccess.Write))
                {
                    byte[] buffer = System.Text.Encoding.Default.GetBytes(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + Environment.NewLine + log + Environment.NewLine);
                    fs.Write(buffer, 0, buffer.Length);
                }
            }
            catch
            {
            }
        }
    }
}
