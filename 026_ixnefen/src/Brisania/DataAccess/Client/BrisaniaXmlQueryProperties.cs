namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// How the rows of a query are turned into XML (BrisaniaCommand.XmlQueryProperties holds it).
	/// </summary>
	public sealed class BrisaniaXmlQueryProperties
	{
	}
}
