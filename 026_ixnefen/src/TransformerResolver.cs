/*
 * Contract mapping an href and a base URI to a BasicSourceSupport.
 */
using System.Xml.Xsl;

public interface TransformerResolver {

    BasicSourceSupport ResolveURI(string hrefUri, string baseUri);
}
