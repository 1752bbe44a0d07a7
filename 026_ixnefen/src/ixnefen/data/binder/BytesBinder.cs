/*
 * Turns a binary-like parameter value into a signed byte array and writes it into the stream with
 * a length prefix. Byte, byte array, BrisaniaBinary, CLOB, BLOB and ref cursor values each get
 * their own conversion, and LOBs contribute their locator bytes rather than their content. A null
 * result writes a null column and returns -1, which makes both bind overloads skip padding.
 * Otherwise innerBind returns the header plus data length, and that count is passed on for
 * padding.
 */
using System;
using ixnefen.comm;
using ixnefen.data.lob;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder
{
  public class BytesBinder : Binder
  {
    public BytesBinder() {}

    private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      sbyte[] arr = null;
      BrisaniaParameter param;

      param = pstmt.Parameters[paramIndex];

      if (param.NetType == typeof(System.Byte))
      {
        if (param.Value is object[])
        {
          // Every element of the object array is cast to byte, and the whole array becomes one
          // value.
          arr = SupportClass.ToSByteArray(Array.ConvertAll((object[])param.Value, s => (byte)s));
        }
        else
        {
          // A single byte becomes a one-byte array.
          arr = SupportClass.ToSByteArray(((BrisaniaBinary)new byte[] { (byte)param.Value }).Value);
        }
      }
      else if (param.NetType == typeof(byte[]))
      {
        arr = SupportClass.ToSByteArray((byte[])param.Value);
      }
      else if (param.NetType == typeof(Brisania.DataAccess.Types.BrisaniaBinary))
      {
        if (param.Value is object[])
        {
          arr = SupportClass.ToSByteArray(((BrisaniaBinary)((object[])param.Value)[rowIndex]).Value);
        }
        else
        {
          arr = SupportClass.ToSByteArray(((BrisaniaBinary)param.Value).Value);
        }
      }
      else if (param.NetType == typeof(Brisania.DataAccess.Types.BrisaniaClob) || param.NetType == typeof(Brisania.DataAccess.Types.BrisaniaClob[]))
      {
        BrisaniaClob clob;
        if (param.Value is object[])
        {
          clob = (BrisaniaClob)((object[])param.Value)[rowIndex];
        }
        else
        {
          clob = (BrisaniaClob)param.Value;
        }

        if ((object)clob == null || clob.IsNull)
        {
          arr = null;
        }
        else if (clob.IsNClob)
        {
          // A non-null NCLOB or CLOB with no inner object still binds, using the locator of a
          // newly created empty clob; the BLOB branch below does the same with an empty blob.
          arr = clob.TbNClob == null ? TbClob.createEmptyClob().Locator : clob.TbNClob.Locator;
        }
        else
        {
          arr = clob.TbClob == null ? TbClob.createEmptyClob().Locator : clob.TbClob.Locator;
        }
      }
      else if (param.NetType == typeof(Brisania.DataAccess.Types.BrisaniaBlob) || param.NetType == typeof(Brisania.DataAccess.Types.BrisaniaBlob[]))
      {
        BrisaniaBlob blob;
        if (param.Value is object[])
        {
          blob = (BrisaniaBlob)((object[])param.Value)[rowIndex];
        }
        else
        {
          blob = (BrisaniaBlob)param.Value;
        }

        if ((object)blob == null || blob.IsNull)
        {
          arr = null;
        }
        else if (blob.TbBlob == null)
        {
          arr = TbBlob.createEmptyBlob().Locator;
        }
        else
        {
          arr = blob.TbBlob.Locator;
        }
      }
      else if (param.BrisaniaDbType == BrisaniaDbType.RefCursor)
      {
        arr = ((BrisaniaRefCursor)param.Value).RefCsrId;
      }
      else
      {
        // Any other parameter must already hold an sbyte array, and other types throw
        // InvalidCastException here.
        arr = (sbyte[])param.Value;
      }

      int dataLength = (arr != null) ? arr.Length : 0;
      int prev = writer.BufferedDataSize;

      // write
      if (arr == null)
      {
        // Null data is written through writeRpcolData, and -1 tells the callers that no padding is
        // due.
        writer.writeRpcolData((sbyte[])null, 0);
        return -1;
      }
      else
      {
        // Room is requested for the longest header, three bytes, whether or not the short form is
        // used.
        writer.makeBufferAvailable(dataLength + 3);
        sbyte[] buffer = writer.StreamBuf.RawBytes;

        int lenlen;
        // Lengths up to 250 fit in one header byte. Longer ones use marker byte 254 and a two-byte
        // big-endian length: 300 bytes gives 254, 0x01, 0x2C, then the data, and 303 is returned.
        if (dataLength <= 250)
        {
          buffer[prev] = (sbyte)dataLength;
          Array.Copy(arr, 0, buffer, prev + 1, dataLength);
          lenlen = 1;
        }
        else
        {
          buffer[prev] = (sbyte)SupportClass.Identity(254L);
          buffer[prev + 1] = (sbyte)((dataLength >> 8) & 0xff);
          buffer[prev + 2] = (sbyte)((dataLength) & 0xff);
          Array.Copy(arr, 0, buffer, prev + 3, dataLength);
          lenlen = 3;
        }

        writer.moveOffset(dataLength + lenlen);
        return (dataLength + lenlen);
      }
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
