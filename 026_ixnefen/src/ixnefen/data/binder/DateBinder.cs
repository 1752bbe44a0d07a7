/*
 * Writes a date parameter as a length byte followed by the bytes the connection's type converter
 * produces from a DateTime through fromDate. The value may be a DateTime, a BrisaniaDate, or an
 * array of either indexed by rowIndex. Both bind overloads then may append padding after the
 * returned byte count.
 */
using System;
using ixnefen.comm;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  public class DateBinder : Binder
  {
    public DateBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      DataTypeConverter tc;
      DateTime d;
      sbyte[] buffer;
      int prev = writer.BufferedDataSize;
      int dataLength = 0;

      tc = conn.TypeConverter;

      // Scalar forms are checked first and ignore rowIndex. Anything not matched is treated as a
      // BrisaniaDate array, so any other type throws InvalidCastException.
      if (pstmt.Parameters[paramIndex].Value is DateTime)
      {
        d = (DateTime)pstmt.Parameters[paramIndex].Value;
      }
      else if (pstmt.Parameters[paramIndex].Value is BrisaniaDate)
      {
        d = ((BrisaniaDate)pstmt.Parameters[paramIndex].Value).Value;
      }
      else if (pstmt.Parameters[paramIndex].Value is DateTime[])
      {
        d = ((DateTime[])pstmt.Parameters[paramIndex].Value)[rowIndex];
      }
      else
      {
        BrisaniaDate objVal = (((BrisaniaDate[])pstmt.Parameters[paramIndex].Value)[rowIndex]);
        d = objVal.Value;
      }

      writer.makeBufferAvailable(1 + 8);
      buffer = writer.StreamBuf.RawBytes;
      // Encoding starts at prev + 1 so the slot at prev can take the length byte once fromDate
      // reports it.
      dataLength = tc.fromDate(buffer, prev + 1, d);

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
