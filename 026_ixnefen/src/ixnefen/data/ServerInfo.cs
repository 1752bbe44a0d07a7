/*
 * Holds server properties: character and national character sets, byte order, a nanobase flag,
 * product name and version, the TB major and minor numbers, and the protocol version. Every value
 * is a plain settable property with no checks. An int field that was never set reads -1, and a
 * string field reads null.
 */
using System.Reflection;

namespace ixnefen.data
{
	public class ServerInfo
	{
		public const int LITTLE_ENDIAN = 0;
		public const int BIG_ENDIAN = 1;
		/// <summary>
		/// These start at -1 and keep that value unless a constructor or setter supplies one.
		/// </summary>
		private int protocolMajorVersion = -1, protocolMinorVersion = -1;
		public const int NANOBASE_SVR = 1;
		private int serverCharset = -1, serverNCharset = -1, serverEndian = -1;
		private int TBMajorVersion = -1, TBMinorVersion = -1, serverIsNanobase = -1;
		private string TBProductName, TBProductVersion;

		/// <summary>
		/// Sets only the charset and endian. Every other int stays -1 and both product strings stay
		/// null until they are set through the properties.
		/// </summary>
		public ServerInfo(int charset, int endian)
		{
			serverCharset = charset;
			serverEndian = endian;
		}

		public ServerInfo(int charset, int ncharset, int endian, int isNanobase, int TBMajor, int TBMinor, string productName, string productVersion, int protocolMajor, int protocolMinor)
		{
			// When tracing is on, logs the current method's name and all ten arguments before any
			// field is set.
			if(Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, new object[] { MethodBase.GetCurrentMethod().Name, charset, ncharset, endian, isNanobase, TBMajor, TBMinor, productName, productVersion, protocolMajor, protocolMinor });
			}
			serverCharset = charset;
			serverNCharset = ncharset;
			serverEndian = endian;
			serverIsNanobase = isNanobase;
			TBMajorVersion = TBMajor;
			TBMinorVersion = TBMinor;
			TBProductName = productName;
			TBProductVersion = productVersion;
			protocolMajorVersion = protocolMajor;
			protocolMinorVersion = protocolMinor;
		}

		/// <summary>
		/// Setters overwrite values without range checks, so the constructor's values can be
		/// replaced later.
		/// </summary>
		public virtual int ProtocolMajorVersion
		{
			get
			{
				return protocolMajorVersion;
			}
			set
			{
				protocolMajorVersion = value;
			}
		}


		public virtual int ProtocolMinorVersion
		{
			get
			{
				return protocolMinorVersion;
			}
			set
			{
				protocolMinorVersion = value;
			}
		}

		public virtual int ServerCharSet
		{
			get
			{
				return serverCharset;
			}
			set
			{
				serverCharset = value;
			}
		}

		public virtual int ServerEndian
		{
			get
			{
				return serverEndian;
			}
			set
			{
				serverEndian = value;
			}
		}

		public virtual int ServerIsNanobase
		{
			get
			{
				return serverIsNanobase;
			}
			set
			{
				serverIsNanobase = value;
			}
		}

		public virtual int ServerNCharSet
		{
			get
			{
				return serverNCharset;
			}
			set
			{
				serverNCharset = value;
			}
		}

		public virtual int TbMajor
		{
			get
			{
				return TBMajorVersion;
			}
			set
			{
				TBMajorVersion = value;
			}
		}

		public virtual int TbMinor
		{
			get
			{
				return TBMinorVersion;
			}
			set
			{
				TBMinorVersion = value;
			}
		}

		public virtual string TbProductName
		{
			get
			{
				return TBProductName;
			}
			set
			{
				TBProductName = value;
			}
		}

		public virtual string TbProductVersion
		{
			get
			{
				return TBProductVersion;
			}
			set
			{
				TBProductVersion = value;
			}
		}
	}
}
