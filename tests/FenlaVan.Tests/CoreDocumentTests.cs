using System;
using System.Data;
using System.IO;
using System.Text;
using FenlaVan.Channel;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// Round trip, channel hash, error results, Tx id parsing and job formats of Big2Document,
	/// checked without a database.
	/// </summary>
	public class CoreDocumentTests
	{
		private static Big2Document MakeDocument()
		{
			Big2Document doc = new Big2Document();
			doc.Header.CoId = "CO";
			doc.Header.UserId = "Admin";
			doc.Header.DocType = EnumBig2DocType.Simple;
			doc.Header.ProcType = EnumBig2ProcType.PreExec;
			doc.Header.ReqType = EnumBig2ReqType.Request;
			doc.Header.MediaType = "Channel";
			doc.Header.Seqno = 7;
			Big2Tx tx = new Big2Tx(doc, "1");
			tx.Control = new Big2TxControl(doc) { JobId = "Demo", TxId = "Grp.Add", TxName = "추가" };
			DataSet ds = new DataSet("Data");
			DataTable dt = ds.Tables.Add("Default");
			dt.Columns.Add("ID", typeof(string));
			dt.Columns.Add("AMT", typeof(decimal));
			dt.Rows.Add("A1", 10.5m);
			// Accepting changes before editing row 0 makes it Modified, keeping 10.5 as its
			// Original version, while row 1 stays Added with a DBNull amount; the round-trip test
			// checks all three.
			ds.AcceptChanges();
			dt.Rows[0]["AMT"] = 12m;
			dt.Rows.Add("A2", DBNull.Value);
			tx.Data = ds;
			// A hash set beforehand shows that ComputeHash does not cover the Hash field and that
			// Load keeps it as written.
			tx.Hash = "prior-hash";
			doc.Body.DocTypeNode = new Big2Simple(doc) { Tx = tx };
			return doc;
		}

		private static Big2Document SaveAndLoad(Big2Document doc)
		{
			MemoryStream ms = new MemoryStream();
			doc.Save(ms);
			Big2Document loaded = new Big2Document();
			// Reads from a new stream over the saved bytes, so loading starts at position 0
			// wherever Save left ms.
			loaded.Load(new MemoryStream(ms.ToArray()));
			return loaded;
		}

		[Fact]
		public void SavedAndLoaded_KeepsHeaderTxDataRowStatesAndHash_AndTheChannelHash()
		{
			Big2Document doc = MakeDocument();
			// Taken before saving, so an equal hash after loading shows the loaded Tx matches
			// wherever the hash looks.
			string hashBefore = Big2Channel.ComputeHash(doc.Body.Simple.Tx, "weight");

			Big2Document loaded = SaveAndLoad(doc);

			Assert.Equal(new object[] { "CO", "Admin", EnumBig2DocType.Simple, EnumBig2ProcType.PreExec, EnumBig2ReqType.Request, "Channel", 7 },
				new object[] { loaded.Header.CoId, loaded.Header.UserId, loaded.Header.DocType, loaded.Header.ProcType, loaded.Header.ReqType, loaded.Header.MediaType, loaded.Header.Seqno });
			Big2Tx tx = loaded.Body.Simple.Tx;
			Assert.Equal(new[] { "Demo", "Grp.Add", "추가", "prior-hash" }, new[] { tx.Control.JobId, tx.Control.TxId, tx.Control.TxName, tx.Hash });
			DataTable dt = tx.Data.Tables["Default"];
			Assert.Equal(typeof(decimal), dt.Columns["AMT"].DataType);
			Assert.Equal(DataRowState.Modified, dt.Rows[0].RowState);
			Assert.Equal(10.5m, dt.Rows[0]["AMT", DataRowVersion.Original]);
			Assert.Equal(DataRowState.Added, dt.Rows[1].RowState);
			Assert.Equal(DBNull.Value, dt.Rows[1]["AMT"]);
			Assert.Equal(hashBefore, Big2Channel.ComputeHash(tx, "weight"));
			// Comparing the whole XML also covers any field the asserts above do not name.
			Assert.Equal(doc.ToXmlString(), loaded.ToXmlString());
		}

		[Fact]
		public void ChannelHash_ChangesWithDataOrWeight_ButNotWithTheHashItself()
		{
			Big2Tx tx = MakeDocument().Body.Simple.Tx;
			string hash = Big2Channel.ComputeHash(tx, "weight");
			tx.Hash = "other";
			Assert.Equal(hash, Big2Channel.ComputeHash(tx, "weight"));
			Assert.NotEqual(hash, Big2Channel.ComputeHash(tx, "other-weight"));
			tx.Data.Tables[0].Rows[0]["AMT"] = 13m;
			Assert.NotEqual(hash, Big2Channel.ComputeHash(tx, "weight"));
		}

		[Fact]
		public void SetError_KeepsBig2ExceptionCode_AndOtherExceptionsAreServiceError()
		{
			Big2Document doc = MakeDocument();
			Big2Utility.SetError(doc, new Big2Exception("Sys-Test", "a", "b"));
			Assert.False(Big2Utility.IsOK(doc));
			Assert.Equal(new[] { "Sys-Test", "a" }, new[] { doc.Header.Result.Code, doc.Header.Result.Arguments });
			doc.SetError(new InvalidOperationException("boom"));
			Assert.Equal(new[] { "Service-Error", "boom" }, new[] { doc.Header.Result.Code, doc.Header.Result.Message });
			doc.SetOK();
			// The OK result set by SetOK survives Save and Load.
			Assert.True(Big2Utility.IsOK(SaveAndLoad(doc)));
		}

		[Fact]
		public void ParseTryTxId_ReadsOwnAndOtherJobTx_AndRefusesMalformed()
		{
			string grp, sub, callSub, callJob;
			Assert.True(Big2Utility.ParseTryTxId("Grp.Add", out grp, out sub, out callSub, out callJob));
			Assert.Equal(new[] { "Grp", "Add", null, null }, new[] { grp, sub, callSub, callJob });
			Assert.True(Big2Utility.ParseTryTxId("Other.Grp.Add", out grp, out sub, out callSub, out callJob));
			// With a job in front the parts shift: "Other.Grp.Add" gives sub "Grp", callSub "Add"
			// and callJob "Other".
			Assert.Equal(new[] { "Grp", "Add", "Other" }, new[] { sub, callSub, callJob });
			Assert.False(Big2Utility.ParseTryTxId("Grp", out grp, out sub, out callSub, out callJob));
			// One part, or an empty part between dots, is refused.
			Assert.False(Big2Utility.ParseTryTxId("Grp..Add", out grp, out sub, out callSub, out callJob));
		}

		[Fact]
		public void JobFormat_MakesDataSetWithRelation_AndFormatCheckNamesTableAndColumn()
		{
			// NO is required and at most 3 long; D hangs off H through NO.
			string xml = "<JobFormat><Tx Id=\"Grp.Add\" DefTableId=\"H\">" +
				"<Table Id=\"H\"><Column Id=\"NO\" Required=\"true\" Length=\"3\"/><Column Id=\"AMT\" Type=\"System.Decimal\"/></Table>" +
				"<Table Id=\"D\" ParentTableId=\"H\" RelationColumns=\"NO\"><Column Id=\"NO\"/><Column Id=\"ITEM\"/></Table></Tx></JobFormat>";
			Big2JobFormat format = new Big2JobFormat();
			format.Load(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
			Big2JobFormatTx formatTx = format.GetJobFormatTx("Grp.Add");
			// An unknown Tx id gives null, not an exception.
			Assert.Null(format.GetJobFormatTx("Grp.Del"));

			DataSet ds = formatTx.MakeDataSet();
			Assert.Equal(typeof(decimal), ds.Tables["H"].Columns["AMT"].DataType);
			// The relation comes from ParentTableId and RelationColumns.
			Assert.Equal(ds.Tables["H"], ds.Relations[0].ParentTable);

			ds.Tables["H"].Rows.Add("001", 1m);
			formatTx.FormatCheck(ds);
			ds.Tables["H"].Rows.Add(DBNull.Value, 2m);
			Big2Exception required = Assert.Throws<Big2Exception>(() => formatTx.FormatCheck(ds));
			Assert.Equal(new[] { "Sys-FormatRequired", "H", "NO" }, new[] { required.Code, required.TableId, required.ColId });
			// Filling NO clears the required error; "0002" has 4 characters against a Length of 3,
			// so the length check fails next.
			ds.Tables["H"].Rows[1]["NO"] = "0002";
			Assert.Equal("Sys-FormatLength", Assert.Throws<Big2Exception>(() => formatTx.FormatCheck(ds)).Code);
		}
	}
}
