/*
 * Works out which roles a user, department, terminal type or role group holds within a company,
 * and whether a set of roles grants access to a job transaction. Every resolver starts from
 * GetCoRole, the company's defined roles keyed by role id, and drops any role id missing from that
 * map. Role sets are built in layers: company defaults, then inherited department settings, then
 * the subject's own rows, where kind "Add" inserts or replaces and any other kind removes.
 * CheckAuthRole then reads ACL codes at job, authorization-group and transaction level and returns
 * "P", "A" or "D". All reads go through dbio.SysDBIO.ExecuteQueryUseCacheNonTx with a table name,
 * a key name and a column-to-value condition dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FenlaVan.Core.Document;
using FenlaVan.Common.Role;

namespace FenlaVan.Common.Manager
{
    /// <summary>
    /// Stateless; each call reads everything it needs through the passed Big2DBIO, so results are
    /// only as fresh as that query cache.
    /// </summary>
    public static class Big2RoleManager
    {
        /// <summary>
        /// 取得法人之角色
        /// </summary>
        public static Dictionary<string, DataRow> GetCoRole(string coId, Big2DBIO dbio)
        {
            // Keyed by ROLEID with the whole row kept, because CheckAuthRole later reads JOBID and
            // ACLCD from it; the key set is the filter the other methods use to accept a role id.
            Dictionary<string, DataRow> ret = new Dictionary<string, DataRow>();

            Dictionary<string, object> condDict = new Dictionary<string, object>();
            condDict.Add("COID", coId);
            DataTable dataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOROLE", "SelectKey1", condDict);
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // Dictionary.Add throws ArgumentException if two rows share a ROLEID; an empty
                // table yields an empty map, which makes every later filter reject all roles.
                ret.Add(dataRow["ROLEID"].ToString(), dataRow);
            }
            return ret;
        }

        /// <summary>
        /// 取得法人之預設角色
        /// </summary>
        public static Dictionary<string, Big2Role> GetCoDefRoles(string coId, Big2DBIO dbio)
        {
            // Convenience overload that loads the company role map and delegates; callers that
            // already hold the map use the other overload.
            Dictionary<string, DataRow> roles = GetCoRole(coId, dbio);

            return Big2RoleManager.GetCoDefRoles(roles, coId, dbio);
        }

        /// <summary>
        /// 取得法人之預設角色
        /// </summary>
        public static Dictionary<string, Big2Role> GetCoDefRoles(Dictionary<string, DataRow> roles, string coId, Big2DBIO dbio)
        {
            Dictionary<string, Big2Role> ret = new Dictionary<string, Big2Role>();

            Dictionary<string, object> condDict = new Dictionary<string, object>();
            condDict.Add("COID", coId);
            // Default roles come from SYSCOOWNROLE; ROLEKINDCD is copied into the role but not
            // used to filter here, so every row counts as a default.
            DataTable dataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOOWNROLE", "SelectKey1", condDict);

            foreach (DataRow dr in dataTable.Rows)
            {
                Big2Role role = new Big2Role(dr["ROLEID"].ToString(), dr["ROLEKINDCD"].ToString());

                // Only defaults that are also defined company roles are kept; a repeated ROLEID
                // among these rows makes Add throw.
                if (roles.ContainsKey(role.RoleId))
                {
                    ret.Add(role.RoleId, role);
                }
            }
            return ret;
        }

        /// <summary>
        /// 取得某一部門之角色
        /// </summary>
        public static Dictionary<string, Big2Role> GetDeptRoles(string coId, String deptId, Big2DBIO dbio)
        {
            // Loads both maps once, then hands them to the overload below, which is also the one
            // GetUserRoles calls for each of the user's departments.
            Dictionary<string, DataRow> roles = GetCoRole(coId, dbio);

            Dictionary<string, Big2Role> coDefRoles = Big2RoleManager.GetCoDefRoles(roles, coId, dbio);

            return Big2RoleManager.GetDeptRoles(roles, coDefRoles, coId, deptId, dbio);
        }

        /// <summary>
        /// 取得某一部門之角色
        /// </summary>
        public static Dictionary<string, Big2Role> GetDeptRoles(Dictionary<string, DataRow> roles, Dictionary<string, Big2Role> coDefRoles, string coId, String deptId, Big2DBIO dbio)
        {
            Dictionary<string, Big2Role> ret = new Dictionary<string, Big2Role>();

            // Starts from the company defaults; they survive only if no processed entry clears the
            // set.
            foreach (Big2Role role in coDefRoles.Values) ret.Add(role.RoleId, role);

            // The list is walked from its last entry down to index 0, so index 0 is applied last
            // and can override everything before it.
            List<string> parentDeptIds = Big2UserManager.GetParentDeptIds(coId, deptId, dbio);
            if (parentDeptIds.Count > 0)
            {
                for (int i = parentDeptIds.Count - 1; i >= 0; i--)
                {
                    string parentDeptId = parentDeptIds[i];

                    Dictionary<string, object> condDict = new Dictionary<string, object>();
                    condDict.Add("COID", coId);
                    condDict.Add("DEPTID", parentDeptId);
                    DataTable dataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPT", "SelectKey2", condDict);

                    // Rows[0] throws if the entry has no SYSCODEPT row. When ROLEINHERITYN is not
                    // "Y", everything gathered so far is dropped. Example: defaults {R1}, list
                    // [D0, D1]; D1 is handled first with ROLEINHERITYN "N", so R1 is cleared; D1
                    // adds R2 with INHERITYN "Y" giving {R2}; D0 inherits and adds R3, giving {R2,
                    // R3}.
                    if (dataTable.Rows[0]["ROLEINHERITYN"].ToString() != "Y") ret.Clear();

                    dataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPTOWNROLE", "SelectKey2", condDict);

                    foreach (DataRow dr in dataTable.Rows)
                    {
                        Big2Role role = new Big2Role(dr["ROLEID"].ToString(), dr["ROLEKINDCD"].ToString());

                        if (roles.ContainsKey(role.RoleId))
                        {
                            // The kind check is case-sensitive; any value other than exactly "Add"
                            // is treated as a removal.
                            if (role.ROLEKINDCD == "Add")
                            {
                                // Additions from index 0 always apply; additions from other
                                // entries pass on only when the row's INHERITYN is "Y". Removals
                                // ignore INHERITYN.
                                if (i == 0 || dr["INHERITYN"].ToString() == "Y")
                                {
                                    // Replacing an existing entry swaps in the newer role object,
                                    // so the kind seen later is the last one applied.
                                    if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                                    else ret[role.RoleId] = role;
                                }
                            }
                            else
                            {
                                // Removing an id that is not present is a no-op, so a removal
                                // ahead of a later addition does not block that addition.
                                if (ret.ContainsKey(role.RoleId)) ret.Remove(role.RoleId);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 取得USER之角色
        /// </summary>
        public static Dictionary<string, Big2Role> GetUserRoles(Big2Document big2Doc, Big2DBIO dbio)
        {
            String coId = big2Doc.Header.CoId;
            String userId = big2Doc.Header.UserId;

            return Big2RoleManager.GetUserRoles(coId, userId, dbio);
        }

        /// <summary>
        /// 取得USER之角色
        /// </summary>
        public static Dictionary<string, Big2Role> GetUserRoles(string coId, string userId, Big2DBIO dbio)
        {
            Dictionary<string, DataRow> roles = GetCoRole(coId, dbio);

            // This overload reloads the company role map internally, so SYSCOROLE is read again
            // here even though roles was just loaded.
            Dictionary<string, Big2Role> coDefRoles = Big2RoleManager.GetCoDefRoles(coId, dbio);

            Dictionary<string, Big2Role> userRoleGroupRoles = null;

            // Role-group roles form the first layer; they are not affected by the user's
            // ROLEINHERITYN flag.
            userRoleGroupRoles = Big2RoleManager.GetUserRoleGroupRoles(coId, userId, dbio);

            Dictionary<string, Big2Role> ret = new Dictionary<string, Big2Role>();

            if (userRoleGroupRoles != null)
            {
                foreach (Big2Role role in userRoleGroupRoles.Values)
                {
                    // First occurrence wins; a later layer overwrites only through the own-role
                    // "Add" branch below.
                    if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                }
            }

            Dictionary<string, object> condDict = new Dictionary<string, object>();
            condDict.Add("COID", coId);
            condDict.Add("USERID", userId);
            // The same condDict (COID, USERID) is reused for the SYSCOUSEROWNROLE query further
            // down.
            DataTable userDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSER", "SelectKey2", condDict);

            // Rows[0] throws if the user has no SYSCOUSER row. When the flag is not "Y", no
            // default or department roles are inherited, and only group roles plus the user's own
            // rows remain.
            if (userDataTable.Rows[0]["ROLEINHERITYN"].ToString() == "Y")
            {
                List<string> deptIds = Big2UserManager.GetUserDeptIds(coId, userId, dbio);

                // A user with no department falls back to the plain company defaults.
                if (deptIds.Count < 1)
                {
                    foreach (Big2Role role in coDefRoles.Values)
                    {
                        if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                    }
                }
                else
                {
                    // Roles are unioned across departments; each department's set already starts
                    // from the defaults unless its chain cleared them, and a role already present
                    // keeps its first object.
                    foreach (String deptId in deptIds)
                    {
                        Dictionary<string, Big2Role> roleOnDept = Big2RoleManager.GetDeptRoles(roles, coDefRoles, coId, deptId, dbio);

                        foreach (Big2Role role in roleOnDept.Values)
                        {
                            if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                        }
                    }
                }
            }

            // Own rows are applied last, so they can remove a role that came from a group or a
            // department. Example: groups give {R1}, departments give {R2}, own rows Add R3 and
            // Remove R1, result {R2, R3}.
            DataTable roleDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSEROWNROLE", "SelectKey2", condDict);

            foreach (DataRow dataRow in roleDataTable.Rows)
            {
                Big2Role role = new Big2Role(dataRow["ROLEID"].ToString(), dataRow["ROLEKINDCD"].ToString());

                if (roles.ContainsKey(role.RoleId))
                {
                    if (role.ROLEKINDCD == "Add")
                    {
                        if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                        else ret[role.RoleId] = role;
                    }
                    else
                    {
                        if (ret.ContainsKey(role.RoleId)) ret.Remove(role.RoleId);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Resolves the user's full role set first and then evaluates it with CheckAuthRole, so the
        /// two steps share no state beyond the returned dictionary.
        /// </summary>
        public static string CheckUserAuthRole(string coId, string userId, string jobId, string txId, Big2DBIO dbio)
        {
            Dictionary<string, Big2Role> userRoles = Big2RoleManager.GetUserRoles(coId, userId, dbio);

            return Big2RoleManager.CheckAuthRole(coId, jobId, txId, userRoles, dbio);
        }

        /// <summary>
        /// Returns "P" as soon as any role yields it, otherwise "A" if any role yielded it,
        /// otherwise "D"; "A" is never lowered back to "D" once set.
        /// </summary>
        public static string CheckAuthRole(string coId, string jobId, string txId, Dictionary<string, Big2Role> userRoles, Big2DBIO dbio)
        {
            // Looked up once and used only by the authorization-group level checks below.
            String authGroupId = Big2JobTxManager.GetJobTxAuthGroupId(jobId, txId, dbio);

            // 設定預設為 沒有權限
            String retJobAcl = "D";

            {

                // This gate runs only when the company option reads "true" in any letter case;
                // otherwise job and transaction status are not checked at all.
                if (Big2OptionManager.GetCoOption(coId, "IsUseCoJobTxFunc").ToUpper() == "TRUE")
                {
                    Dictionary<string, object> coJobTxCondDict = new Dictionary<string, object>();
                    coJobTxCondDict.Add("COID", coId);
                    coJobTxCondDict.Add("JOBID", jobId);
                    coJobTxCondDict.Add("TXID", txId);
                    DataTable coJobTxDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOJOBTX", "SelectKey3", coJobTxCondDict);
                    // A company row of type "MINUS" denies access at once, whatever the roles say.
                    if (coJobTxDataTable.Rows.Count > 0 && coJobTxDataTable.Rows[0]["COJOBTXTYPECD"].ToString() == "MINUS") return retJobAcl;

                    Dictionary<string, object> jobTxCondDict = new Dictionary<string, object>();
                    jobTxCondDict.Add("JOBID", jobId);
                    jobTxCondDict.Add("TXID", txId);
                    DataTable jobTxDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTX", "SelectKey2", jobTxCondDict);

                    if (jobTxDataTable.Rows.Count > 0)
                    {
                        // "CLS" always denies. "HLD" denies unless the company row exists and is
                        // "PLUS". Any other status falls through to the role checks.
                        switch (jobTxDataTable.Rows[0]["STATUSCD"].ToString())
                        {
                            case "CLS":
                                return retJobAcl;
                            case "HLD":
                                if (coJobTxDataTable.Rows.Count < 1 || coJobTxDataTable.Rows[0]["COJOBTXTYPECD"].ToString() != "PLUS")
                                    return retJobAcl;
                                break;
                        }
                    }
                    else return retJobAcl;
                }

                Dictionary<string, DataRow> roles = GetCoRole(coId, dbio);

                // Roles are visited in dictionary order; since "P" returns immediately and "A"
                // only ever raises the result, that order does not change the outcome.
                foreach (Big2Role role in userRoles.Values)
                {
                    if (roles.ContainsKey(role.RoleId))
                    {
                        DataRow roleDataRow = roles[role.RoleId];
                        // Only roles bound to the requested job take part; a role for another job
                        // adds nothing.
                        if (roleDataRow["JOBID"].ToString() == jobId)
                        {
                            string jobAcl = roleDataRow["ACLCD"].ToString();
                            // Codes "PP", "PA" and "PD" settle the answer at job level. "DP", "DD"
                            // and "DA" defer to the authorization-group level and use their second
                            // letter only when that level has no usable row. Unlisted codes are
                            // ignored.
                            switch (jobAcl)
                            {
                                case "PP":
                                    return "P";
                                case "PA":
                                    retJobAcl = "A";
                                    // continue moves on to the next role; "PD" likewise leaves the
                                    // result unchanged.
                                    continue;
                                case "PD":
                                    continue;
                                case "DP":
                                case "DD":
                                case "DA":
                                    Dictionary<string, object> condDict = new Dictionary<string, object>();
                                    condDict.Add("COID", coId);
                                    condDict.Add("ROLEID", role.RoleId);
                                    condDict.Add("TXAUTHGROUPID", authGroupId);
                                    DataTable roleJobTxAuthGroupAclDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOROLEJOBTXAUTHGROUPACL", "SelectKey3", condDict);
                                    // Only a single row with status "RDY" counts; zero rows,
                                    // several rows or any other status falls back to the job-level
                                    // code.
                                    if (roleJobTxAuthGroupAclDataTable.Rows.Count == 1 && roleJobTxAuthGroupAclDataTable.Rows[0]["STATUSCD"].ToString() == "RDY")
                                    {
                                        string authGroupAcl = roleJobTxAuthGroupAclDataTable.Rows[0]["ACLCD"].ToString();
                                        switch (authGroupAcl)
                                        {
                                            case "PP":
                                                return "P";
                                            case "PA":
                                                retJobAcl = "A";
                                                break;
                                            case "PD":
                                                break;
                                            case "DP":
                                            case "DD":
                                            // A deferring group code goes one level down to the
                                            // transaction ACL for this role.
                                            case "DA":
                                                condDict = new Dictionary<string, object>();
                                                condDict.Add("COID", coId);
                                                condDict.Add("ROLEID", role.RoleId);
                                                condDict.Add("TXID", txId);
                                                // Keyed by TXID rather than the authorization group,
                                                // so this is the finest level checked.
                                                DataTable txAclDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOROLEJOBTXACL", "SelectKey3", condDict);
                                                if (txAclDataTable.Rows.Count == 1 && txAclDataTable.Rows[0]["STATUSCD"].ToString() == "RDY")
                                                {
                                                    string txAcl = txAclDataTable.Rows[0]["ACLCD"].ToString();
                                                    switch (txAcl)
                                                    {
                                                        case "PP":
                                                        // At transaction level the first letter no longer
                                                        // matters: "DP" grants like "PP", and "DA" like
                                                        // "PA".
                                                        case "DP":
                                                            return "P";
                                                        case "PA":
                                                        case "DA":
                                                            retJobAcl = "A";
                                                            break;
                                                        case "PD":
                                                            break;
                                                        case "DD":
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    // No usable transaction row, so the group code's
                                                    // second letter decides. Example: job "DD", group
                                                    // "DA", no transaction row gives "A" from this role.
                                                    switch (authGroupAcl)
                                                    {
                                                        case "DP":
                                                            return "P";
                                                        case "DA":
                                                            retJobAcl = "A";
                                                            break;
                                                        case "DD":
                                                            break;
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // No usable group row, so the job code's second letter
                                        // decides. Example: job "DP" with no matching group row
                                        // returns "P".
                                        switch (jobAcl)
                                        {
                                            case "DP":
                                                return "P";
                                            case "DA":
                                                retJobAcl = "A";
                                                break;
                                            case "DD":
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            // Reached only when no role returned "P", so the result is "A" or the initial "D".
            return retJobAcl;
        }

        /// <summary>
        /// Terminal types are filtered by TERMINALTYPEID only, not by company, but their role ids
        /// must still be defined roles of coId.
        /// </summary>
        public static Dictionary<string, Big2Role> GetTerminalTypeRoles(string coId, String terminalTypeId, Big2DBIO dbio)
        {
            Dictionary<string, DataRow> roles = GetCoRole(coId, dbio);

            Dictionary<string, Big2Role> coDefRoles = Big2RoleManager.GetCoDefRoles(roles, coId, dbio);

            Dictionary<string, Big2Role> ret = new Dictionary<string, Big2Role>();

            Dictionary<string, object> condDict = new Dictionary<string, object>();
            condDict.Add("TERMINALTYPEID", terminalTypeId);
            DataTable ttDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCONFTERMINALTYPE", "SelectKey1", condDict);

            // Rows[0] throws for an unknown terminal type; only when ROLEINHERITYN is "Y" do the
            // company defaults form the base layer.
            if (ttDataTable.Rows[0]["ROLEINHERITYN"].ToString() == "Y")
            {
                foreach (Big2Role role in coDefRoles.Values)
                {
                    if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                }
            }

            // Reuses the TERMINALTYPEID condition. Own rows then add, replace or remove exactly as
            // the user's own rows do.
            DataTable roleDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCONFTERMINALTYPEOWNROLE", "SelectKey1", condDict);

            foreach (DataRow dr in roleDataTable.Rows)
            {
                Big2Role role = new Big2Role(dr["ROLEID"].ToString(), dr["ROLEKINDCD"].ToString());

                if (roles.ContainsKey(role.RoleId))
                {
                    if (role.ROLEKINDCD == "Add")
                    {
                        if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                        else ret[role.RoleId] = role;
                    }
                    else
                    {
                        if (ret.ContainsKey(role.RoleId)) ret.Remove(role.RoleId);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// 取得角色群組之角色
        /// </summary>
        public static Dictionary<string, Big2Role> GetRoleGroupRoles(string coId, string roleGroupId, Big2DBIO dbio)
        {
            // Every group row is accepted as an addition and the stored kind is not acted on;
            // duplicates keep their first occurrence and undefined role ids are skipped.
            Dictionary<string, DataRow> roles = GetCoRole(coId, dbio);

            Dictionary<string, Big2Role> ret = new Dictionary<string, Big2Role>();

            Dictionary<string, object> condDict = new Dictionary<string, object>();
            condDict.Add("COID", coId);
            condDict.Add("ROLEGROUPID", roleGroupId);

            DataTable roleDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOROLEGROUPOWNROLE", "SelectKey2", condDict);

            foreach (DataRow dr in roleDataTable.Rows)
            {
                Big2Role role = new Big2Role(dr["ROLEID"].ToString(), dr["ROLEKINDCD"].ToString());

                if (roles.ContainsKey(role.RoleId))
                {
                    if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                }
            }
            return ret;
        }

        /// <summary>
        /// Unions the roles of every group assigned to the user; a user with no groups gets an
        /// empty map, not null.
        /// </summary>
        public static Dictionary<string, Big2Role> GetUserRoleGroupRoles(string coId, string userId, Big2DBIO dbio)
        {
            Dictionary<string, DataRow> roles = GetCoRole(coId, dbio);

            Dictionary<string, Big2Role> ret = new Dictionary<string, Big2Role>();

            Dictionary<string, object> condDict = new Dictionary<string, object>();
            condDict.Add("COID", coId);
            condDict.Add("USERID", userId);

            DataTable roleGroupDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSEROWNROLEGROUP", "SelectKey2", condDict);

            foreach (DataRow drRoleGroup in roleGroupDataTable.Rows)
            {
                // A fresh condition per group, because the query needs the group id and not the
                // user id.
                condDict = new Dictionary<string, object>();
                condDict.Add("COID", coId);
                condDict.Add("ROLEGROUPID", drRoleGroup["ROLEGROUPID"].ToString());

                DataTable roleDataTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOROLEGROUPOWNROLE", "SelectKey2", condDict);
                foreach (DataRow dr in roleDataTable.Rows)
                {
                    // The kind is forced to "Add", so a group's own ROLEKINDCD never removes
                    // anything from the user's set.
                    Big2Role role = new Big2Role(dr["ROLEID"].ToString(), "Add");

                    if (roles.ContainsKey(role.RoleId))
                    {
                        if (!ret.ContainsKey(role.RoleId)) ret.Add(role.RoleId, role);
                    }
                }
            }
            return ret;
        }
    }
}
