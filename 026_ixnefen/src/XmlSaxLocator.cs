/// <summary>
/// Contract reporting a position: column, line, public and system identifiers.
/// </summary>
public interface XmlSaxLocator {
    int getColumnNumber();
    int getLineNumber();
    string getPublicId();
    string getSystemId();
}
