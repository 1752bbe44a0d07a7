using System;
using System.Collections.Generic;
using System.Data;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Common.Role;
using FenlaVan.Core;

namespace FenlaVan.Job.Demo.Tx.Calls.Server
{
	// Example job Tx group "Calls": each Tx calls FenlaVan.Common for one area of work and writes what it got
	// into the table "Result" (KEY, VALUE) of its own data; Default holds ITEMID, ITEMNAME, AMT.
	public class DemoCalls : Big2JobTxObject
	{
		public override void PrepareMain()
		{
		}

		public override void ExecuteMain()
		{
			string coId = Document.Header.CoId;
			string userId = Document.Header.UserId;
			// Read before the switch, so every Tx of the group needs an ITEMID column in Default.
			// A DBNull ITEMID becomes an empty string.
			string itemId = DefTableRow["ITEMID"].ToString();
			// There is no default case. An unknown TxId runs nothing and leaves Data without a
			// Result table.
			switch (Control.TxId)
			{
				case "Calls.Seq":
					Put("OPER", Big2OperLastSeqnoManager.GetLastSeqno(coId, "DEMO", DBIO));
					Put("DAILY", GetJobObjSeqNo("ITEM", "DD"));
					Put("SUB", GetJobObjSubSeqNo("ITEM", itemId, "LINE"));
					break;

				case "Calls.Edit":
					// An ITEMID with no DEMOITEM row makes Rows[0] throw, so this Tx only edits an
					// existing item.
					DataTable item = DBIO.ExecuteQuery("DEMOITEM", "SelectKey1", new Dictionary<string, object> { { "ITEMID", itemId } });
					item.Rows[0]["ITEMNAME"] = DefTableRow["ITEMNAME"];
					item.Rows[0]["AMT"] = DefTableRow["AMT"];
					Dictionary<string, string> colNames = new Dictionary<string, string> { { "ITEMNAME", "Item name" }, { "AMT", "Amount" } };
					Big2EditJobTx edit = new Big2EditJobTx(this, "ITEM", itemId);
					edit.AddEditDetailIfModified("ITEM", itemId, DefTableRow["ITEMNAME"].ToString(), item.Rows[0], colNames);
					edit.Update();
					Big2EditOperJobTx operEdit = new Big2EditOperJobTx(this);
					operEdit.AddEditDetail("DEMOITEM", itemId, null, "UPD", "edited by " + Control.TxId);
					operEdit.Update();
					DBIO.UpdateTable("DEMOITEM", item);
					// TxDate and Seqno joined by "-" name the history entry each edit wrote, so
					// the caller can look it up.
					Put("EDITHIS", edit.TxDate + "-" + edit.Seqno);
					Put("OPEREDITHIS", operEdit.TxDate + "-" + operEdit.Seqno);
					break;

				case "Calls.Log":
					Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, coId, "Demo", itemId, "DemoCalls", "error event of " + itemId);
					Big2EventManager.AddEventLog(EnumBig2EventLevel.Caution, coId, "Demo", itemId, "DemoCalls", "caution event of " + itemId);
					break;

				case "Calls.Roles":
					Dictionary<string, Big2Role> roles = Big2RoleManager.GetUserRoles(Document, DBIO);
					Put("ROLES", string.Join(",", roles.Keys));
					Put("AUTH", Big2RoleManager.CheckAuthRole(coId, Control.JobId, Control.TxId, roles, DBIO));
					Put("AUTH_DemoOther", Big2RoleManager.CheckUserAuthRole(coId, "DemoOther", Control.JobId, Control.TxId, DBIO));
					break;

				case "Calls.Info":
					Put("USERNAME", Big2UserManager.GetUserName(coId, userId, DBIO));
					Put("DEPTID", Big2UserManager.GetUserDeptId(coId, userId, DBIO));
					Put("DEPTNAME", Big2UserManager.GetDeptName(coId, Big2UserManager.GetUserDeptId(coId, userId, DBIO), DBIO));
					Put("CLASSPOSINAME", Big2UserManager.GetClassPosiName(coId, Big2UserManager.GetUserClassPosiId(coId, userId, DBIO), DBIO));
					Put("DEPTIDS", string.Join(",", Big2UserManager.GetUserDeptIds(coId, userId, DBIO)));
					// The NoSuchUser calls record what each manager gives for an unknown user. A
					// null result leaves VALUE as DBNull.
					Put("NOUSER_NAME", Big2UserManager.GetUserName(coId, "NoSuchUser", DBIO));
					Put("NOUSER_TABLE", Big2UserManager.GetUserDataTable(coId, "NoSuchUser", DBIO) == null ? "null" : "table");
					Put("NOUSER_LANG", Big2UserManager.GetUserLangKindCd(coId, "NoSuchUser", DBIO));
					Put("NOUSER_DEPTIDS", string.Join(",", Big2UserManager.GetUserDeptIds(coId, "NoSuchUser", DBIO)));
					Put("NOUSER_CONST", Big2UserManager.GetJobConstValue(coId, "NoSuchUser", Control.JobId, "MaxAmt", DBIO));
					Put("COLANG", Big2LangManager.GetCoLangKindCd(coId, DBIO));
					Put("USERJOBLANG", Big2LangManager.GetUserJobLangKindCd(this));
					Put("COLNAME", Big2LangManager.GetJobTableColName(Control.JobId, "DEMOITEM", "ITEMNAME", Document.Header.LangKindCd, DBIO));
					Put("JOBLANG", Big2JobManager.GetJobLangKindCd(Control.JobId, DBIO));
					Put("JOBNAME", Big2JobManager.GetJobName(Control.JobId, "US-EN", DBIO));
					Put("JOBMSG", Big2JobManager.GetJobMsgByCode("Demo-Fail", itemId, "Error", "US-EN", DBIO));
					Put("TXNAME", Big2JobTxManager.GetJobTxName(Control.JobId, "Grp.Add", DBIO));
					Put("OPT_SYS", GetCoOption("MaxPasswdErrCnt"));
					Put("OPT_JOB", GetCoOption(Control.JobId, "DemoOpt"));
					Put("OPT_OBJ", GetCoJobObjOption(Control.JobId, "ITEM", "X", "DemoOpt"));
					Put("OPT_NONE", GetCoJobOption(Control.JobId, "NoSuchOpt"));
					string valueTypeKindCd;
					Put("CONST", Big2UserManager.GetJobConstValue(coId, userId, Control.JobId, "MaxAmt", DBIO, out valueTypeKindCd));
					Put("CONSTKIND", valueTypeKindCd);
					// Set after CONST was read, so CONST shows the value from before this run and
					// the next run reads "300".
					Big2UserManager.SetJobConstValue(coId, userId, Control.JobId, "MaxAmt", "300", DBIO);
					break;

				case "Calls.Queue":
					// The "-Q" suffix keeps the queued Grp.Add on an item apart from this Tx's
					// own.
					Dictionary<string, string> keyValues = new Dictionary<string, string> { { "ITEMID", itemId + "-Q" }, { "ITEMNAME", "queued" } };
					Put("QUEUE", RegistQueueWithRetValue("Grp.Add", keyValues));
					Put("RESERVE", RegistReserveByValue("Grp.Add", keyValues, "20991231", "235959"));
					break;

				case "Calls.Nested":
					DataSet same = MakeDataSet(Control.JobId, "Grp.Add");
					same.Tables["Default"].Rows.Add(itemId + "-S", "same", 1m);
					Put("SAME", CallJobTx("Grp.Add", same).Tables["Default"].Rows[0]["ITEMNAME"]);
					// Counted right after CallJobTx, so it shows whether the nested Tx's "-S" row
					// is visible in this transaction.
					Put("COUNT", CallJobTxGroupMethod("Calls", "CountItem", new object[] { itemId + "-S" }));
					CallJobTxByValueInNewTransaction("Grp.Add", new Dictionary<string, string> { { "ITEMID", itemId + "-N" }, { "ITEMNAME", "new" } });
					Put("MODULE", Call("Util", "Describe", new object[] { itemId }));
					Put("MODULE_NOARGS", Call("Util", "Version"));
					// Thrown after every call above. A run with ITEMNAME "fail" therefore shows
					// which of the "-S" and "-N" rows outlive the failed Tx.
					if (DefTableRow["ITEMNAME"].ToString() == "fail") throw new Big2Exception("Demo-Fail", itemId);
					break;

				case "Calls.Json":
					// All four conversions run before the first Put. Result is therefore not part
					// of what is converted, and Tables[0] is the first table Data came with.
					string json = Big2DataSetManager.MakeJsonFromDataSet(Data);
					DataSet fromJson = Big2DataSetManager.MakeDataSetFromJson(json);
					DataTable fromBase64 = Big2DataSetManager.MakeDataTableFromBase64String(Big2DataSetManager.MakeDataTableToBase64String(DefTable));
					DataSet fromBinary = Big2DataSetManager.MakeDataSetFromBinary(Big2DataSetManager.MakeDataSetToBinary(Data));
					Put("JSON", fromJson.Tables[0].TableName + ":" + fromJson.Tables[0].Rows[0]["ITEMNAME"]);
					// The type name shows whether the Base64 round trip keeps AMT's type. A
					// decimal 12.5 comes back as "...:12.5:Decimal".
					Put("BASE64", fromBase64.TableName + ":" + fromBase64.Rows[0]["AMT"] + ":" + fromBase64.Columns["AMT"].DataType.Name);
					Put("BINARY", fromBinary.Tables["Default"].Rows[0]["ITEMID"]);
					break;
			}
		}

		// called by CallJobTxGroupMethod in the caller's transaction
		public int CountItem(string itemId)
		{
			return DBIO.ExecuteQuery("DEMOITEM", "SelectKey1", new Dictionary<string, object> { { "ITEMID", itemId } }).Rows.Count;
		}

		/// <summary>
		/// Appends one KEY/VALUE row per call, in call order. The same key may appear twice.
		/// </summary>
		private void Put(string key, object value)
		{
			DataTable result = Data.Tables["Result"];
			// The indexer gives null for a missing name, so the table is made on the first Put
			// only.
			if (result == null)
			{
				result = Data.Tables.Add("Result");
				result.Columns.Add("KEY");
				result.Columns.Add("VALUE");
			}
			// Both columns are strings. The value goes in through ToString, so numbers follow the
			// current culture and null stays DBNull.
			result.Rows.Add(key, value == null ? null : value.ToString());
		}
	}
}
