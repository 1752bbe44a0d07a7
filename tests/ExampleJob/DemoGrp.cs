using FenlaVan.Common;
using FenlaVan.Core;

namespace FenlaVan.Job.Demo.Tx.Grp.Server
{
	// Example job Tx group "Grp": Add writes the Default rows into DEMOITEM; Fail writes them and then throws.
	public class DemoGrp : Big2JobTxObject
	{
		public override void PrepareMain()
		{
			DefTableRow["ITEMNAME"] = "Prepared " + DefTableRow["ITEMNAME"];
		}

		public override void ExecuteMain()
		{
			DBIO.UpdateTable("DEMOITEM", DefTable);
			if (Control.TxId == "Grp.Fail") throw new Big2Exception("Demo-Fail", DefTableRow["ITEMID"].ToString());
		}
	}
}
