/*
 * Turns a relative URI into an absolute Uri. When a TransformerResolver is set it does the lookup;
 * otherwise a standard XmlUrlResolver resolves the URI.
 */
using System;
using System.Xml;

public class DefaultTransformerResolver : XmlUrlResolver
{
	private TransformerResolver uriResolver;
	private BasicSourceSupport style;

	public TransformerResolver UriResolver
	{
		set
		{
			this.uriResolver = value;
		}
		get
		{
			return uriResolver;
		}
	}
	public BasicSourceSupport Style
	{
		set
		{
			this.style = value;
		}
		get
		{
			return style;
		}
	}
	public override Uri ResolveUri(Uri BaseUri, string relativeUri)
	{
		String baseURI = null;
		if (BaseUri != null)
		{
			// Only the path part of the base goes to uriResolver. When there is no base, Style
			// must be set to supply one.
			baseURI = BaseUri.AbsolutePath;
		}
		else
		{
			baseURI = style.Id;
		}

		if (uriResolver != null)
		{
			// The returned source's Id is then resolved into a Uri, against BaseUri when there is
			// one.
			BasicSourceSupport xmlSrc = uriResolver.ResolveURI(relativeUri, baseURI);
			Uri resultUrl = null;
			if (BaseUri != null)
			{
				resultUrl = new Uri(BaseUri, xmlSrc.Id);
			}
			else
			{
				resultUrl = new XmlUrlResolver().ResolveUri(null, xmlSrc.Id);
			}
			return resultUrl;
		}
		return new XmlUrlResolver().ResolveUri(BaseUri, relativeUri);
	}
}
