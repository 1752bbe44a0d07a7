using System.Xml;

public class DomResultSupport : BasicResultSupport
{
	private string id;
	private XmlNode node;

	public virtual string Id
	{
		get
		{
			return id;
		}
		set
		{
			this.id = value;
		}
	}

	public virtual XmlNode Node
	{
		get
		{
			return node;
		}
		set
		{
			this.node = value;
		}
	}

	/// <summary>
	/// Constructs a result from a DOM node.
	/// 
	/// </summary>
	/// <param name="Node"> Takes an XmlNode that will be
	/// used as the output tree for the result tree. </param>
	public DomResultSupport(XmlNode Node, string Id)
	{
		id = Id;
		this.node = Node;
	}

	/// <summary>
	/// Constructs a DomResult from a DOM node.
	/// 
	/// </summary>
	/// <param name="Node"> Takes an XmlNode that will be
	/// used as the output tree for the result tree. </param>
	public DomResultSupport(XmlNode Node)
	{
		id = "";
		this.node = Node;
	}
}
