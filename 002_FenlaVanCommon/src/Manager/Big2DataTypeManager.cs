/*
 * Converts column data types between a DBMS-specific text form such as "VARCHAR(100)" and a
 * logical type with separate length and precision, using lookup tables read through the system job
 * of the passed Big2DBIO. SYSENVPHYSICALTYPE is keyed by DBMS type code and uppercased physical
 * type, and gives the logical type and whether length and precision are REQ or OPT.
 * SYSENVLOGICALPHYSICALTYPE maps a logical type back to a physical one. Every text builder here
 * follows the same rules: a length of "-1" is written as "max", REQ parts are written every time,
 * and OPT parts only when non-empty and not "0".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using FenlaVan.Core;
using FenlaVan.Data;

namespace FenlaVan.Common.Manager
{
    public static class Big2DataTypeManager
    {
        /// <summary>
        /// Returns the DBMS type text for a physical type and its lengths, and reports through the
        /// out parameters the logical type and the lengths its rules keep. The returned text keeps
        /// the caller's casing of physicalDataType; only the lookup key is uppercased.
        /// </summary>
        public static string MakeDataTypeFromDbms(string dbmsTypeCd, string physicalDataType, string len, string pcsnLen, out string logicalDataType
                                                 , out string logicalLen, out string logicalPcsnLen, Big2DBIO dbio)
        {
            //시스템이 관리하는 데이터 타입을 찾는다.
            Dictionary<string, object> keys = new Dictionary<string, object>();
            keys.Add("DBMSTYPECD", dbmsTypeCd);
            keys.Add("PHYSICALDATATYPEID", physicalDataType.ToUpper());
            DataTable sysEnvPhysicalTypeTable = dbio.DBIOSysJob().ExecuteQueryUseCacheNonTx("SYSENVPHYSICALTYPE", "SelectKey2", keys);
            // An unregistered type yields empty logical values and echoes the input as given:
            // length is written if non-empty, and precision only after a length, e.g.
            // "FOO","10","" gives "FOO(10)".
            if (sysEnvPhysicalTypeTable.Rows.Count < 1)
            {
                logicalDataType = "";
                logicalLen = "";
                logicalPcsnLen = "";
                StringBuilder sb = new StringBuilder();
                sb.Append(physicalDataType);
                if (len.Length > 0)
                {
                    sb.Append("(" + (len == "-1" ? "max" : len));
                    if (pcsnLen.Length > 0)
                    {
                        sb.Append("," + pcsnLen);
                    }
                    sb.Append(")");
                }
                return sb.ToString();
            }

            // Only the first row is used if the query returns several.
            DataRow sysEnvPhysicalTypeRow = sysEnvPhysicalTypeTable.Rows[0];
            logicalDataType = sysEnvPhysicalTypeRow["LOGICALDATATYPEID"].ToString();
            logicalLen = "";
            logicalPcsnLen = "";

            StringBuilder dataTypeSB = new StringBuilder();
            dataTypeSB.Append(physicalDataType);
            string lenUseTypeCd = sysEnvPhysicalTypeRow["LENUSETYPECD"].ToString();
            string pcsnLenUseTypeCd = sysEnvPhysicalTypeRow["PCSNLENUSETYPECD"].ToString();
            // Example: a row with LENUSETYPECD REQ and PCSNLENUSETYPECD OPT, given
            // "NUMBER","10","0", returns "NUMBER(10)" with logicalLen "10" and logicalPcsnLen "",
            // because an OPT precision of "0" is dropped.
            if (lenUseTypeCd == "REQ")
            {
                logicalLen = len;
                // A REQ length always opens the parentheses, and "-1" is shown as "max" while
                // logicalLen keeps the raw "-1".
                dataTypeSB.Append("(" + (len=="-1" ? "max":len));
                if (pcsnLenUseTypeCd == "REQ")
                {
                    logicalPcsnLen = pcsnLen;
                    dataTypeSB.Append("," + pcsnLen);
                }
                else if (pcsnLenUseTypeCd == "OPT")
                {
                    if (pcsnLen.Length > 0 && pcsnLen != "0")
                    {
                        logicalPcsnLen = pcsnLen;
                        dataTypeSB.Append("," + pcsnLen);
                    }
                }
                dataTypeSB.Append(")");
            }
            else if (lenUseTypeCd == "OPT")
            {
                // An OPT length of "" or "0" means no parentheses at all, so any precision given
                // is dropped too.
                if (len.Length > 0 && len != "0")
                {
                    logicalLen = len;
                    dataTypeSB.Append("(" + (len == "-1" ? "max" : len));
                    if (pcsnLenUseTypeCd == "REQ")
                    {
                        logicalPcsnLen = pcsnLen;
                        dataTypeSB.Append("," + pcsnLen);
                    }
                    else if (pcsnLenUseTypeCd == "OPT")
                    {
                        if (pcsnLen.Length > 0 && pcsnLen != "0")
                        {
                            logicalPcsnLen = pcsnLen;
                            dataTypeSB.Append("," + pcsnLen);
                        }
                    }
                    dataTypeSB.Append(")");
                }
            }
            // A LENUSETYPECD other than REQ or OPT leaves the bare physical type and empty logical
            // lengths.
            return dataTypeSB.ToString();
        }

        /// <summary>
        /// Parses text like "decimal(18,2)" without any lookup: parentheses and commas are split
        /// points and empty pieces are dropped, giving "DECIMAL", len "18" and pcsnLen "2"; pieces
        /// that are absent come back as "".
        /// </summary>
        public static string MakePhysicalDataTypeFromDataType(string dataType, out string len, out string pcsnLen)
        {
            string[] splitedDataType = dataType.Trim().Split(new string[] { "(", ",", ")" }, StringSplitOptions.RemoveEmptyEntries);
            string physicalDataType = splitedDataType.Length > 0 ? splitedDataType[0] : "";
            len = splitedDataType.Length > 1 ? splitedDataType[1] : "";
            pcsnLen = splitedDataType.Length > 2 ? splitedDataType[2] : "";
            return physicalDataType.ToUpper();
        }

        /// <summary>
        /// Parses dataType the same way as MakePhysicalDataTypeFromDataType, without uppercasing,
        /// then delegates to the overload below, which uppercases before the lookup.
        /// </summary>
        public static string MakeLogicalDataTypeFromDataType(string dbmsTypeCd, string dataType, out string logicalLen, out string logicalPcsnLen, Big2DBIO dbio)
        {
            string[] splitedDataType = dataType.Trim().Split(new string[] { "(", ",", ")" }, StringSplitOptions.RemoveEmptyEntries);
            string physicalDataType = splitedDataType.Length > 0 ? splitedDataType[0] : "";
            string len = splitedDataType.Length > 1 ? splitedDataType[1] : "";
            string pcsnLen = splitedDataType.Length > 2 ? splitedDataType[2] : "";
            return MakeLogicalDataTypeFromDataType(dbmsTypeCd, physicalDataType, len, pcsnLen, out logicalLen, out logicalPcsnLen, dbio);
        }

        /// <summary>
        /// Returns the logical type for a physical type, or "" when the DBMS has no matching
        /// SYSENVPHYSICALTYPE row, in which case both out lengths are "" as well. Lengths follow
        /// the same REQ/OPT rules as MakeDataTypeFromDbms, but only the values are returned, not
        /// text.
        /// </summary>
        public static string MakeLogicalDataTypeFromDataType(string dbmsTypeCd, string physicalDataType, string len, string pcsnLen
                                                            , out string logicalLen, out string logicalPcsnLen, Big2DBIO dbio)
        {
            physicalDataType = physicalDataType.ToUpper();
            string logicalDataType = "";

            //시스템이 관리하는 데이터 타입을 찾는다.
            Dictionary<string, object> keys = new Dictionary<string, object>();
            keys.Add("DBMSTYPECD", dbmsTypeCd);
            keys.Add("PHYSICALDATATYPEID", physicalDataType);
            DataTable sysEnvPhysicalTypeTable = dbio.DBIOSysJob().ExecuteQueryUseCacheNonTx("SYSENVPHYSICALTYPE", "SelectKey2", keys);
            if (sysEnvPhysicalTypeTable.Rows.Count < 1)
            {
                logicalLen = "";
                logicalPcsnLen = "";
            }
            else
            {

                DataRow sysEnvPhysicalTypeRow = sysEnvPhysicalTypeTable.Rows[0];
                logicalDataType = sysEnvPhysicalTypeRow["LOGICALDATATYPEID"].ToString();
                logicalLen = "";
                logicalPcsnLen = "";

                string lenUseTypeCd = sysEnvPhysicalTypeRow["LENUSETYPECD"].ToString();
                string pcsnLenUseTypeCd = sysEnvPhysicalTypeRow["PCSNLENUSETYPECD"].ToString();
                if (lenUseTypeCd == "REQ")
                {
                    // Reverses the "max" rendering case-insensitively: "MAX" or "max" is stored as
                    // "-1", any other length as given.
                    logicalLen = (len.ToLower()=="max" ? "-1" : len);
                    if (pcsnLenUseTypeCd == "REQ")
                    {
                        logicalPcsnLen = pcsnLen;
                    }
                    else if (pcsnLenUseTypeCd == "OPT")
                    {
                        if (pcsnLen.Length > 0 && pcsnLen != "0")
                        {
                            logicalPcsnLen = pcsnLen;
                        }
                    }
                }
                else if (lenUseTypeCd == "OPT")
                {
                    // An OPT length of "" or "0" keeps both logical lengths empty, whatever
                    // precision was given.
                    if (len.Length > 0 && len != "0")
                    {
                        logicalLen = (len.ToLower() == "max" ? "-1" : len);
                        if (pcsnLenUseTypeCd == "REQ")
                        {
                            logicalPcsnLen = pcsnLen;
                        }
                        else if (pcsnLenUseTypeCd == "OPT")
                        {
                            if (pcsnLen.Length > 0 && pcsnLen != "0")
                            {
                                logicalPcsnLen = pcsnLen;
                            }
                        }
                    }
                }
            }
            return logicalDataType;
        }

        /// <summary>
        /// Builds the DBMS type text for a logical type in two lookups: logical to physical type,
        /// then the rules for that physical type. Returns "" when the logical type is not mapped
        /// for this DBMS, and the bare physical type when that type has no rule row.
        /// </summary>
        public static string MakeDataTypeFromLogicalDataType(string dbmsTypeCd, string logicalDataType, string logicalLen, string logicalPcsnLen, Big2DBIO dbio)
        {
            //시스템이 관리하는 데이터 타입을 찾는다.
            Dictionary<string, object> keys = new Dictionary<string, object>();
            keys.Add("DBMSTYPECD", dbmsTypeCd);
            keys.Add("LOGICALDATATYPEID", logicalDataType);
            DataTable sysEnvLogicalPhysicalTypeTable = dbio.DBIOSysJob().ExecuteQueryUseCacheNonTx("SYSENVLOGICALPHYSICALTYPE", "SelectKey2", keys);
            if (sysEnvLogicalPhysicalTypeTable.Rows.Count < 1)
            {
                return "";
            }
            DataRow sysEnvLogicalPhysicalTypeRow = sysEnvLogicalPhysicalTypeTable.Rows[0];
            string physicalDataType = sysEnvLogicalPhysicalTypeRow["PHYSICALDATATYPEID"].ToString();
            // Non-empty LEN or PCSNLEN in the mapping row replace the passed values; these are
            // by-value parameters, so the caller's variables do not change. E.g. a row LEN of "8"
            // makes the text use 8 even if 20 was passed.
            if (sysEnvLogicalPhysicalTypeRow["LEN"].ToString().Length > 0) logicalLen = sysEnvLogicalPhysicalTypeRow["LEN"].ToString();
            if (sysEnvLogicalPhysicalTypeRow["PCSNLEN"].ToString().Length > 0) logicalPcsnLen = sysEnvLogicalPhysicalTypeRow["PCSNLEN"].ToString();
            
            keys = new Dictionary<string, object>();
            keys.Add("DBMSTYPECD", dbmsTypeCd);
            keys.Add("PHYSICALDATATYPEID", physicalDataType);
            DataTable sysEnvPhysicalTypeTable = dbio.DBIOSysJob().ExecuteQueryUseCacheNonTx("SYSENVPHYSICALTYPE", "SelectKey2", keys);
            if (sysEnvPhysicalTypeTable.Rows.Count < 1)
            {
                return physicalDataType;
            }
            StringBuilder dataTypeSB = new StringBuilder();
            dataTypeSB.Append(physicalDataType);

            DataRow sysEnvPhysicalTypeRow = sysEnvPhysicalTypeTable.Rows[0];
            string lenUseTypeCd = sysEnvPhysicalTypeRow["LENUSETYPECD"].ToString();
            string pcsnLenUseTypeCd = sysEnvPhysicalTypeRow["PCSNLENUSETYPECD"].ToString();
            // Same rendering rules as MakeDataTypeFromDbms, applied to the logical lengths: "-1"
            // prints as "max", and OPT parts are skipped when empty or "0".
            if (lenUseTypeCd == "REQ")
            {
                dataTypeSB.Append("(" + (logicalLen == "-1" ? "max" : logicalLen));
                if (pcsnLenUseTypeCd == "REQ")
                {
                    dataTypeSB.Append("," + logicalPcsnLen);
                }
                else if (pcsnLenUseTypeCd == "OPT")
                {
                    if (logicalPcsnLen.Length > 0 && logicalPcsnLen != "0")
                    {
                        dataTypeSB.Append("," + logicalPcsnLen);
                    }
                }
                dataTypeSB.Append(")");
            }
            else if (lenUseTypeCd == "OPT")
            {
                if (logicalLen.Length > 0 && logicalLen != "0")
                {
                    dataTypeSB.Append("(" + (logicalLen == "-1" ? "max" : logicalLen));
                    if (pcsnLenUseTypeCd == "REQ")
                    {
                        dataTypeSB.Append("," + logicalPcsnLen);
                    }
                    else if (pcsnLenUseTypeCd == "OPT")
                    {
                        if (logicalPcsnLen.Length > 0 && logicalPcsnLen != "0")
                        {
                            dataTypeSB.Append("," + logicalPcsnLen);
                        }
                    }
                    dataTypeSB.Append(")");
                }
            }
            return dataTypeSB.ToString();
        }

        /// <summary>
        /// Returns DOMAINABBRNAME of the first SYSENVLOGICALTYPE row for the logical type, or ""
        /// when there is none; unlike the other lookups, the key holds no DBMS type code.
        /// </summary>
        public static string GetDomainAbbrNameByLogicalDataType(string logicalDataTypeId, Big2DBIO dbio)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>();
            keys.Add("LOGICALDATATYPEID", logicalDataTypeId);
            DataTable sysEnvLogicalTypeTable = dbio.DBIOSysJob().ExecuteQueryUseCacheNonTx("SYSENVLOGICALTYPE", "SelectKey1", keys);
            if (sysEnvLogicalTypeTable.Rows.Count < 1)
            {
                return "";
            }
            return sysEnvLogicalTypeTable.Rows[0]["DOMAINABBRNAME"].ToString();
        }
    }
}
