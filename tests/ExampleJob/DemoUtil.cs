using FenlaVan.Common;

namespace FenlaVan.Job.Demo.Module.Util
{
	// Example job module "Util" (SYSJOBFILE MOD Util): called from a Tx with Call("Util", method, args)
	public class DemoUtil : Big2JobModuleObject
	{
		public string Describe(string itemId)
		{
			return DBIO.JobId + ":" + Tx.Control.TxId + ":" + itemId;
		}

		public string Version()
		{
			return "1.0";
		}
	}
}
