/*
 * Writes an integer parameter as a length byte followed by the bytes the connection's type
 * converter produces through fromInt. Int16, Int32 and bool values, whether scalar or in arrays
 * indexed by rowIndex, are widened to int, with bool becoming 1 for true and 0 for false. Other
 * values are unboxed from an object array or from the scalar. For Decimal-typed parameters the int
 * may first be adjusted to the internal precision and scale.
 */
using System;
using ixnefen.comm;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  public class IntBinder : Binder
  {
    public IntBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      DataTypeConverter tc;
      BrisaniaParameter parameter;
      int i = 0;
      sbyte[] buffer;

      tc = conn.TypeConverter;
      parameter = pstmt.Parameters[paramIndex];

      // Branches are chosen by NetType, and each unboxing needs the exact boxed type, so an Int32
      // value with NetType Int16 throws InvalidCastException.
      if (parameter.NetType == typeof(System.Int16))
      {
        i = (Int16)parameter.Value;
      }
      else if (parameter.NetType == typeof(System.Int16[]))
      {
        i = ((Int16[])parameter.Value)[rowIndex];
      }
      else if (parameter.NetType == typeof(System.Int32))
      {
        i = (Int32)parameter.Value;
      }
      else if (parameter.NetType == typeof(System.Int32[]))
      {
        i = ((Int32[])parameter.Value)[rowIndex];
      }
      else if (parameter.NetType == typeof(bool))
      {
        i = Convert.ToInt16((bool)parameter.Value);
      }
      else if (parameter.NetType == typeof(bool[]))
      {
        i = Convert.ToInt16(((bool[])parameter.Value)[rowIndex]);
      }
      else if (parameter.Value is object[])
      {
        i = (int)(((object[])parameter.Value)[rowIndex]);
      }
      else
      {
        i = (int)parameter.Value;
      }

      if (parameter.BrisaniaDbType == BrisaniaDbType.Decimal)
      {
        // This runs only when precision or scale differs from 250. A fractional result is rounded
        // by Convert.ToInt32 to the nearest integer with ties to even, so 2.5 becomes 2 and 3.5
        // becomes 4.
        if (!parameter.InternalPrecision.Equals((byte)250) || !parameter.InternalScale.Equals((byte)250))
        {
          i = Convert.ToInt32(BrisaniaDecimal.ConvertToPrecScaleInternal(Convert.ToDecimal(i), parameter.InternalPrecision, parameter.InternalScale));
        }
      }
      
      int intVal = i;
      int prev = writer.BufferedDataSize;
      int dataLength = 0;

      writer.makeBufferAvailable(1 + 22);
      buffer = writer.StreamBuf.RawBytes;
      dataLength = tc.fromInt(buffer, prev + 1, intVal);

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
