/*
 * Holds an XML value as a string together with the connection it came from, plus a shared Null
 * instance for the database null state. The public constructors copy the text and connection from
 * a CLOB or from the caller. The properties then hand those fields back. Every member first checks
 * Debug.TRACE and, when it is set, logs its type name, member name and arguments through
 * Debug.logMethod before returning. The instance state is fixed once construction ends, because no
 * member after the constructors assigns a field.
 */
using System;
using System.Data.Common;
using System.Reflection;
using ixnefen;
using Brisania.DataAccess.Client;
using System.Xml;

namespace Brisania.DataAccess.Types
{
	/// <summary>
	/// Implementing INullable lets callers test IsNull on an instance instead of comparing the
	/// reference with null.
	/// </summary>
	public sealed class BrisaniaXmlType : System.IDisposable, INullable
	{
		/// <summary>
		/// Built by the private constructor, which is the only code that sets isNull. So this
		/// shared instance is the one object whose IsNull returns true, and its Value and
		/// Connection are null.
		/// </summary>
		public static readonly BrisaniaXmlType Null = new BrisaniaXmlType();

		/// <summary>
		/// Taken from the CLOB or passed in by the caller. It stays null for Null and for the
		/// XmlDocument and XmlReader constructors.
		/// </summary>
		BrisaniaConnection conn;
		bool isEmpty;
		bool isFragment;
		bool isNull;
		bool isSchemaBased;
		string rootElement;
		BrisaniaXmlType schema;
		string schemaUrl;
		/// <summary>
		/// Kept exactly as received. Nothing here parses or checks it, so malformed XML is stored
		/// without error.
		/// </summary>
		string value;

		/// <summary>
		/// Private so that outside code cannot create a second null instance; callers use Null
		/// instead.
		/// </summary>
		private BrisaniaXmlType()
		{
			isNull = true;
		}

		public BrisaniaXmlType(BrisaniaClob clob)
		{
			// The flag is tested first so that the reflection call MethodBase.GetCurrentMethod and
			// the argument array are only built when tracing is on.
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, clob);
			}

			// Reads Value and Connection from the CLOB once, at construction. A null clob throws
			// NullReferenceException here, after any trace call has already logged it.
			value = clob.Value;
			conn = clob.Connection;
		}

		public BrisaniaXmlType(BrisaniaConnection con, string xmlData)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, con, xmlData);
			}

			// The text is stored as given, including null. With a null string, IsNull still
			// returns false while Value returns null.
			value = xmlData;
			conn = con;
		}

		/// <summary>
		/// Assigns no fields, so an object built from a DOM document has a null Value and
		/// Connection and reports IsNull as false.
		/// </summary>
		public BrisaniaXmlType(BrisaniaConnection con, XmlDocument domDoc)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", con, domDoc);
			}
		}

		/// <summary>
		/// Like the DOM constructor, this reads nothing from the reader, leaving Value and
		/// Connection null.
		/// </summary>
		public BrisaniaXmlType(BrisaniaConnection con, XmlReader reader)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", con, reader);
			}
		}

		public BrisaniaConnection Connection
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, conn);
				}

				return conn;
			}
		}

		public bool IsEmpty
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", isEmpty);
				}

				return isEmpty;
			}
		}

		public bool IsFragment
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", isFragment);
				}

				return isFragment;
			}
		}

		/// <summary>
		/// Returns the flag set only by the private constructor: true for Null and false for every
		/// publicly constructed instance.
		/// </summary>
		public bool IsNull
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", isNull);
				}

				return isNull;
			}
		}

		public bool IsSchemaBased
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", isSchemaBased);
				}

				return isSchemaBased;
			}
		}

		public string RootElement
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", rootElement);
				}

				return rootElement;
			}
		}

		public BrisaniaXmlType Schema
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", schema);
				}

				return schema;
			}
		}

		public string SchemaUrl
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", schemaUrl);
				}

				return schemaUrl;
			}
		}

		/// <summary>
		/// Returns the stored string unchanged, for example the CLOB text captured at construction,
		/// or null for Null.
		/// </summary>
		public string Value
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				}

				return value;
			}
		}

		/// <summary>
		/// Returns the same reference, so the caller and the "clone" share one object.
		/// </summary>
		public object Clone()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}

			return this;
		}

		public void Dispose()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}

			return;
		}

		public BrisaniaXmlType Extract(string xpathExpr, string nsMap)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMap);
			}

			return null;
		}

		public BrisaniaXmlType Extract(string xpathExpr, XmlNamespaceManager nsMgr)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMgr);
			}

			return null;
		}

		public BrisaniaXmlStream GetStream()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}

			return null;
		}

		public XmlDocument GetXmlDocument()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}

			// A new empty XmlDocument is created on each call, so edits made to it never reach
			// Value.
			return new XmlDocument();
		}

		public XmlReader GetXmlReader()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}

			return null;
		}

		public bool IsExists(string xpathExpr, string nsMap)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMap);
			}

			return false;
		}

		public bool IsExists(string xpathExpr, XmlNamespaceManager nsMgr)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMgr);
			}

			return false;
		}

		public BrisaniaXmlType Transform(BrisaniaXmlType xsldoc, string paramMap)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xsldoc, paramMap);
			}

			return null;
		}

		public BrisaniaXmlType Transform(string xsldoc, string paramMap)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xsldoc, paramMap);
			}

			return null;
		}

		public void Update(string xpathExpr, string nsMap, BrisaniaXmlType val)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMap, val);
			}

			return;
		}

		public void Update(string xpathExpr, string nsMap, string val)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMap, val);
			}

			return;
		}

		public void Update(string xpathExpr, XmlNamespaceManager nsMgr, BrisaniaXmlType val)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMgr, val);
			}

			return;
		}

		public void Update(string xpathExpr, XmlNamespaceManager nsMgr, string val)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", xpathExpr, nsMgr, val);
			}

			return;
		}

		public bool Validate(string schemaUrl)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", schemaUrl);
			}

			return false;
		}
	}
}
