/*
 * Encodes one float parameter value for a row into the writer's stream buffer as a one-byte length
 * followed by the converter's encoding; both bind overloads share innerBind and differ only in
 * whether padding follows.
 */
using ixnefen.comm;
using Brisania.DataAccess.Client;

namespace ixnefen.data.binder
{
  public class BinaryFloatBinder : Binder
  {
    public BinaryFloatBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      DataTypeConverter tc;
      BrisaniaParameter parameter;
      float d;
      sbyte[] buffer;
      // prev is the offset where the length byte goes; the encoded value starts one byte after it.
      int prev = writer.BufferedDataSize;
      int dataLength = 0;

      tc = conn.TypeConverter;
      parameter = pstmt.Parameters[paramIndex];

      // An array value supplies one element per row, picked by rowIndex; any other value is
      // unboxed as float, so a boxed double or a null here makes the cast throw.
      d = parameter.Value is float[] ? ((float[])parameter.Value)[rowIndex] : (float)parameter.Value;

      writer.makeBufferAvailable(1 + 22);
      buffer = writer.StreamBuf.RawBytes;
      dataLength = tc.fromBinaryFloat(buffer, prev + 1, d);

      // For example, if the converter writes 4 bytes, buffer[prev] becomes 4, the offset advances
      // by 5 and 5 is returned.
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
