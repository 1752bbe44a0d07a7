/*
 * Validates a login attempt for a company user against database records, returning silently on
 * success and throwing Big2Exception on any failure. Check reads the company, then the user, then
 * the user's login-info row, requiring a "RDY" status for company and user, and then enforces a
 * wait after too many password errors. A password starting with "TOKEN:" must match a stored token
 * updated within the last three minutes; any other password is encrypted and compared with the
 * stored one. A mismatch there adds one to the error counter and commits it before throwing.
 */
using System;
using System.Collections.Generic;

using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Common.Manager;
using FenlaVan.Common;

namespace FenlaVan.Channel
{
    public class Big2LoginPasswdCheck : Big2ComponentLoginPasswdCheckObject
    {

        /// <summary>
        /// Only forwards the login inputs and database access object to the base class; all
        /// checking happens in Check.
        /// </summary>
        internal Big2LoginPasswdCheck(string coId
            , string userId
            , string passwd
            , string ipaddr
            , Big2DBIO dbio
            )
            : base(coId, userId, passwd, ipaddr, dbio)
        {

        }

        public override void Check()
        {
            Dictionary<string, object> sqlParameterObj = new Dictionary<string, object>();
            sqlParameterObj.Add("COID", this.CoId);

            System.Data.DataTable coTable = this.DBIO.ExecuteQuery("SYSCO", "SelectKey1", sqlParameterObj);

            // Exactly one company row is required, so both a missing and a duplicated key fail
            // with the same generic "Sys-Login" error.
            if (coTable.Rows.Count != 1)
            {
                throw new Big2Exception("Sys-Login");
            }

            System.Data.DataRow coRow = coTable.Rows[0];

            if (coRow["STATUSCD"].ToString() != "RDY")
            {
                throw new Big2Exception("Sys-Login");
            }

            sqlParameterObj = new Dictionary<string, object>();
            sqlParameterObj.Add("COID", this.CoId);
            sqlParameterObj.Add("USERID", this.UserId);

            System.Data.DataRow userRow = null;

            System.Data.DataTable userTable = this.DBIO.ExecuteQuery("SYSCOUSER", "SelectKey2", sqlParameterObj);

            if (userTable.Rows.Count != 1)
            {
                throw new Big2Exception("Sys-Login");
            }

            userRow = userTable.Rows[0];

            if (userRow["STATUSCD"].ToString() != "RDY")
            {
                throw new Big2Exception("Sys-Login");
            }

            System.Data.DataRow userLoginInfoRow = null;

            // Reuses the COID and USERID parameters built for the user query.
            System.Data.DataTable userLoginInfoTable = this.DBIO.ExecuteQuery("SYSCOUSERLOGININFO", "SelectKey2", sqlParameterObj);

            // A missing login-info row is only built in memory here; it is written to the database
            // only if the password check fails and the table is updated.
            if (userLoginInfoTable.Rows.Count < 1)
            {
                userLoginInfoRow = userLoginInfoTable.NewRow();
                userLoginInfoRow["COID"] = this.CoId;
                userLoginInfoRow["USERID"] = this.UserId;
                userLoginInfoRow["PASSWDERRCNT"] = 0;
                userLoginInfoRow["LOGINYN"] = "N";
                userLoginInfoRow["LOGINDATE"] = "";
                userLoginInfoRow["DATELOGINCNT"] = 0;
                userLoginInfoRow["LOGINDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                userLoginInfoRow["IPADDR"] = "";
                userLoginInfoRow["LOGINSESSIONID"] = "";
                userLoginInfoRow["USERAGENTSTR"] = "";
                userLoginInfoRow["MODIFYPROTECTHASH"] = "hash";
                userLoginInfoTable.Rows.Add(userLoginInfoRow);
            }
            else
            {
                userLoginInfoRow = userLoginInfoTable.Rows[0];
            }


            // -  Check Password Err  -----------------------------------------------------------------------------------
            string maxPasswdErrStr = Big2OptionManager.GetCoOption(this.CoId, "MaxPasswdErrCnt").Trim();

            int maxPasswdErrCnt = 5;

            // TryParse sets the output to 0 when it fails, so the default of 5 has to be restored
            // here.
            if (!Int32.TryParse(maxPasswdErrStr, out maxPasswdErrCnt))
            {
                maxPasswdErrCnt = 5;
            }

            decimal passwdErrCnt = Convert.ToDecimal(userLoginInfoRow["PASSWDERRCNT"]);

            // The wait applies only when the count is strictly above the limit: with a limit of 5,
            // a count of 5 still allows an attempt and a count of 6 does not.
            if (passwdErrCnt > 0m && passwdErrCnt > maxPasswdErrCnt)
            {
                // 5분간 대기다.
                TimeSpan timeDiff = Big2CommonUtility.GetSystemDateTime() - (DateTime)userLoginInfoRow["LOGINDATETIME"];

                if (timeDiff.TotalMinutes < 5.0)
                {
                    throw new Big2Exception("Sys-LoginPasswdErrCnt");
                }
            }


            // -  Check Password   --------------------------------------------------------------------------------------
            if (this.Passwd.StartsWith("TOKEN:"))
            {
                sqlParameterObj = new Dictionary<string, object>();
                sqlParameterObj.Add("COID", this.CoId);
                sqlParameterObj.Add("JOBID", "Sys");
                sqlParameterObj.Add("TABLEID", "SYSCOUSER");
                sqlParameterObj.Add("DATAROWID", this.UserId);
                sqlParameterObj.Add("COLID", "LOGINTOKEN");

                System.Data.DataTable userLoginTokenTable = this.DBIO.ExecuteQuery("BIG2SYSCOEXTTABLECOLVALUE", "SelectKey5", sqlParameterObj);

                // Failures on this token path throw without changing the error counter.
                if (userLoginTokenTable.Rows.Count > 0)
                {
                    System.Data.DataRow userLoginTokenRow = userLoginTokenTable.Rows[0];

                    DateTime nowDate = Big2CommonUtility.GetSystemDateTime();

                    // Example: a token stored at 10:00 and checked at 10:04 gives a cutoff of
                    // 10:01, so it is rejected.
                    if ((DateTime)userLoginTokenRow["LASTUPDATEDATETIME"] < nowDate.AddMinutes(-3.0))
                    {
                        throw new Big2Exception("Sys-LoginPasswd1");
                    }

                    if (this.Passwd != userLoginTokenRow["VALUESTR"].ToString())
                    {
                        throw new Big2Exception("Sys-LoginPasswd2:");
                    }
                }
                else
                {
                    throw new Big2Exception("Sys-LoginPasswd3");
                }
            }
            else
            {
                // The first five characters of the stored value are passed as the key; when the
                // stored value has five characters or fewer, an empty key is used.
                string oldKey = userRow["PASSWD"].ToString().Length > 5 ? userRow["PASSWD"].ToString().Substring(0, 5) : "";

                if (userRow["PASSWD"].ToString() != Big2SecurityManager.EncryptPasswordForOld(oldKey, this.CoId, this.UserId, this.Passwd))
                {
                    // The counter update runs in its own transaction, and finally restores the
                    // connections even if the update or commit throws.
                    this.DBIO.PushConnections();
                    try
                    {
                        this.DBIO.BeginTransaction();

                        userLoginInfoRow["PASSWDERRCNT"] = Convert.ToDecimal(userLoginInfoRow["PASSWDERRCNT"]) + 1.0m;
                        userLoginInfoRow["LOGINDATETIME"] = Big2CommonUtility.GetSystemDateTime();

                        this.DBIO.UpdateTable("SYSCOUSERLOGININFO", userLoginInfoTable);

                        this.DBIO.Commit();
                    }
                    finally
                    {
                        this.DBIO.PopConnections();
                    }

                    // Reached only after the commit, so the raised count persists even though the
                    // login fails.
                    throw new Big2Exception("Sys-Login");
                }
            }
        }
    }
}
