using System;
using System.Collections.Generic;
using System.Data;
using FenlaVan.Data;
using Xunit;

namespace FenlaVan.Tests
{
	public class DataColInfoTests
	{
		[Fact]
		public void ColumnTypes_AreAskedOncePerTable_AndFoundWhateverTheCase()
		{
			CountingProvider provider = new CountingProvider();
			Big2DBColInfoJob job = new Big2DBColInfoJob("JOB1");
			Big2DBColInfoTable table = job.GetColInfoTable("EMP");

			// The command is bound to table EMP, so lookups without a table suffix go to EMP.
			Big2DBCommandObject command = new Big2DBCommandObject(provider, null, table);
			// The provider returned "ENAME", so this lookup matches without regard to case.
			Assert.Equal(7, provider.GetType("ename", command).Type);
			// An unknown column gives null and does not ask the provider again.
			Assert.Null(provider.GetType("NOSUCHCOL", command));
			// a column of another table, named in the parameter key
			string colName, paraName;
			// The "__tb_DEPT" suffix sends the lookup to table DEPT, and colName comes back
			// without the suffix.
			Assert.Equal(8, provider.ConvertType("DEPTNO__tb_DEPT", command, out colName, out paraName).Type);
			Assert.Equal("DEPTNO", colName);
			// Each table is asked once: EMP for both lookups above, DEPT for the suffixed one.
			Assert.Equal(new[] { "EMP", "DEPT" }, provider.AskedTables);
		}

		/// <summary>
		/// Answers only GetColInfoTypes; every other member throws, so any database access fails
		/// the test.
		/// </summary>
		private class CountingProvider : Big2DBDataProvider
		{
			public List<string> AskedTables = new List<string>();

			public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
			{
				AskedTables.Add(commandObject.TableId);
				Dictionary<string, Big2DBColInfoType> types = new Dictionary<string, Big2DBColInfoType>();
				// One column per table: ENAME of type 7 for EMP, DEPTNO of type 8 for any other
				// table.
				types.Add(commandObject.TableId == "EMP" ? "ENAME" : "DEPTNO", new Big2DBColInfoType(commandObject.TableId == "EMP" ? 7 : 8, 10, 0, 0));
				return types;
			}

			public override string DataProviderName { get { return "Counting"; } }
			public override string DbmsTypeCd { get { return "Counting"; } }
			public override string Version(Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override string CharSet(Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override IDbConnection DbioConnection(string s) { throw new NotSupportedException(); }
			public override void DbioUpdateTable(string i, string u, string d, DataTable dt, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override IDataReader DbioExecuteReader(string s, Dictionary<string, object> v, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioExecuteQuery(DataTable t, string s, Dictionary<string, object> v, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioExecuteQueryJoin(DataTable t, string s, Dictionary<string, object> v, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioExecuteQueryDataSet(DataSet ds, string s, Dictionary<string, object> v, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override int DbioExecuteNonQuery(string s, Dictionary<string, object> v, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override object DbioExecuteScalar(string s, Dictionary<string, object> v, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioUpdateTableDirect(string i, string u, string d, DataTable dt, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioUpdateTableDirectSimple(string i, string u, string d, List<string> n, DataTable dt, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioExecuteDirectQuery(DataTable t, string s, DataTable a, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioExecuteDirectQuerySimple(DataTable t, string s, List<string> n, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override int DbioExecuteDirectNonQuery(string s, DataTable a, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override object DbioExecuteDirectScalar(string s, DataTable a, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override IDataReader DbioExecuteDirectReader(string s, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override void DbioExecuteDirectQueryDataSet(DataSet ds, string s, Big2DBCommandObject c) { throw new NotSupportedException(); }
			public override object MakeDbParameter(string p, string n, Big2DBColInfoType t, object v, DataRowVersion r) { throw new NotSupportedException(); }
			public override Big2DBColInfoType GetTypeByLogicalDataType(string l, string n, string p) { throw new NotSupportedException(); }
		}
	}
}
