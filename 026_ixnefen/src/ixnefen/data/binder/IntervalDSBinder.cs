/*
 * Writes a day-to-second interval parameter as a length byte followed by the bytes the
 * connection's type converter produces through fromIntervalDts. TimeSpan values, scalar or in an
 * array indexed by rowIndex, are wrapped in BrisaniaIntervalDS, while BrisaniaIntervalDS values
 * are used as they are. A null interval writes a null column and returns -1, so the bind overloads
 * skip padding.
 */
using System;
using ixnefen.comm;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  internal class IntervalDSBinder : Binder
  {
    public IntervalDSBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      DataTypeConverter tc;
      BrisaniaIntervalDS ids;
      BrisaniaParameter parameter;

      tc = conn.TypeConverter;
      parameter = pstmt.Parameters[paramIndex];

      if (parameter.Value is TimeSpan)
      {
        ids = new BrisaniaIntervalDS((TimeSpan)parameter.Value);
      }
      else if (parameter.Value is TimeSpan[])
      {
        ids = new BrisaniaIntervalDS(((TimeSpan[])parameter.Value)[rowIndex]);
      }
      else if (parameter.Value is BrisaniaIntervalDS[])
      {
        ids = ((BrisaniaIntervalDS[])parameter.Value)[rowIndex];
      }
      else
      {
        // Anything not matched above is cast to BrisaniaIntervalDS, so other types throw
        // InvalidCastException.
        ids = (BrisaniaIntervalDS)parameter.Value;
      }

      if (ids.IsNull)
      {
        writer.writeRpcolData((sbyte[])null, 0);
        return -1;
      }

      // Room is requested for a length byte plus twelve data bytes. The length byte at prev is
      // filled in after the converter reports how many bytes it wrote.
      writer.makeBufferAvailable(1 + 12);
      sbyte[] buf = writer.StreamBuf.RawBytes;
      int prev = writer.BufferedDataSize;
      int dataLength = tc.fromIntervalDts(buf, prev + 1, ids);

      buf[prev] = (sbyte)dataLength;
      writer.moveOffset(dataLength + 1);
      return (dataLength + 1);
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
