/// <summary>
/// A filter type whose setParent keeps nothing and whose getParent returns null.
/// </summary>
public class XmlSaxXMLFilter : XmlSAXDocumentManager
	{
		public virtual void setParent(XmlSAXDocumentManager parent)
		{
		}
		public virtual XmlSAXDocumentManager getParent()
		{
			return null;
		}
}
