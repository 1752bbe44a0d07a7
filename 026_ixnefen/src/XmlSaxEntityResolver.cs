/// <summary>
/// Contract resolving public and system identifiers to an XmlSourceSupport.
/// </summary>
public interface XmlSaxEntityResolver {
    XmlSourceSupport resolveEntity(string publicId, string systemId);
}
