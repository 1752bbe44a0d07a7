/*
 * Writes a decimal parameter as a length byte followed by a number encoding that
 * TbNumber.fromString builds from the decimal's string form. The value is read from an object
 * array, a decimal array, a BrisaniaDecimal or an array of them, or a plain decimal. For
 * Decimal-typed parameters it may first be adjusted to the parameter's internal precision and
 * scale.
 */
using System;
using ixnefen.comm;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  public class DecimalBinder : Binder
  {
    public DecimalBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      decimal d;
      BrisaniaParameter param = pstmt.Parameters[paramIndex];

      // The object array test comes first, so such a value is unboxed per element and never
      // reaches the other branches.
      if (param.Value is object[])
      {
        d = (decimal)((object[])param.Value)[rowIndex];
      }
      else if (param.Value is decimal[])
      {
        d = ((decimal[])param.Value)[rowIndex];
      }
      else if (param.Value is BrisaniaDecimal)
      {
        d = ((BrisaniaDecimal)param.Value).Value;
      }
      else if (param.Value is BrisaniaDecimal[])
      {
        d = ((BrisaniaDecimal[])param.Value)[rowIndex].Value;
      }
      else
      {
        d = (decimal)param.Value;
      }

      if (param.BrisaniaDbType == BrisaniaDbType.Decimal)
      {
        // The adjustment runs only when precision or scale differs from 250; with both at 250 the
        // value passes through unchanged.
        if (!param.InternalPrecision.Equals((byte)250) || !param.InternalScale.Equals((byte)250))
        {
          d = BrisaniaDecimal.ConvertToPrecScaleInternal(d, param.InternalPrecision, param.InternalScale);
        }
      }

      decimal decVal = d;
      int prev = writer.BufferedDataSize;
      int dataLength = 0;

      writer.makeBufferAvailable(1 + 22);
      sbyte[] buffer = writer.StreamBuf.RawBytes;
      dataLength = TbNumber.fromString(buffer, prev + 1, decVal.ToString());

      // The slot at prev receives the encoded length after fromString has written the digits from
      // prev + 1.
      buffer[prev] = (sbyte)dataLength;
      writer.moveOffset(dataLength + 1);
      return dataLength + 1;
    }

    //override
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
