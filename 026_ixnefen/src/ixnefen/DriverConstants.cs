/*
 * Holds fixed settings shared across the driver: the default connection target, version and brand
 * strings, power-of-two size units, and row and packet sizes. Everything is static, and the
 * readonly fields are computed when the type initializes, in the order they are declared.
 */
using System;
using Brisania.DataAccess;
using ixnefen.util;

namespace ixnefen
{
	/// <summary>
	/// Summary description for DriverConstants.
	/// </summary>
	public class DriverConstants
	{
		public const string DEFAULT_SERVER = "localhost";
		public const int DEFAULT_PORT = 8629;
		public const string DEFAULT_PROTOCOL = "tcp";

		public const string DEFAULT_DRIVER = "thin";
		public const string DEFAULT_CONNECTION_CONFIG_FILENAME = "TBJDBCConnection.properties";

		/// <summary>
		/// Static initializers run in textual order, so this bundle must stay above JDBC_REVISION,
		/// which reads from it.
		/// </summary>
		private static TbResourceBundle _driverBundle = new TbResourceBundle("Brisania.DataAccess.svninfo");

		public static readonly string JDBC_MAJOR = "6";
		public static readonly string JDBC_MINOR = "0";
		public static readonly string JDBC_REVISION = _driverBundle.getRevision();
		public static readonly string JDBC_PACKAGE_NAME = "Brisania.DataAccess";
		public static readonly string JDBC_PRODUCT_NAME = "tbODP.NET";

		public static readonly string BRAND_NAME = "Brisania";
		public static readonly string BRAND_S_NAME = "brisania";
		public static readonly string COPYRIGHT = "MelraLio Corporation Copyright (c) 2008-. All rights reserved.";
		public static readonly string VENDOR_NAME = "MelraLio";

		public static readonly String JDBC_URL_BRAND_NAME = "brisania";

		public static readonly String BUILD_BRANCH = "TRUNK";
		public static readonly String BUILD_PATCHFILES = "UNKNOWN";

		/// <summary>
		/// Math.Pow returns a double that is cast to int, giving 1024, 1,048,576 and 1,073,741,824;
		/// 2^30 still fits below int.MaxValue.
		/// </summary>
		public static readonly int KILO = (int)Math.Pow(2, 10);
		public static readonly int MEGA = (int)Math.Pow(2, 20);
		public static readonly int GIGA = (int)Math.Pow(2, 30);

		public const int NODE_DEFAULT = 0;
		public const int NODE_PRIMARY = 1;
		public const int NODE_BACKUP = 2;
		
		public const int PRE_FETCH_SIZE = 64000;
		public const int FETCH_SIZE = 50;

		/// <summary>
		/// Relies on KILO being initialized above it: 32 * 1024 = 32,768.
		/// </summary>
		public static readonly int BATCH_SEND_SIZE = 32 * KILO;

		public const int DEFAULT_ROW_CHUNK_SIZE = 4096;
		public const int ROW_CHUNK_HDR_SIZE = 4;
		public const int ROW_PIECE_HDR_SIZE = 3;
		public const int TDU_SIZE = 4096;
		/// <summary>
		/// 65535 is the largest unsigned 16-bit value.
		/// </summary>
		public const int MAX_FIELD_SIZE = 65535;
		/// <summary>
		/// Also relies on KILO above it: 16 * 1024 = 16,384.
		/// </summary>
		public static readonly int MIN_DEFERRED_CHAR_CNT = KILO * 16;
		public const int MIN_DEFERRED_BYTE_SIZE = 65532;
		public const int SERVER_LITTLE_ENDIAN = 0;
		public const int SERVER_BIG_ENDIAN = 1;
	}
}
