using System;

namespace ixnefen
{
    public class TbTypes
    {
        //
        // Summary:
        //     Identifies the BIT database type. This type maps to System.Boolean.
        public const int BIT = -7;

        //
        // Summary:
        //     Identifies the TINYINT database type. This type maps to System.Int32.
        public const int TINYINT = -6;

        //
        // Summary:
        //     Identifies the SMALLINT database type. This type maps to System.Int32.
        public const int SMALLINT = 5;

        //
        // Summary:
        //     Identifies the INTEGER database type. This type maps to System.Int32.
        public const int INTEGER = 4;

        //
        // Summary:
        //     Identifies the BIGINT database type. This type maps to System.Int64.
        public const int BIGINT = -5;

        //
        // Summary:
        //     Identifies the FLOAT database type. This type maps to System.Double.
        public const int FLOAT = 6;

        //
        // Summary:
        //     Identifies the REAL database type. This type maps to System.Double.
        public const int REAL = 7;

        //
        // Summary:
        //     Identifies the DOUBLE database type. This type maps to System.Double.
        public const int DOUBLE = 8;

        //
        // Summary:
        //     Identifies the NUMERIC database type. This type maps to System.Decimal.
        public const int NUMERIC = 2;

        //
        // Summary:
        //     Identifies the DECIMAL database type. This type maps to System.Decimal.
        public const int DECIMAL = 3;

        //
        // Summary:
        //     Identifies the CHAR database type. This type maps to System.String.
        public const int CHAR = 1;

        //
        // Summary:
        //     Identifies the VARCHAR database type. This type maps to System.String.
        public const int VARCHAR = 12;

        //
        // Summary:
        //     Identifies the NCHAR database type. This type maps to System.String.
        public const int NCHAR = -15;

        //
        // Summary:
        //     Identifies the NVARCHAR database type. This type maps to System.String.
        public const int NVARCHAR = -9;

        //
        // Summary:
        //     Identifies the LONGVARCHAR database type. This type maps to System.String.
        public const int LONGVARCHAR = -1;

        //
        // Summary:
        //     Identifies the DATE database type. This type maps to System.DateTime.
        public const int DATE = 91;

        //
        // Summary:
        //     Identifies the TIME database type. This type maps to System.DateTime.
        public const int TIME = 92;

        //
        // Summary:
        //     Identifies the TIMESTAMP database type. This type maps to System.DateTime.
        public const int TIMESTAMP = 93;

        //
        // Summary:
        //     Identifies the BINARY database type. This type maps to System.Byte[].
        public const int BINARY = -2;

        //
        // Summary:
        //     Identifies the VARBINARY database type. This type maps to System.Byte[].
        public const int VARBINARY = -3;

        //
        // Summary:
        //     Identifies the LONGVARBINARY database type. This type maps to System.Byte[].
        public const int LONGVARBINARY = -4;

        public const int NULL = 0;

        public const int OTHER = 1111;

        public const int JAVA_OBJECT = 2000;

        public const int DISTINCT = 2001;

        public const int STRUCT = 2002;

        public const int ARRAY = 2003;

        public const int BLOB = 2004;

        public const int CLOB = 2005;

        public const int REF = 2006;

        public const int DATALINK = 70;

        public const int BOOLEAN = 16;

        public const int GEOMETRY = 26; //spatial

        public const int CURSOR = -17;

        public const int UNKNOWN = 17;

        public const int TABLE = -2003; //plsql table

        private TbTypes()
        {

        }
    }
}
