/*
 * Resolves user, department, position, user group, process and process group records from the
 * system tables behind dbio.SysDBIO, returning a whole DataTable, a single column value, or
 * filling name columns into a caller's DataTable. Each lookup builds a key dictionary whose names
 * (COID plus an id or name column) select the query on a table, and most single-record getters
 * treat anything but exactly one matching row as "not found", returning null or an empty string.
 * The job constant getter layers a company-wide default under company, department and user
 * overrides, using GetUserDeptIds to choose the department order. The WithDateTime family queries
 * the history tables for the row valid at a given moment, and JoinUserInfoWithDateTime keeps
 * per-call lists of fetched history rows so repeated ids and periods skip the query.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FenlaVan.Common.Manager
{
	/// <summary>
	/// ユーザー情報を取得するロジックを提供するクラスです
	/// </summary>
	public static class Big2UserManager
	{
		/// <summary>
		/// 指定ユーザーの DataTable を取得する
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetUserDataTable(string coId, string userId, Big2DBIO dbio)
		{
			// An empty userId returns null without a query; a null userId throws when Length is
			// read, so callers must pass a non-null string.
			if (userId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("USERID", userId);

			// The query is keyed by company and user, so the result is expected to hold the single
			// record for that pair.
			DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSER", "SelectKey2", htKey);
			// Zero rows (unknown user) and more than one row both count as not found, so every
			// caller can read Rows[0] without further checks once the result is non-null.
			if (dt.Rows.Count != 1) return null;

			return dt;
		}

		/// <summary>
		/// 指定ユーザーの部署職務職位のDataTableを取得する
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetUserDeptPosiClassDataTable(string coId, string userId, Big2DBIO dbio)
		{
			// Unlike the other single-key getters there is no row-count check, because a user may
			// hold several department/position assignments; the result can hold zero, one or many
			// rows.
			if (userId.Length < 1) return null;

			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("USERID", userId);

			DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSERDEPTCLASSPOSI", "SelectKey2", htKey);
			return dt;
		}

		/// <summary>
		/// 指定しした部署の DataTable を取得する
		/// </summary>
		/// <param name="deptId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetDeptDataTable(string coId, string deptId, Big2DBIO dbio)
		{
			// Same contract as GetUserDataTable: empty id gives null, and only an exact single
			// match is returned.
			if (deptId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("DEPTID", deptId);

			DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPT", "SelectKey2", htKey);
			if (dt.Rows.Count != 1) return null;

			return dt;
		}

		/// <summary>
		/// 指定 職務職位の DataTable を取得する
		/// </summary>
		/// <param name="classPosiId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetClassPosiDataTable(string coId, string classPosiId, Big2DBIO dbio)
		{
			// Same contract as GetUserDataTable, keyed by company and position id.
			if (classPosiId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("CLASSPOSIID", classPosiId);

			DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOCLASSPOSI", "SelectKey2", htKey);
			if (dt.Rows.Count != 1) return null;

			return dt;
		}

		/// <summary>
		/// 指定ユーザーの LANGKINDCD を取得する(無い場合は会社の言語)
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetUserLangKindCd(string coId, string userId, Big2DBIO dbio)
		{
			// Falls back to the company's language code from Big2LangManager when the user is not
			// found or the id is empty, so a code is returned even for unknown users.
			DataTable tb = GetUserDataTable(coId, userId, dbio);
			if (tb != null && tb.Rows.Count > 0) return tb.Rows[0]["LANGKINDCD"].ToString();
			else return Big2LangManager.GetCoLangKindCd(coId, dbio);
		}

		/// <summary>
		/// 指定部署の DEPTNAME を取得する
		/// </summary>
		/// <param name="deptId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetDeptName(string coId, string deptId, Big2DBIO dbio)
		{
			// Returns an empty string, never null, when the department is missing or ambiguous;
			// the Rows.Count check is redundant but harmless since GetDeptDataTable already
			// guarantees one row.
			DataTable dr = GetDeptDataTable(coId, deptId, dbio);
			if (dr != null && dr.Rows.Count > 0) return dr.Rows[0]["DEPTNAME"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定 職務の CLASSPOSINAME を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="classPosiId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetClassPosiName(string coId, string classPosiId, Big2DBIO dbio)
		{
			// Empty string when the position is not found, mirroring GetDeptName.
			DataTable dr = GetClassPosiDataTable(coId, classPosiId, dbio);
			if (dr != null && dr.Rows.Count > 0) return dr.Rows[0]["CLASSPOSINAME"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定ユーザーの USERNAME を取得する
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetUserName(string coId, string userId, Big2DBIO dbio)
		{
			// Empty string when the user is not found; the name comes from the current user
			// record, not the history table.
			DataTable tb = GetUserDataTable(coId, userId, dbio);
			if (tb != null && tb.Rows.Count > 0) return tb.Rows[0]["USERNAME"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定ユーザーの職務IDを取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetUserClassPosiId(string coId, string userId, Big2DBIO dbio)
		{
			DataTable tb = GetUserDataTable(coId, userId, dbio);
			if (tb != null && tb.Rows.Count > 0) return tb.Rows[0]["CLASSPOSIID"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定ユーザーの所属部署を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetUserDeptId(string coId, string userId, Big2DBIO dbio)
		{
			DataTable tb = GetUserDataTable(coId, userId, dbio);
			if (tb != null && tb.Rows.Count > 0) return tb.Rows[0]["DEPTID"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定ユーザーが参照できる部署IDの一覧を取得
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static List<string> GetUserDeptIds(string coId, string userId, Big2DBIO dbio)
		{
			// Builds the set of departments the user may see: only departments whose STATUSCD is
			// RDY count, the user's main department comes first, and extra assignments follow in
			// query order without repeats.
			Dictionary<string, DataRow> deptDict = new Dictionary<string, DataRow>();
			List<string> result = new List<string>();
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			// Loads every department of the company once so later membership checks are dictionary
			// lookups instead of queries.
			DataTable dtdept = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPT", "SelectKey1", htKey);
			foreach (DataRow dr in dtdept.Rows)
			{
				// Only RDY departments are kept; if two RDY rows shared a DEPTID, Dictionary.Add
				// would throw an ArgumentException.
				if (dr["STATUSCD"].ToString() == "RDY") { deptDict.Add(dr["DEPTID"].ToString(), dr); }
			}

			// GetUserDeptId yields an empty string for an unknown user, and that is only kept if
			// some RDY department has an empty DEPTID. Example: main D1 ready, assignments D2, D1,
			// D3 with D3 not ready gives [D1, D2].
			string deptId = GetUserDeptId(coId, userId, dbio);
			if (deptDict.ContainsKey(deptId)) result.Add(deptId);

			DataTable dt = GetUserDeptPosiClassDataTable(coId, userId, dbio);
			// The null check covers an empty userId, for which GetUserDeptPosiClassDataTable
			// returns null without querying.
			if (dt == null) return result;
			foreach (DataRow dr in dt.Rows)
			{
				string tmpdeptId = dr["DEPTID"].ToString();
				// The Contains check on the list skips a department already added as the main one
				// or from an earlier assignment row.
				if (deptDict.ContainsKey(tmpdeptId) && !result.Contains(tmpdeptId)) result.Add(tmpdeptId);
			}
			return result;
		}

		/// <summary>
		/// 指定部署から上位部署を順にたどった部署IDの一覧を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="deptId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static List<string> GetParentDeptIds(string coId, string deptId, Big2DBIO dbio)
		{
			// Walks upward from the given department through UPPERDEPTID links, collecting each
			// id, starting with deptId itself. Example: A whose parent is B whose parent is empty
			// yields [A, B].
			List<string> result = new List<string>();
			string upperDeptId = deptId;
			while (true)
			{
				// An empty id ends the walk; this is how the top of the hierarchy is detected
				// after Trim removes padding.
				if (upperDeptId.Length < 1) break;
				Dictionary<string, object> htKey = new Dictionary<string, object>();
				htKey.Add("COID", coId);
				htKey.Add("DEPTID", upperDeptId);

				DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPT", "SelectKey2", htKey);
				// The walk also stops at a missing or ambiguous department, or at one that is not
				// RDY, and that department is not added, so a non-RDY start yields an empty list.
				if (dt.Rows.Count != 1) break;
				if (dt.Rows[0]["STATUSCD"].ToString() != "RDY") break;

				result.Add(upperDeptId);
				// Trim matters because a padded blank parent id would otherwise have a non-zero
				// length and trigger another lookup instead of ending the walk.
				upperDeptId = dt.Rows[0]["UPPERDEPTID"].ToString().Trim();
			}
			return result;
		}

		/// <summary>
		/// ジョブ定数情報を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="jobId"></param>
		/// <param name="jobConstId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetJobConstValue(string coId, string userId, string jobId, string jobConstId, Big2DBIO dbio)
		{
			// The out value is discarded; this overload exists for callers that only need the
			// constant's text.
			string valueTypeKindCd;
			return GetJobConstValue(coId, userId, jobId, jobConstId, dbio, out valueTypeKindCd);
		}

        /// <summary>
        /// ジョブ定数情報と定数種別を取得する
        /// </summary>
        /// <param name="coId"></param>
        /// <param name="userId"></param>
        /// <param name="jobId"></param>
        /// <param name="jobConstId"></param>
        /// <param name="dbio"></param>
        /// <param name="valueTypeKindCd"></param>
        /// <returns></returns>
        public static string GetJobConstValue(string coId, string userId, string jobId, string jobConstId, Big2DBIO dbio, out string valueTypeKindCd)
		{
			// Resolution order is: the SYSJOBCONST default, then a SYSCOJOBCONST override for the
			// user, then for each visible department in GetUserDeptIds order, then for the
			// company; the first match wins. The department list is computed before the default
			// row is checked, so it is queried even when the method returns early.
			List<string> deptIds = GetUserDeptIds(coId, userId, dbio);

			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("JOBID", jobId);
			htKey.Add("JOBCONSTID", jobConstId);
			DataRow jobConstDataRow = null;
			DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBCONST", "SelectKey2", htKey);
			// With no default row, or one not in RDY status, overrides are never consulted and
			// both the value and valueTypeKindCd are empty strings.
			if (dt.Rows.Count < 1 || dt.Rows[0]["STATUSCD"].ToString() != "RDY")
			{
				valueTypeKindCd = "";
				return "";
			}
			else
			{
				jobConstDataRow = dt.Rows[0];
				// The default value is the starting result and survives if no override row is
				// found at any level.
				string sValue = jobConstDataRow["CONSTVALUE"].ToString();
				htKey = new Dictionary<string, object>();
				htKey.Add("COID", coId);
				htKey.Add("JOBID", jobId);
				htKey.Add("JOBCONSTID", jobConstId);
				htKey.Add("OBJKINDCD", "UserId");
				htKey.Add("OBJID", userId);

				// The user-level override is checked first, so it beats any department or company
				// setting.
				DataTable workdt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOJOBCONST", "SelectKey5", htKey);
				if (workdt.Rows.Count > 0)
				{
					sValue = workdt.Rows[0]["CONSTVALUE"].ToString();
				}
				else
				{
					Boolean bFound = false;
					// Departments are tried in the order GetUserDeptIds returns them, so the main
					// department's override beats one from an additional assignment; the loop
					// breaks on the first match.
					foreach (string deptId in deptIds)
					{
						htKey = new Dictionary<string, object>();
						htKey.Add("COID", coId);
						htKey.Add("JOBID", jobId);
						htKey.Add("JOBCONSTID", jobConstId);
						htKey.Add("OBJKINDCD", "DeptId");
						htKey.Add("OBJID", deptId);

						workdt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOJOBCONST", "SelectKey5", htKey);
						if (workdt.Rows.Count > 0)
						{
							bFound = true;
							sValue = workdt.Rows[0]["CONSTVALUE"].ToString();
							break;
						}
					}

					// The company-level override is only consulted when neither the user nor any
					// department had one; if it is also missing the default value stands.
					if (!bFound)
					{
						htKey = new Dictionary<string, object>();
						htKey.Add("COID", coId);
						htKey.Add("JOBID", jobId);
						htKey.Add("JOBCONSTID", jobConstId);
						htKey.Add("OBJKINDCD", "CoId");
						htKey.Add("OBJID", coId);

						workdt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOJOBCONST", "SelectKey5", htKey);
						if (workdt.Rows.Count > 0)
						{
							sValue = workdt.Rows[0]["CONSTVALUE"].ToString();
						}
					}
				}

				// The value type always comes from the default row, even when the value itself
				// came from an override.
				valueTypeKindCd = jobConstDataRow["VALUETYPEKINDCD"].ToString();
				return sValue;
			}
		}

		/// <summary>
		/// ジョブ定数情報を上書きする
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="jobId"></param>
		/// <param name="jobConstId"></param>
		/// <param name="jobTx"></param>
		/// <param name="dbio"></param>
		public static void SetJobConstValue(string coId, string userId, string jobId, string jobConstId, string jobTx, Big2DBIO dbio)
		{
			// Writes or removes the user-level override for one job constant: no existing row and
			// non-null jobTx inserts, an existing row with non-empty jobTx updates, and an
			// existing row with null or empty jobTx is deleted.
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("JOBID", jobId);
			htKey.Add("JOBCONSTID", jobConstId);
			htKey.Add("OBJKINDCD", "UserId");
			htKey.Add("OBJID", userId);
			// The non-cache query is used because the returned table's rows are edited and handed
			// to UpdateTable below.
			DataTable workdt = dbio.SysDBIO.ExecuteQuery("SYSCOJOBCONST", "SelectKey5", htKey);
			if (workdt.Rows.Count < 1)
			{
				// An empty string still creates a row here, whereas the same empty string deletes
				// an existing row in the else branch; null with no row changes nothing.
				if (jobTx != null)
				{
					DataRow newdr = workdt.NewRow();
					newdr["COID"] = coId;
					newdr["JOBID"] = jobId;
					newdr["JOBCONSTID"] = jobConstId;
					newdr["OBJKINDCD"] = "UserId";
					newdr["OBJID"] = userId;
					// ID receives a fresh GUID string so each inserted override row gets its own
					// identifier.
					newdr["ID"] = Guid.NewGuid().ToString();
					newdr["CONSTVALUE"] = jobTx;
					newdr["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
					newdr["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
					newdr["MODIFYPROTECTHASH"] = "hash";
					workdt.Rows.Add(newdr);
				}
			}
			else
			{
				// Only the value and LASTUPDATEDATETIME change; REGISTDATETIME keeps the time of
				// the first write.
				if (jobTx != null && jobTx.Length > 0)
				{
					workdt.Rows[0]["CONSTVALUE"] = jobTx;
					workdt.Rows[0]["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
				}
				else
				{
					// Delete marks the row as deleted in the DataTable; the row is removed only
					// when UpdateTable persists the change.
					workdt.Rows[0].Delete();
				}
			}
			// UpdateTable runs in every branch, including the no-op case where the table has no
			// changes.
			dbio.SysDBIO.UpdateTable("SYSCOJOBCONST", workdt);
		}

		/// <summary>
		/// ユーザー情報を付加する(USERID->USERNAME)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinUser(DataTable dt, Big2DBIO dbio)
		{
			// Passing null for the position and department column names makes JoinUserInfo fill
			// only USERNAME.
			JoinUserInfo(dt, "USERID", "USERNAME", null, null, null, null, dbio);
		}

		/// <summary>
		/// ユーザoo情報を付加する(USERID->USERNAME,CLASSPOSIID)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinUserAndClassPosi(DataTable dt, Big2DBIO dbio)
		{
			// Fills USERNAME, CLASSPOSIID and CLASSPOSINAME, leaving department columns untouched.
			JoinUserInfo(dt, "USERID", "USERNAME", "CLASSPOSIID", "CLASSPOSINAME", null, null, dbio);
		}

		/// <summary>
		/// ユーザoo情報を付加する(USERID->USERNAME,CLASSPOSIID,DEPTID)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinUserAndClassPosiAndDept(DataTable dt, Big2DBIO dbio)
		{
			JoinUserInfo(dt, "USERID", "USERNAME", "CLASSPOSIID", "CLASSPOSINAME", "DEPTID", "DEPTNAME", dbio);
		}

		/// <summary>
		/// ユーザー名称情報を付加する
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="colNameUserId"></param>
		/// <param name="colNameUserName"></param>
		/// <param name="colNameClassPosiId"></param>
		/// <param name="colNameClassPosiName"></param>
		/// <param name="colNameDeptId"></param>
		/// <param name="colNameDeptName"></param>
		/// <param name="dbio"></param>
		public static void JoinUserInfo(DataTable dt, string colNameUserId, string colNameUserName, string colNameClassPosiId, string colNameClassPosiName, string colNameDeptId, string colNameDeptName, Big2DBIO dbio)
		{
			// Fills name columns of each row in place from the current user record; every row must
			// have a COID column and the named columns must already exist, and a row whose user
			// does not match exactly one record is left unchanged.
			foreach (DataRow dr in dt.Rows)
			{
				Dictionary<string, object> htKey = new Dictionary<string, object>();
				htKey.Add("COID", dr["COID"]);
				htKey.Add("USERID", dr[colNameUserId]);

				DataTable drUser = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSER", "SelectKey2", htKey);
				// Requiring exactly one row means an unknown or ambiguous user leaves all target
				// columns at their previous values.
				if (drUser != null && drUser.Rows.Count == 1)
				{
					DataRow drUser2 = drUser.Rows[0];
					dr[colNameUserName] = drUser2["USERNAME"];
					// Each optional column name that is null or empty switches its step off, so
					// the three wrappers above choose how much is filled.
					if (!String.IsNullOrEmpty(colNameClassPosiId))
					{
						dr[colNameClassPosiId] = drUser2["CLASSPOSIID"];
					}
					// The position name is looked up from the user's CLASSPOSIID, not from the
					// row's position column, so it is filled even when colNameClassPosiId is not
					// set.
					if (!String.IsNullOrEmpty(colNameClassPosiName))
					{
						htKey = new Dictionary<string, object>();
						htKey.Add("COID", dr["COID"].ToString());
						htKey.Add("CLASSPOSIID", drUser2["CLASSPOSIID"]);

						DataTable drClassPosi = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOCLASSPOSI", "SelectKey2", htKey);
						if (drClassPosi != null && drClassPosi.Rows.Count == 1)
						{
							dr[colNameClassPosiName] = drClassPosi.Rows[0]["CLASSPOSINAME"];
						}
					}
					if (!String.IsNullOrEmpty(colNameDeptId))
					{
						dr[colNameDeptId] = drUser2["DEPTID"];
					}
					// As with the position name, the department name is looked up from the user's
					// DEPTID regardless of whether colNameDeptId is set.
					if (!String.IsNullOrEmpty(colNameDeptName))
					{
						htKey = new Dictionary<string, object>();
						htKey.Add("COID", dr["COID"].ToString());
						htKey.Add("DEPTID", drUser2["DEPTID"]);

						DataTable drDept = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPT", "SelectKey2", htKey);
						if (drDept != null && drDept.Rows.Count == 1)
						{
							dr[colNameDeptName] = drDept.Rows[0]["DEPTNAME"];
						}
					}
				}
			}
		}

		/// <summary>
		/// 職務名称情報を付加する
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinClassPosi(DataTable dt, Big2DBIO dbio)
		{
			// Convenience wrapper using the standard CLASSPOSIID and CLASSPOSINAME column names.
			JoinClassPosi(dt, "CLASSPOSIID", "CLASSPOSINAME", dbio);
		}

		/// <summary>
		/// 職務名称情報を付加する(基本呼び出しは2番目を使いましょう）
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinClassPosi(DataTable dt, string colNameClassPosiId, string colNameClassPosiName, Big2DBIO dbio)
		{
			// Each row is looked up with its own COID and position id; rows without exactly one
			// match keep their existing name value.
			foreach (DataRow dr in dt.Rows)
			{
				Dictionary<string, object> htKey = new Dictionary<string, object>();
				htKey.Add("COID", dr["COID"].ToString());
				htKey.Add("CLASSPOSIID", dr[colNameClassPosiId]);

				DataTable drClassPosi = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOCLASSPOSI", "SelectKey2", htKey);
				if (drClassPosi != null && drClassPosi.Rows.Count == 1)
				{
					dr[colNameClassPosiName] = drClassPosi.Rows[0]["CLASSPOSINAME"];
				}
			}
		}

		/// <summary>
		/// 部署名称情報を付加する
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinDept(DataTable dt, Big2DBIO dbio)
		{
			// Convenience wrapper using the standard DEPTID and DEPTNAME column names.
			JoinDept(dt, "DEPTID", "DEPTNAME", dbio);
		}

		/// <summary>
		/// 部署名称情報を付加する(基本呼び出しは2番目を使いましょう）
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinDept(DataTable dt, string colNameDeptId, string colNameDeptName, Big2DBIO dbio)
		{
			// Same pattern as JoinClassPosi: per-row query keyed by the row's COID, name written
			// only on an exact single match.
			foreach (DataRow dr in dt.Rows)
			{
				Dictionary<string, object> htKey = new Dictionary<string, object>();
				htKey.Add("COID", dr["COID"].ToString());
				htKey.Add("DEPTID", dr[colNameDeptId]);

				DataTable drDept = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPT", "SelectKey2", htKey);
				if (drDept != null && drDept.Rows.Count == 1)
				{
					dr[colNameDeptName] = drDept.Rows[0]["DEPTNAME"];
				}
			}
		}

		/// <summary>
		/// Creates an empty DataTable and lets the other overload fill it with the company's users.
		/// </summary>
		public static DataTable GetUsers(string coId, Big2DBIO dbio)
		{
			DataTable table = new DataTable();
			GetUsers(coId, table, dbio);
			return table;
		}

		/// <summary>
		/// Fills the caller-supplied table, so a caller can pass a table that already has a schema
		/// or earlier rows.
		/// </summary>
		public static void GetUsers(string coId, DataTable table, Big2DBIO dbio)
		{
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			dbio.SysDBIO.ExecuteQueryNonTx("SYSCOUSER", table, "SelectCoUsers", htKey);
		}

		/// <summary>
		/// ユーザグループ名称情報を付加する
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinUserGroup(DataTable dt, Big2DBIO dbio)
		{
			// Convenience wrapper using the standard USERGROUPID and USERGROUPNAME column names.
			JoinUserGroup(dt, "USERGROUPID", "USERGROUPNAME", dbio);
		}

		/// <summary>
		/// ユーザグループ名称情報を付加する(基本呼び出しは2番目を使いましょう）
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="colNameUserGroupId"></param>
		/// <param name="colNameUserGroupName"></param>
		/// <param name="dbio"></param>
		public static void JoinUserGroup(DataTable dt, string colNameUserGroupId, string colNameUserGroupName, Big2DBIO dbio)
		{
			// Per-row lookup by the row's COID and group id; only an exact single match writes the
			// group name.
			foreach (DataRow dr in dt.Rows)
			{
				Dictionary<string, object> htKey = new Dictionary<string, object>();
				htKey.Add("COID", dr["COID"].ToString());
				htKey.Add("USERGROUPID", dr[colNameUserGroupId]);

				DataTable drUserGroup = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSERGROUP", "SelectKey2", htKey);
				if (drUserGroup != null && drUserGroup.Rows.Count == 1)
				{
					dr[colNameUserGroupName] = drUserGroup.Rows[0]["USERGROUPNAME"];
				}
			}
		}

		/// <summary>
		/// 指定ユーザグループの DataTable を取得する
		/// </summary>
		/// <param name="userGroupId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetUserGroupDataTable(string coId, string userGroupId, Big2DBIO dbio)
		{
			// Empty id gives null without a query; any row count other than one also gives null.
			if (userGroupId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("USERGROUPID", userGroupId);

			DataTable workDt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSERGROUP", "SelectKey2", htKey);
			if (workDt.Rows.Count != 1) return null;

			return workDt;
		}

		/// <summary>
		/// 指定ユーザグループの USERGROUPNAME を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userGroupId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetUserGroupName(string coId, string userGroupId, Big2DBIO dbio)
		{
			// Empty string when the group is not found.
			DataTable tb = GetUserGroupDataTable(coId, userGroupId, dbio);
			if (tb != null && tb.Rows.Count > 0) return tb.Rows[0]["USERGROUPNAME"].ToString();
			else return "";
		}

		/// <summary>
		/// ユーザグループ名称から、ユーザグループIDを取得する(無い場合は空)
		/// </summary>
		/// <param name="userGroupName">ユーザグループ</param>
		/// <returns></returns>
		public static string GetUserGroupId(string coId, string userGroupName, Big2DBIO dbio)
		{
			// Reverse lookup by name; an empty name, no match, or several groups sharing the name
			// all return an empty string.
			if (userGroupName.Length < 1) return "";
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("USERGROUPNAME", userGroupName);

			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOUSERGROUP", "SelectByName", htKey);
			if (dt.Rows.Count != 1) return "";

			return dt.Rows[0]["USERGROUPID"].ToString();
		}

		/// <summary>
		/// ユーザグループ名称から、ユーザグループIDを取得する(無い場合は空)
		/// </summary>
		/// <param name="userGroupName">ユーザグループ</param>
		/// <returns></returns>
		public static string GetUserGroupId(string coId, string registDeptId, string userGroupName, Big2DBIO dbio)
		{
			// Narrows the name lookup to groups registered by registDeptId, so the same name under
			// different departments can resolve to one id.
			if (userGroupName.Length < 1) return "";
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("REGISTDEPTID", registDeptId);
			htKey.Add("USERGROUPNAME", userGroupName);

			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOUSERGROUP", "SelectByNameForDept", htKey);
			if (dt.Rows.Count != 1) return "";

			return dt.Rows[0]["USERGROUPID"].ToString();
		}

		/// <summary>
		/// ユーザグループ内ユーザ一覧を取得する(全件)
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetUserGroupUserDataTable(string coId, Big2DBIO dbio)
		{
			// Returns membership rows for every group of the company, with no row-count filtering.
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOUSERGROUPUSER", "SelectByCoId", htKey);
			return dt;
		}

		/// <summary>
		/// ユーザグループ内ユーザ一覧を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userGroupId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetUserGroupUserDataTable(string coId, string userGroupId, Big2DBIO dbio)
		{
			// Returns null only for an empty group id; an unknown group yields the query's table,
			// which may be empty.
			if (userGroupId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("USERGROUPID", userGroupId);

			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOUSERGROUPUSER", "SelectByUserGroupId", htKey);
			return dt;
		}

		/// <summary>
		/// プロセス名称情報を付加する
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinProcess(DataTable dt, Big2DBIO dbio)
		{
			// Convenience wrapper using the standard PROCESSID and PROCESSNAME column names.
			JoinProcess(dt, "PROCESSID", "PROCESSNAME", dbio);
		}

		/// <summary>
		/// プロセス名称情報を付加する(基本呼び出しは2番目を使いましょう）
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="colNameProcessId"></param>
		/// <param name="colNameProcessName"></param>
		/// <param name="dbio"></param>
		public static void JoinProcess(DataTable dt, string colNameProcessId, string colNameProcessName, Big2DBIO dbio)
		{
			// Per-row lookup by the row's COID and process id; only an exact single match writes
			// the process name.
			foreach (DataRow dr in dt.Rows)
			{
				Dictionary<string, object> htKey = new Dictionary<string, object>();
				htKey.Add("COID", dr["COID"].ToString());
				htKey.Add("PROCESSID", dr[colNameProcessId]);

				DataTable drProcess = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOPROCESS", "SelectKey2", htKey);
				if (drProcess != null && drProcess.Rows.Count == 1)
				{
					dr[colNameProcessName] = drProcess.Rows[0]["PROCESSNAME"];
				}
			}
		}

		/// <summary>
		/// 指定プロセスの DataTable を取得する
		/// </summary>
		/// <param name="processId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetProcessDataTable(string coId, string processId, Big2DBIO dbio)
		{
			// Empty id or anything but exactly one matching process gives null.
			if (processId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("PROCESSID", processId);

			DataTable workDt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOPROCESS", "SelectKey2", htKey);
			if (workDt.Rows.Count != 1) return null;

			return workDt;
		}

		/// <summary>
		/// 指定プロセスの PROCESSNAME を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="processId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetProcessName(string coId, string processId, Big2DBIO dbio)
		{
			// Empty string when the process is not found.
			DataTable tb = GetProcessDataTable(coId, processId, dbio);
			if (tb != null && tb.Rows.Count > 0) return tb.Rows[0]["PROCESSNAME"].ToString();
			else return "";
		}

		/// <summary>
		/// プロセス名称から、プロセスIDを取得する(無い場合は空)
		/// </summary>
		/// <param name="processName">プロセス</param>
		/// <returns></returns>
		public static string GetProcessId(string coId, string processName, Big2DBIO dbio)
		{
			// Reverse lookup by process name; empty name, no match or several matches return an
			// empty string.
			if (processName.Length < 1) return "";
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("PROCESSNAME", processName);

			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOPROCESS", "SelectByName", htKey);
			if (dt.Rows.Count != 1) return "";

			return dt.Rows[0]["PROCESSID"].ToString();
		}

		/// <summary>
		/// プロセスステージ一覧を取得する(全件)
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetProcessStageDataTable(string coId, Big2DBIO dbio)
		{
			// Returns every process stage of the company without filtering.
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOPROCESSSTAGE", "SelectByCoId", htKey);
			return dt;
		}

		public static DataTable GetProcessStageDataTable(string coId, string processId, Big2DBIO dbio)
		{
			// Null only for an empty process id; otherwise the stages of that process, possibly
			// none.
			if (processId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("PROCESSID", processId);

			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOPROCESSSTAGE", "SelectByProcessId", htKey);
			return dt;
		}

		/// <summary>
		/// プロセスグループ名称情報を付加する
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinProcessGroup(DataTable dt, Big2DBIO dbio)
		{
			// Convenience wrapper using the standard PROCESSGROUPID and PROCESSGROUPNAME column
			// names.
			JoinProcessGroup(dt, "PROCESSGROUPID", "PROCESSGROUPNAME", dbio);
		}

		/// <summary>
		/// プロセスグループ名称情報を付加する(基本呼び出しは2番目を使いましょう）
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="colNameProcessGroupId"></param>
		/// <param name="colNameProcessGroupName"></param>
		/// <param name="dbio"></param>
		public static void JoinProcessGroup(DataTable dt, string colNameProcessGroupId, string colNameProcessGroupName, Big2DBIO dbio)
		{
			// Per-row lookup by the row's COID and process group id; only an exact single match
			// writes the name.
			foreach (DataRow dr in dt.Rows)
			{
				Dictionary<string, object> htKey = new Dictionary<string, object>();
				htKey.Add("COID", dr["COID"].ToString());
				htKey.Add("PROCESSGROUPID", dr[colNameProcessGroupId]);

				DataTable drProcessGroup = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOPROCESSGROUP", "SelectKey2", htKey);
				if (drProcessGroup != null && drProcessGroup.Rows.Count == 1)
				{
					dr[colNameProcessGroupName] = drProcessGroup.Rows[0]["PROCESSGROUPNAME"];
				}
			}
		}

		/// <summary>
		/// 指定プロセスグループの DataTable を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="processGroupId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static DataTable GetProcessGroupDataTable(string coId, string processGroupId, Big2DBIO dbio)
		{
			// Empty id or anything but exactly one matching process group gives null.
			if (processGroupId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("PROCESSGROUPID", processGroupId);

			DataTable workDt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOPROCESSGROUP", "SelectKey2", htKey);
			if (workDt.Rows.Count != 1) return null;

			return workDt;
		}

		/// <summary>
		/// 指定プロセスグループの PROCESSGROUPNAME を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="processGroupId"></param>
		/// <param name="dbio"></param>
		/// <returns></returns>
		public static string GetProcessGroupName(string coId, string processGroupId, Big2DBIO dbio)
		{
			// Empty string when the process group is not found.
			DataTable tb = GetProcessGroupDataTable(coId, processGroupId, dbio);
			if (tb != null && tb.Rows.Count > 0) return tb.Rows[0]["PROCESSGROUPNAME"].ToString();
			else return "";
		}

		/// <summary>
		/// プロセスグループ名称から、プロセスグループIDを取得する(無い場合は空)
		/// </summary>
		/// <param name="processGroupName">プロセスグループ</param>
		/// <returns></returns>
		public static string GetProcessGroupId(string coId, string processGroupName, Big2DBIO dbio)
		{
			// Reverse lookup by group name with the same empty-on-ambiguity rule as the other name
			// lookups.
			if (processGroupName.Length < 1) return "";
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("PROCESSGROUPNAME", processGroupName);

			DataTable dt = dbio.SysDBIO.ExecuteQueryNonTx("SYSCOPROCESSGROUP", "SelectByName", htKey);
			if (dt.Rows.Count != 1) return "";

			return dt.Rows[0]["PROCESSGROUPID"].ToString();
		}

		/// <summary>
		/// 指定日動作可能ユーザーの DataTable を取得する
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static DataTable GetUserDataTableWithDateTime(string coId, string userId, Big2DBIO dbio, string yyyymmdd)
		{
			// The string must be exactly eight digits in year, month, day order; anything else
			// makes ParseExact throw FormatException. The parsed value has a zero time of day.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetUserDataTableWithDateTime(coId, userId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能ユーザーの DataTable を取得する
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static DataTable GetUserDataTableWithDateTime(string coId, string userId, Big2DBIO dbio, DateTime datetime)
		{
			// Queries the user history table for the record valid at datetime rather than the
			// current user record; empty id or not exactly one match gives null.
			if (userId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("USERID", userId);
			htKey.Add("DT__TYPE_DATETIME", datetime);

			// The non-cache query is used here, unlike the current-record getters, so each call
			// reaches the query layer.
			DataTable dt = dbio.SysDBIO.ExecuteQuery("SYSCOUSERHIS", "SelectWithDateTime", htKey);
			if (dt.Rows.Count != 1) return null;

			return dt;
		}

		/// <summary>
		/// 指定日動作可能部署の DataTable を取得する
		/// </summary>
		/// <param name="deptId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static DataTable GetDeptDataTableWithDateTime(string coId, string deptId, Big2DBIO dbio, string yyyymmdd)
		{
			// Parses the eight-digit year-month-day string, then delegates to the DateTime
			// overload.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetDeptDataTableWithDateTime(coId, deptId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能部署の DataTable を取得する
		/// </summary>
		/// <param name="deptId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static DataTable GetDeptDataTableWithDateTime(string coId, string deptId, Big2DBIO dbio, DateTime datetime)
		{
			// Department history lookup at datetime, with the same null rules as the user version.
			if (deptId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("DEPTID", deptId);
			htKey.Add("DT__TYPE_DATETIME", datetime);

			DataTable dt = dbio.SysDBIO.ExecuteQuery("SYSCODEPTHIS", "SelectWithDateTime", htKey);
			if (dt.Rows.Count != 1) return null;

			return dt;
		}

		/// <summary>
		/// 指定日動作可能職務職位の DataTable を取得する
		/// </summary>
		/// <param name="classPosiId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static DataTable GetClassPosiDataTableWithDateTime(string coId, string classPosiId, Big2DBIO dbio, string yyyymmdd)
		{
			// Parses the eight-digit year-month-day string, then delegates to the DateTime
			// overload.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetClassPosiDataTableWithDateTime(coId, classPosiId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能職務職位の DataTable を取得する
		/// </summary>
		/// <param name="classPosiId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static DataTable GetClassPosiDataTableWithDateTime(string coId, string classPosiId, Big2DBIO dbio, DateTime datetime)
		{
			// Position history lookup at datetime, with the same null rules as the user version.
			if (classPosiId.Length < 1) return null;
			Dictionary<string, object> htKey = new Dictionary<string, object>();
			htKey.Add("COID", coId);
			htKey.Add("CLASSPOSIID", classPosiId);
			htKey.Add("DT__TYPE_DATETIME", datetime);

			DataTable dt = dbio.SysDBIO.ExecuteQuery("SYSCOCLASSPOSIHIS", "SelectWithDateTime", htKey);
			if (dt.Rows.Count != 1) return null;

			return dt;
		}

		/// <summary>
		/// 指定日動作可能な部署の DEPTNAME を取得する
		/// </summary>
		/// <param name="deptId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static string GetDeptNameWithDateTime(string coId, string deptId, Big2DBIO dbio, string yyyymmdd)
		{
			// Parses the eight-digit year-month-day string, then delegates to the DateTime
			// overload.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetDeptNameWithDateTime(coId, deptId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能な部署の DEPTNAME を取得する
		/// </summary>
		/// <param name="deptId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static string GetDeptNameWithDateTime(string coId, string deptId, Big2DBIO dbio, DateTime datetime)
		{
			// Empty string when no single department history row is valid at datetime.
			DataTable dt = GetDeptDataTableWithDateTime(coId, deptId, dbio, datetime);
			if (dt != null && dt.Rows.Count > 0) return dt.Rows[0]["DEPTNAME"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定日動作可能な職務の CLASSPOSINAME を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="classPosiId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static string GetClassPosiNameWithDateTime(string coId, string classPosiId, Big2DBIO dbio, string yyyymmdd)
		{
			// Parses the eight-digit year-month-day string, then delegates to the DateTime
			// overload.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetClassPosiNameWithDateTime(coId, classPosiId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能な職務の CLASSPOSINAME を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="classPosiId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static string GetClassPosiNameWithDateTime(string coId, string classPosiId, Big2DBIO dbio, DateTime datetime)
		{
			// Empty string when no single position history row is valid at datetime.
			DataTable dt = GetClassPosiDataTableWithDateTime(coId, classPosiId, dbio, datetime);
			if (dt != null && dt.Rows.Count > 0) return dt.Rows[0]["CLASSPOSINAME"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定日動作可能なユーザーの USERNAME を取得する
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static string GetUserNameWithDateTime(string coId, string userId, Big2DBIO dbio, string yyyymmdd)
		{
			// Parses the eight-digit year-month-day string, then delegates to the DateTime
			// overload.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetUserNameWithDateTime(coId, userId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能なユーザーの USERNAME を取得する
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static string GetUserNameWithDateTime(string coId, string userId, Big2DBIO dbio, DateTime datetime)
		{
			// Empty string when no single user history row is valid at datetime.
			DataTable dt = GetUserDataTableWithDateTime(coId, userId, dbio, datetime);
			if (dt != null && dt.Rows.Count > 0) return dt.Rows[0]["USERNAME"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定日動作可能なユーザーの職務IDを取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static string GetUserClassPosiIdWithDateTime(string coId, string userId, Big2DBIO dbio, string yyyymmdd)
		{
			// Parses the eight-digit year-month-day string, then delegates to the DateTime
			// overload.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetUserClassPosiIdWithDateTime(coId, userId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能なユーザーの職務IDを取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static string GetUserClassPosiIdWithDateTime(string coId, string userId, Big2DBIO dbio, DateTime datetime)
		{
			// Returns the position id recorded in the user history row valid at datetime, or an
			// empty string.
			DataTable dt = GetUserDataTableWithDateTime(coId, userId, dbio, datetime);
			if (dt != null && dt.Rows.Count > 0) return dt.Rows[0]["CLASSPOSIID"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定日動作可能なユーザーの所属部署を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="yyyymmdd"></param>
		/// <returns></returns>
		public static string GetUserDeptIdWithDateTime(string coId, string userId, Big2DBIO dbio, string yyyymmdd)
		{
			// Parses the eight-digit year-month-day string, then delegates to the DateTime
			// overload.
			DateTime datetime = DateTime.ParseExact(yyyymmdd, "yyyyMMdd", null);
			return GetUserDeptIdWithDateTime(coId, userId, dbio, datetime);
		}

		/// <summary>
		/// 指定日動作可能なユーザーの所属部署を取得する
		/// </summary>
		/// <param name="coId"></param>
		/// <param name="userId"></param>
		/// <param name="dbio"></param>
		/// <param name="datetime"></param>
		/// <returns></returns>
		public static string GetUserDeptIdWithDateTime(string coId, string userId, Big2DBIO dbio, DateTime datetime)
		{
			// Returns the department id recorded in the user history row valid at datetime, or an
			// empty string.
			DataTable dt = GetUserDataTableWithDateTime(coId, userId, dbio, datetime);
			if (dt != null && dt.Rows.Count > 0) return dt.Rows[0]["DEPTID"].ToString();
			else return "";
		}

		/// <summary>
		/// 指定日動作可能なユーザー情報を付加する(USERID->USERNAME)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinUserWithDateTime(string coId, DataTable dt, Big2DBIO dbio, string colNameDateTime)
		{
			// Fills only USERNAME from the user history valid at each row's date, read from the
			// colNameDateTime column.
			JoinUserInfoWithDateTime(coId, dt, "USERID", "USERNAME", null, null, null, null, dbio, colNameDateTime);
		}

		/// <summary>
		/// 指定日動作可能なユーザーoo情報を付加する(USERID->USERNAME,CLASSPOSIID)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinUserAndClassPosiWithDateTime(string coId, DataTable dt, Big2DBIO dbio, string colNameDateTime)
		{
			JoinUserInfoWithDateTime(coId, dt, "USERID", "USERNAME", "CLASSPOSIID", "CLASSPOSINAME", null, null, dbio, colNameDateTime);
		}

		/// <summary>
		/// 指定日動作可能ユーザーoo情報を付加する(USERID->USERNAME,CLASSPOSIID,DEPTID)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dbio"></param>
		public static void JoinUserAndClassPosiAndDeptWithDateTime(string coId, DataTable dt, Big2DBIO dbio, string colNameDateTime)
		{
			JoinUserInfoWithDateTime(coId, dt, "USERID", "USERNAME", "CLASSPOSIID", "CLASSPOSINAME", "DEPTID", "DEPTNAME", dbio, colNameDateTime);
		}

		/// <summary>
		/// 指定日動作可能なユーザー名称情報を付加する
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="colNameUserId"></param>
		/// <param name="colNameUserName"></param>
		/// <param name="colNameClassPosiId"></param>
		/// <param name="colNameClassPosiName"></param>
		/// <param name="colNameDeptId"></param>
		/// <param name="colNameDeptName"></param>
		/// <param name="dbio"></param>
		/// <param name="colNameDateTime"></param>
		public static void JoinUserInfoWithDateTime(string coId, DataTable dt, string colNameUserId, string colNameUserName, string colNameClassPosiId, string colNameClassPosiName, string colNameDeptId, string colNameDeptName, Big2DBIO dbio, string colNameDateTime)
		{
			// Three caches keyed by id, each holding the history tables already fetched in this
			// call; they live only for one call, so nothing is shared between calls.
			Dictionary<string, List<DataTable>> userList = new Dictionary<string, List<DataTable>>();
			Dictionary<string, List<DataTable>> classPosiList = new Dictionary<string, List<DataTable>>();
			Dictionary<string, List<DataTable>> deptList = new Dictionary<string, List<DataTable>>();
			// list is reused for whichever cache is being consulted, so it always points at the
			// entry for the current id.
			List<DataTable> list = null;

			foreach (DataRow dr in dt.Rows)
			{
				DateTime d;
				// A value already typed as DateTime is used directly; otherwise Convert.ToDateTime
				// converts it, for example from a string.
				if (dr[colNameDateTime] is DateTime)
				{
					d = (DateTime)dr[colNameDateTime];
				}
				else
				{
					d = Convert.ToDateTime(dr[colNameDateTime]);
				}

				// The cache is keyed by user id alone, which is enough because coId is fixed for
				// the whole call.
				string userId = dr[colNameUserId].ToString();
				if (!userList.ContainsKey(userId))
				{
					list = new List<DataTable>();
					userList.Add(userId, list);
				}
				else
				{
					list = userList[userId];
				}

				// First tries the cached history rows whose validity period covers d, so rows with
				// the same user and a date in an already-fetched period need no query.
				DataRow drUser = GetDataTableWithDateTime(list, d);
				if (drUser == null)
				{
					// On a cache miss the history is queried; a null result is not cached, so the
					// same miss is queried again for the next row that needs it.
					DataTable dtUser = GetUserDataTableWithDateTime(coId, userId, dbio, d);
					if (dtUser != null)
					{
						list.Add(dtUser);
						if (dtUser.Rows.Count > 0) drUser = dtUser.Rows[0];
					}
				}

				// Rows with no valid user history at their date are left unchanged.
				if (drUser != null)
				{
					dr[colNameUserName] = drUser["USERNAME"];
					if (!String.IsNullOrEmpty(colNameClassPosiId))
					{
						dr[colNameClassPosiId] = drUser["CLASSPOSIID"];
					}
					if (!String.IsNullOrEmpty(colNameClassPosiName))
					{
						// The position id is read back from the row, so it is the value just
						// written from the user history when colNameClassPosiId is set, or
						// whatever the row already held otherwise.
						string classPosiId = dr[colNameClassPosiId].ToString();
						if (classPosiId.Length > 0)
						{
							if (!classPosiList.ContainsKey(classPosiId))
							{
								list = new List<DataTable>();
								classPosiList.Add(classPosiId, list);
							}
							else
							{
								list = classPosiList[classPosiId];
							}

							// Position history is cached and reused by validity period in the same
							// way as the user history.
							DataRow drClassPosi = GetDataTableWithDateTime(list, d);
							if (drClassPosi == null)
							{
								DataTable dtClassPosi = GetClassPosiDataTableWithDateTime(coId, classPosiId, dbio, d);
								if (dtClassPosi != null)
								{
									list.Add(dtClassPosi);
									if (dtClassPosi.Rows.Count > 0) drClassPosi = dtClassPosi.Rows[0];
								}
							}

							if (drClassPosi != null)
							{
								dr[colNameClassPosiName] = drClassPosi["CLASSPOSINAME"];
							}
						}
					}
					if (!String.IsNullOrEmpty(colNameDeptId))
					{
						dr[colNameDeptId] = drUser["DEPTID"];
					}
					if (!String.IsNullOrEmpty(colNameDeptName))
					{
						// The department id is read back from the row, following the same rule as
						// the position id above.
						string deptId = dr[colNameDeptId].ToString();
						if (deptId.Length > 0)
						{
							if (!deptList.ContainsKey(deptId))
							{
								list = new List<DataTable>();
								deptList.Add(deptId, list);
							}
							else
							{
								list = deptList[deptId];
							}

							// Department history is cached and reused by validity period in the
							// same way as the user history.
							DataRow drDept = GetDataTableWithDateTime(list, d);
							if (drDept == null)
							{
								DataTable dtDept = GetDeptDataTableWithDateTime(coId, deptId, dbio, d);
								if (dtDept != null)
								{
									list.Add(dtDept);
									if (dtDept.Rows.Count > 0) drDept = dtDept.Rows[0];
								}
							}

							if (drDept != null)
							{
								dr[colNameDeptName] = drDept["DEPTNAME"];
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Searches every row of every cached table for one whose validity period contains datetime
		/// and returns the first found, or null.
		/// </summary>
		private static DataRow GetDataTableWithDateTime(List<DataTable> list, DateTime datetime)
		{
			foreach (DataTable dt in list)
			{
				foreach (DataRow dr in dt.Rows)
				{
					// Both bounds are cast directly, so each history row must carry non-null
					// DateTime values in these columns.
					DateTime enddate = (DateTime)dr["APPLYENDDATETIME"];
					DateTime startdate = (DateTime)dr["APPLYSTARTDATETIME"];
					// The period is half-open: a start of 09:00 and end of 17:00 matches 09:00 and
					// 16:59 but not 17:00, so adjacent periods sharing a boundary never both
					// match.
					if (enddate > datetime && startdate <= datetime) return dr;
				}
			}

			return null;
		}
	}
}
