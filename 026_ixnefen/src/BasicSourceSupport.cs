/*
 * Declares a contract requiring a readable and writable string Id.
 */
using System;
using System.Xml.Xsl;

public interface BasicSourceSupport {
    String Id { get; set; }
}
