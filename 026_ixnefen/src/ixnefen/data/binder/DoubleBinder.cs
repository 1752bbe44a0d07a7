/*
 * Writes a double parameter as a length byte followed by the bytes the connection's type converter
 * produces through fromDouble. The value comes from a double array at rowIndex when NetType says
 * so, otherwise from the scalar Value. Decimal-typed parameters may first be rounded through
 * decimal to the internal precision and scale.
 */
using System;
using ixnefen.comm;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  public class DoubleBinder : Binder
  {
    public DoubleBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      DataTypeConverter tc;
      BrisaniaParameter parameter;
      double d;
      sbyte[] buffer;
      int prev = writer.BufferedDataSize;
      int dataLength = 0;

      tc = conn.TypeConverter;
      parameter = pstmt.Parameters[paramIndex];
      if (parameter.NetType == typeof(System.Double[]))
      {
        d = ((double[])parameter.Value)[rowIndex];
      }
      else
      {
        d = (double)parameter.Value;
      }
      if (parameter.BrisaniaDbType == BrisaniaDbType.Decimal)
      {
        // The double makes a round trip through decimal only when precision or scale differs from
        // 250. Convert.ToDecimal throws OverflowException for NaN, infinities or magnitudes beyond
        // decimal's range.
        if (!parameter.InternalPrecision.Equals((byte)250) || !parameter.InternalScale.Equals((byte)250))
        {
          d = Convert.ToDouble(BrisaniaDecimal.ConvertToPrecScaleInternal(Convert.ToDecimal(d), parameter.InternalPrecision, parameter.InternalScale));
        }
      }
      
      double doubVal = d;

      writer.makeBufferAvailable(1 + 22);
      buffer = writer.StreamBuf.RawBytes;
      dataLength = tc.fromDouble(buffer, prev + 1, doubVal);

      // The length byte goes into the slot at prev after fromDouble has written from prev + 1.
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
