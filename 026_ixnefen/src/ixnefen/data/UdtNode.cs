using ixnefen.comm;
using Brisania.DataAccess.Client;

namespace ixnefen.data
{
	/// <summary>
	/// A node of the attribute tree walked while a user defined type is bound:
	/// the value (object or collection), its descriptor, its attributes and
	/// how many of them are written already.
	/// </summary>
	public abstract class UdtNode
	{
		public object UDT;
		public TbTypeDescriptor desc;
		public object[] attrs;
		public BrisaniaCommand subParams;
		public bool isFinal;
		public int attrProcessed;

		/* position of the node length and of the member length in the write buffer */
		protected internal int offset2 = -1;
		protected internal int offset3 = -1;

		public virtual object[] getAttributes()
		{
			return attrs;
		}

		public virtual TbTypeDescriptor getDescriptor()
		{
			return desc;
		}

		public virtual BrisaniaCommand getSubParams()
		{
			return subParams;
		}

		public virtual bool IsFinal()
		{
			return isFinal;
		}

		public abstract int getNumOfFields();

		/// <summary>
		/// Rewrites the length of a node which is not final once all its attributes are written:
		/// the length byte at offset2 becomes the real length (1 byte up to 250, else 254 + 2 bytes).
		/// </summary>
		public virtual void rewriteRpLen(TbStreamDataWriter writer, sbyte[] byteBuf, int start)
		{
			int pos = offset2 < 0 ? start : offset2;
			int dataLen = writer.BufferedDataSize - pos - 1;

			if (dataLen <= 250)
			{
				writer.reWriteInt(pos, dataLen, 1);
			}
			else
			{
				sbyte[] raw = writer.StreamBuf.RawBytes;
				writer.makeBufferAvailable(2);
				raw = writer.StreamBuf.RawBytes;
				System.Array.Copy(raw, pos + 1, raw, pos + 3, dataLen);
				writer.moveOffset(2);
				writer.reWriteInt(pos, 254, 1);
				writer.reWriteInt(pos + 1, dataLen, 2);
			}
		}
	}
}
