/*
 * Writes a year-to-month interval parameter as a length byte followed by the bytes the
 * connection's type converter produces through fromIntervalYtm. The value is a BrisaniaIntervalYM,
 * taken from an array at rowIndex or from the scalar Value. A null interval writes a null column
 * and returns -1, which makes both bind overloads skip padding. Otherwise the returned count
 * includes the length byte.
 */
using ixnefen.comm;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  internal class IntervalYMBinder : Binder
  {    
    public IntervalYMBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      DataTypeConverter tc;
      BrisaniaIntervalYM iym;
      BrisaniaParameter parameter;

      tc = conn.TypeConverter;
      parameter = pstmt.Parameters[paramIndex];

      if (parameter.Value is BrisaniaIntervalYM[])
      {
        iym = ((BrisaniaIntervalYM[])parameter.Value)[rowIndex];
      }
      else
      {
        iym = (BrisaniaIntervalYM)parameter.Value;
      }
      
      if (iym.IsNull)
      {
        writer.writeRpcolData((sbyte[])null, 0);
        return -1;
      }

      // Room is requested for a length byte plus five data bytes before the raw buffer is fetched,
      // so the converter can write from prev + 1.
      writer.makeBufferAvailable(1 + 5);
      sbyte[] buf = writer.StreamBuf.RawBytes;
      int prev = writer.BufferedDataSize;
      int dataLength = tc.fromIntervalYtm(buf, prev + 1, iym);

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
