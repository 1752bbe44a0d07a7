/*
 * Encodes one float parameter value for a row in the same length-prefixed layout as the binary
 * float binder. It first resolves the value from the parameter's declared .NET type and treats
 * null and DBNull as 0. For Decimal parameters it rounds the value through BrisaniaDecimal before
 * encoding it with fromFloat.
 */
using System;
using ixnefen.comm;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  public class FloatBinder : Binder
  {
    public FloatBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      DataTypeConverter tc;
      BrisaniaParameter parameter;
      float d = 0;
      sbyte[] buffer;

      tc = conn.TypeConverter;
      parameter = pstmt.Parameters[paramIndex];

      // Null and DBNull bind as 0 rather than throwing; a NetType other than Single or Single[]
      // also leaves d at 0.
      if (parameter.Value == null || parameter.Value == System.DBNull.Value)
      {
        d = 0;
      }
      else if (parameter.NetType == typeof(System.Single))
      {
        // A Single-typed parameter may still hold an object[] of per-row values, and each element
        // must be a boxed float for the cast to succeed.
        if (parameter.Value is object[])
        {
          d = (float)(((object[])parameter.Value)[rowIndex]);
        }
        else
        {
          d = (float)parameter.Value;
        }
      }
      else if (parameter.NetType == typeof(System.Single[]))
      {
        d = ((float[])parameter.Value)[rowIndex];
      }

      if (parameter.BrisaniaDbType == BrisaniaDbType.Decimal)
      {
        // Rounding is skipped only when precision and scale both equal 250; the value goes from
        // float to decimal and back to float, so the result keeps only float precision.
        if (!parameter.InternalPrecision.Equals((byte)250) || !parameter.InternalScale.Equals((byte)250))
        {
          d = Convert.ToSingle(BrisaniaDecimal.ConvertToPrecScaleInternal(Convert.ToDecimal(d), parameter.InternalPrecision, parameter.InternalScale));
        }
      }
      
      float floatVal = d;
      int prev = writer.BufferedDataSize;
      int dataLength = 0;

      writer.makeBufferAvailable(1 + 22);
      buffer = writer.StreamBuf.RawBytes;
      dataLength = tc.fromFloat(buffer, prev + 1, floatVal);

      // The length byte sits before the encoded bytes, and the returned count includes it.
      buffer[prev] = (sbyte)dataLength;
      writer.moveOffset(dataLength + 1);
      return dataLength + 1;
    }

    // override
    public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      int dataLength = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

      if (dataLength != -1)
      {
        writer.writePadding(dataLength);
      }
    }

    public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
    {
      int dataLength = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

      // The pad flag lets a caller skip the padding that the five-argument overload requests.
      if (pad && dataLength != -1)
      {
        writer.writePadding(dataLength);
      }
    }

    public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
    }
  }
}
