/*
 * Serializes an array-typed user-defined value that wraps a TbArray. writeArrayMeta emits header
 * bytes with one-byte length placeholders and returns their positions. After the element data is
 * written, rewriteRpLen fills in those lengths, widening a slot when its value exceeds one byte.
 */
namespace ixnefen.data
{
	internal class ArrayUdtNode : UdtNode
	{
		public ArrayUdtNode(TbArray array)
		{
			UDT = array;
			desc = array.getDescriptor();
			attrs = (object[]) array.getArray();
			subParams = array.getSubParams();
			isFinal = false;
		}

		/// <summary>
		/// Indexes byteBuf by writer.BufferedDataSize, so byteBuf must be the array the writer
		/// fills; bytes stored by index only count once moveOffset moves past them.
		/// </summary>
		public static int[] writeArrayMeta(ixnefen.comm.TbStreamDataWriter writer, sbyte[] byteBuf, TbArrayDescriptor desc)
		{
			int offset1 = 0;
			int offsetLen1 = writer.BufferedDataSize;
			byteBuf[offsetLen1] = (sbyte) offset1;

			int offsetSkipLen = 1;
			writer.moveOffset(offsetSkipLen);

			// Extern Variable & Array Flag
			// Numeric or Length 0000 0001
			writer.writeByte(-120);
			writer.writeByte(1);

			// ADT OID Size MV TYPE
			int offsetLen2 = writer.BufferedDataSize;
			writer.writeByte(0);

			// ADT OID
			for (int idx = 0; idx < 3; idx++)
			{
				writer.writeByte(0);
			}

			int elemLimit = desc.getElementsLimit();

			int offset2 = writer.BufferedDataSize;

			// A limit of 10 takes one byte and a skip of 1, while a limit of 1000 gets a marker
			// byte plus four bytes and a skip of 5.
			if (elemLimit <= 250)
			{
				// Write Numberic
				ixnefen.util.TbCommon.int2Bytes(elemLimit, byteBuf, offset2, 1);
				offsetSkipLen = 1;
			}
			else if (elemLimit <= 0xFE)
			{
				// Write unsigned short
				// 11111110(0xFE)
				byteBuf[offset2] = -2;
				ixnefen.util.TbCommon.int2Bytes(elemLimit, byteBuf, offset2 + 1, 2);
				offsetSkipLen = 3;
			}
			else
			{
				// Write unsigned int
				// 11111011(0xFB)
				byteBuf[offset2] = -5;
				ixnefen.util.TbCommon.int2Bytes(elemLimit, byteBuf, offset2 + 1, 4);
				offsetSkipLen = 5;
			}

			writer.moveOffset(offsetSkipLen);

			return (new int[] {offsetLen1, offsetLen2});
		}

		public override Brisania.DataAccess.Client.BrisaniaCommand getSubParams()
		{
			return ((TbArray) UDT).getSubParams();
		}

		/// <summary>
		/// Call after the sub-parameter data is written; a negative offset2 or offset3 raises the
		/// metadata load error.
		/// </summary>
		public void rewriteRpLen(ixnefen.comm.TbStreamDataWriter writer, byte[] byteBuf, int offset1)
		{
			const int lenSize = 1;
			if (offset2 < 0 || offset3 < 0)
			{
				throw ixnefen.err.TbError.newSQLException(ixnefen.err.TbError.MU_UDT_META_DATA_LOAD_FAIL);
			}
			int subparamDataLen = writer.BufferedDataSize - offset2 - 40 - lenSize;

			sbyte[] tbByteBuf;
			if (subparamDataLen <= 250)
			{
				writer.reWriteInt(offset3, subparamDataLen, 1);
			}
			else if (subparamDataLen <= 0xFFFF)
			{
				tbByteBuf = writer.StreamBuf.RawBytes;
				// A length over 250 no longer fits one byte, so the bytes after the slot shift
				// right: for 300 the data moves two bytes, 254 goes at offset3 and 300 in the next
				// two bytes.
				System.Array.Copy(tbByteBuf, offset3 + 1, tbByteBuf, offset3 + 3, subparamDataLen);
				writer.moveOffset(2);
				writer.reWriteInt(offset3, 254, 1);
				writer.reWriteInt(offset3 + 1, subparamDataLen, 2);
			}
			else
			{
				tbByteBuf = writer.StreamBuf.RawBytes;
				System.Array.Copy(tbByteBuf, offset3 + 1, tbByteBuf, offset3 + 5, subparamDataLen);
				writer.moveOffset(4);
				writer.reWriteInt(offset3, 251, 1);
				writer.reWriteInt(offset3 + 1, subparamDataLen, 4);
			}

			// Measured after the inner rewrite, so bytes added by widening the inner length are
			// counted in the outer one.
			int dataLen = writer.BufferedDataSize - offset2 - lenSize;
			if (dataLen <= 250)
			{
				writer.reWriteInt(offset2, dataLen, 1);
			}
			else if (dataLen <= 0xFFFF)
			{
				sbyte[] tbByteBuf1 = writer.StreamBuf.RawBytes;
				System.Array.Copy(tbByteBuf1, offset2 + 1, tbByteBuf1, offset2 + 3, dataLen);
				writer.moveOffset(2);
				writer.reWriteInt(offset2, 254, 1);
				writer.reWriteInt(offset2 + 1, dataLen, 2);
			}
			else
			{
				sbyte[] tbByteBuf2 = writer.StreamBuf.RawBytes;
				System.Array.Copy(tbByteBuf2, offset2 + 1, tbByteBuf2, offset2 + 5, dataLen);
				writer.moveOffset(4);
				writer.reWriteInt(offset2, 251, 1);
				writer.reWriteInt(offset2 + 1, dataLen, 4);
			}
		}

		public override int getNumOfFields()
		{
			return ((TbArray) UDT).length();
		}
	}

}
