// A stand-in for the Brisania database server (not the product): converts between the
// driver's value encodings (NUMBER, DATE, TIMESTAMP, strings, raw) and MariaDB's values.
using System;
using System.Globalization;
using System.Text;
using ixnefen.data;

namespace BrisaniaServerStandIn
{
    internal static class Values
    {
        /// <summary>The value of a bound parameter of the driver's data type; DBNull for NULL (no data).</summary>
        public static object Decode(int dataType, byte[] data)
        {
            if (data == null)
                return DBNull.Value;

            switch (dataType)
            {
                case DataType.NUMBER:
                    sbyte[] number = new sbyte[data.Length + 1];
                    number[0] = (sbyte)data.Length;
                    Buffer.BlockCopy(data, 0, number, 1, data.Length);
                    return decimal.Parse(TbNumber.toString(number, 0, number.Length), NumberStyles.Float, CultureInfo.InvariantCulture);
                case DataType.DATE:
                    return DecodeDate(data);
                case DataType.TIMESTAMP:
                    int nanos = (data[8] << 24) | (data[9] << 16) | (data[10] << 8) | data[11];
                    return DecodeDate(data).AddTicks(nanos / 100);
                case DataType.RAW:
                case DataType.LONGRAW:
                case DataType.BLOB:
                    return data;
                default:
                    return Encoding.UTF8.GetString(data);
            }
        }

        /// <summary>The driver's data type, precision and scale for a column of this .NET type.</summary>
        public static int TypeOf(Type t, ref int precision, ref int scale)
        {
            if (t == typeof(decimal))
                return DataType.NUMBER;
            if (t == typeof(double) || t == typeof(float))
            {
                precision = 0;
                scale = -127;
                return DataType.NUMBER;
            }
            if (t == typeof(bool) || t == typeof(sbyte) || t == typeof(byte) || t == typeof(short) || t == typeof(ushort)
                || t == typeof(int) || t == typeof(uint) || t == typeof(long) || t == typeof(ulong))
            {
                if (precision <= 0)
                    precision = t == typeof(bool) ? 1 : 19;
                scale = 0;
                return DataType.NUMBER;
            }
            if (t == typeof(DateTime))
                return DataType.DATE;
            if (t == typeof(byte[]))
                return DataType.RAW;
            return DataType.VARCHAR;
        }

        /// <summary>The bytes of a column value in the driver's encoding of its data type.</summary>
        public static byte[] Encode(int dataType, object value)
        {
            switch (dataType)
            {
                case DataType.NUMBER:
                    string s = value is bool ? ((bool)value ? "1" : "0")
                        : value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
                        : value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture)
                        : Convert.ToString(value, CultureInfo.InvariantCulture);
                    return (byte[])(Array)TbNumber.fromString(s);
                case DataType.DATE:
                    return EncodeDate((DateTime)value);
                case DataType.RAW:
                    return (byte[])value;
                default:
                    return Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        private static DateTime DecodeDate(byte[] d)
        {
            return new DateTime((d[0] - 100) * 100 + (d[1] - 100), d[2], d[3], d[4], d[5], d[6]);
        }

        private static byte[] EncodeDate(DateTime x)
        {
            return new byte[] { (byte)(x.Year / 100 + 100), (byte)(x.Year % 100 + 100), (byte)x.Month, (byte)x.Day,
                (byte)x.Hour, (byte)x.Minute, (byte)x.Second, 0 };
        }
    }
}
