/*
 * Wraps an XML input source together with a reader object and an id string, and turns other source
 * kinds into an XmlSourceSupport. The constructors take the id from the source's Uri. Setting Id
 * later builds a source from that id only when none is held. FromGenericSource returns null for
 * other source kinds or an empty generic source.
 */
using System;

public class SaxSourceSupport : BasicSourceSupport
{
	private string id;
	private XmlSourceSupport source;
	/// <summary>
	/// The source reader. </summary>
	private XmlSAXDocumentManager reader;

	public virtual string Id
	{
		get
		{
			return id;
		}
		set
		{
			this.id = value;
			// An existing source is kept, so it can point somewhere other than the new id.
			if (source == null)
			{
				this.source = new XmlSourceSupport(id);
			}
		}
	}

	public virtual XmlSourceSupport Source
	{
		get
		{
			return source;
		}
		set
		{
			this.source = value;
		}
	}

	public virtual XmlSAXDocumentManager Reader
	{
		get
		{
			return reader;
		}
		set
		{
			this.reader = value;
		}
	}

	/// <summary>
	/// Constructs a SAXSource with a specific SAX2 XMLReader and InputSource
	/// 
	/// </summary>
	public SaxSourceSupport(XmlSAXDocumentManager Reader, XmlSourceSupport Source)
	{
		// A null Uri gives an empty id, and a null Source throws here.
		this.id = Source.Uri != null ? Source.Uri : "";
		this.source = Source;
		this.reader = Reader;
	}

	/// <summary>
	/// Constructs a SAXSource with a default SAX2 XMLReader.
	/// 
	/// </summary>
	public SaxSourceSupport(XmlSourceSupport Source)
	{
		this.id = Source.Uri != null ? Source.Uri : "";
		this.source = Source;
		this.reader = new XmlSAXDocumentManager();
	}

	/// <summary>
	/// Zero-argument default constructor.
	/// 
	/// </summary>
	public SaxSourceSupport()
	{
		this.id = "";
		this.source = null;
		this.reader = null;
	}

	public static XmlSourceSupport FromGenericSource(BasicSourceSupport Source)
	{
		XmlSourceSupport xmlSaxSource = null;

		if (Source is GenericSourceSupport)
		{
			GenericSourceSupport tempGenSource;
			tempGenSource = (GenericSourceSupport)Source;
			// Order is path, then reader, then stream: a source with both a path and a stream is
			// built from the path, and an empty path falls through to the reader.
			if (!string.IsNullOrEmpty(tempGenSource.Path))
			{
				xmlSaxSource = new XmlSourceSupport(tempGenSource.Path);
			}
			else if (tempGenSource.Reader != null)
			{
				xmlSaxSource = new XmlSourceSupport(tempGenSource.Reader);
			}
			else if (tempGenSource.Stream != null)
			{
				xmlSaxSource = new XmlSourceSupport(tempGenSource.Stream);
			}
		}
		else if (Source is SaxSourceSupport)
		{
			xmlSaxSource = ((SaxSourceSupport)Source).Source;
		}

		return xmlSaxSource;
	}
}
