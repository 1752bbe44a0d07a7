// A stand-in for the Brisania database server (not the product): reads and writes the
// driver's messages. A message is a 16 byte header (int32 type, int32 body length, int64,
// all big endian) and its body; strings are int32 length + bytes + 1..4 bytes of padding.
using System;
using System.IO;
using System.Text;
using ixnefen.dbconst;
using ixnefen.msg;
using ixnefen.util;

namespace BrisaniaServerStandIn
{
    /// <summary>Reads the body of a request.</summary>
    internal sealed class BodyReader
    {
        private readonly byte[] body;
        private int pos;

        public BodyReader(byte[] body)
        {
            this.body = body;
        }

        public int ReadInt()
        {
            int v = (body[pos] << 24) | (body[pos + 1] << 16) | (body[pos + 2] << 8) | body[pos + 3];
            pos += 4;
            return v;
        }

        public string ReadPadString()
        {
            int len = ReadInt();
            string s = Encoding.UTF8.GetString(body, pos, len);
            pos += len + TbCommon.getPadLength(len);
            return s;
        }

        /// <summary>A bound value: length byte (254: 2 byte length follows), data, padding. Null for length 0.</summary>
        public byte[] ReadRpcol()
        {
            int len = body[pos];
            int head = 1;
            if (len == DBConst.RPCOL_LARGE)
            {
                len = (body[pos + 1] << 8) | body[pos + 2];
                head = 3;
            }
            byte[] data = null;
            if (len > 0)
            {
                data = new byte[len];
                Array.Copy(body, pos + head, data, 0, len);
            }
            pos += head + len + TbCommon.getPadLength(head + len);
            return data;
        }
    }

    /// <summary>Builds the body of a reply.</summary>
    internal sealed class BodyWriter
    {
        private readonly MemoryStream ms = new MemoryStream();

        public BodyWriter Int(int v)
        {
            ms.WriteByte((byte)(v >> 24));
            ms.WriteByte((byte)(v >> 16));
            ms.WriteByte((byte)(v >> 8));
            ms.WriteByte((byte)v);
            return this;
        }

        public BodyWriter Bytes(byte[] b)
        {
            ms.Write(b, 0, b.Length);
            return this;
        }

        public BodyWriter Zeros(int n)
        {
            for (int i = 0; i < n; i++)
                ms.WriteByte(0);
            return this;
        }

        public BodyWriter PadString(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s ?? "");
            Int(b.Length);
            Bytes(b);
            return Zeros(TbCommon.getPadLength(b.Length));
        }

        public byte[] ToArray()
        {
            return ms.ToArray();
        }
    }

    internal static class Frame
    {
        public const int HeaderSize = TbMsgHeader.HDR_SIZE;

        /// <summary>The next request (type and body); null at the end of the stream.</summary>
        public static Tuple<int, byte[]> Read(Stream s)
        {
            byte[] header = new byte[HeaderSize];
            if (!ReadFully(s, header, HeaderSize))
                return null;
            int type = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
            int len = (header[4] << 24) | (header[5] << 16) | (header[6] << 8) | header[7];
            byte[] body = new byte[Math.Max(len, 0)];
            if (len > 0 && !ReadFully(s, body, len))
                return null;
            return Tuple.Create(type, body);
        }

        /// <summary>Writes a reply; raw data (a row chunk) follows the body outside its length.</summary>
        public static void Write(Stream s, int type, byte[] body, byte[] raw = null)
        {
            byte[] msg = new byte[HeaderSize + body.Length + (raw == null ? 0 : raw.Length)];
            msg[0] = (byte)(type >> 24); msg[1] = (byte)(type >> 16); msg[2] = (byte)(type >> 8); msg[3] = (byte)type;
            msg[4] = (byte)(body.Length >> 24); msg[5] = (byte)(body.Length >> 16); msg[6] = (byte)(body.Length >> 8); msg[7] = (byte)body.Length;
            Array.Copy(body, 0, msg, HeaderSize, body.Length);
            if (raw != null)
                Array.Copy(raw, 0, msg, HeaderSize + body.Length, raw.Length);
            s.Write(msg, 0, msg.Length);
            s.Flush();
        }

        private static bool ReadFully(Stream s, byte[] buf, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = s.Read(buf, got, len - got);
                if (n <= 0)
                    return false;
                got += n;
            }
            return true;
        }
    }
}
