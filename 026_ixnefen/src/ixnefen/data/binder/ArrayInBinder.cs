/*
 * Writes an array-valued command parameter into the stream writer: a header with the array
 * descriptor's OID string, type ID and version, then an element count, then each element written
 * by the binder for the descriptor's element type. Length fields go out first as one-byte
 * placeholders and are rewritten in place once the elements are buffered. A length above 250
 * shifts the bytes already written so there is room for a marker byte plus a two- or four-byte
 * value. innerBind drives this layout and calls writeElements, which binds every element through a
 * separate command so the scalar and struct binders can be reused.
 */
using System;

namespace ixnefen.data.binder
{
    using Brisania.DataAccess.Client;
	using ixnefen.comm;
	using ixnefen.data;
	using ixnefen.err;
	using ixnefen.util;

	public class ArrayInBinder : Binder
	{
		/// <summary>
		/// Saves positions i (outer length), i1 and j1 (inner length bytes) while writing, then
		/// patches them from innermost to outermost, because each outer length must include any
		/// bytes the inner patches inserted.
		/// </summary>
		private void innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			DataTypeConverter converter = conn.TypeConverter;
			int i, j, k, l, i1, j1, k1;
			TbArrayDescriptor desc = (TbArrayDescriptor) pstmt.Parameters[paramIndex].getTypeDescriptor();
			String s = desc.getOID();
			int typeID = desc.getTobjID();
			int versionNo = desc.getVersionNo();
			sbyte[] dstBuf;
			int bytesWritten;

			i = writer.BufferedDataSize;
			writer.makeBufferAvailable(43);
			dstBuf = writer.StreamBuf.RawBytes;

			l = 40;
			writer.writeByte((sbyte) l);
			j = 1;
			// The OID is converted straight into the raw buffer just past the placeholder byte at
			// i, so the writer offset is advanced by hand afterwards.
			bytesWritten = converter.fromString(dstBuf, i+j, s);
			writer.moveOffset(bytesWritten);
			writer.writeInt(typeID, 4);
			writer.writeInt(versionNo, 4);
			k = 0;
			i1 = writer.BufferedDataSize;
			writer.writeByte((sbyte) k);
			l = 1;
			writer.writeByte(-120);
			writer.writeByte(1);
			j1 = writer.BufferedDataSize;
			k1 = 0;
			writer.writeByte((sbyte) k1);
			for(int padi = 0; padi < 3; padi++)
				writer.writeByte(0);

			int arrayElemCnt = pstmt.Parameters[paramIndex].getArrayValue().length();
			int lenOffset = writer.BufferedDataSize;
			int lenBufSize = 0;
			// Count prefix: up to 250 fits in one byte; 251 to 254 become marker -2 plus two bytes
			// (3 in all); larger counts use marker -5 plus four bytes. For example, 3 elements
			// write the single byte 3.
			if(arrayElemCnt <= 250)
			{
				TbCommon.int2Bytes(arrayElemCnt, dstBuf, lenOffset, 1);
				lenBufSize = 1;
			}
			else if(arrayElemCnt <= 254)
			{
				dstBuf[lenOffset] = -2;
				TbCommon.int2Bytes(arrayElemCnt, dstBuf, lenOffset + 1, 2);
				lenBufSize = 3;
			}
			else
			{
				dstBuf[lenOffset] = -5;
				TbCommon.int2Bytes(arrayElemCnt, dstBuf, lenOffset + 1, 4);
				lenBufSize = 5;
			}

			writer.moveOffset(lenBufSize);
			writeElements(conn, pstmt, writer, desc, arrayElemCnt, paramIndex);
			// With j and l both 1, this is the bytes written since i minus 42. A value up to 250
			// just replaces the j1 placeholder; otherwise the tail is moved right by 2 or 4 bytes
			// and the placeholder becomes marker 254 or 251, followed by the length.
			k1 =  writer.BufferedDataSize - i - 40 - j - l;
			if(k1 <= 250)
				writer.reWriteInt(j1, k1, 1);
			else if(k1 <= 65535)
			{
				sbyte[] dstTmp = writer.StreamBuf.RawBytes;
				Array.Copy(dstTmp,(j1+1),dstTmp,(j1+3),(k1-2-1));
				writer.moveOffset(2);
				writer.reWriteInt(j1, 254, 1);
				writer.reWriteInt(j1+1, k1 + 2, 2);
			} else
			{
				sbyte[] dstTmp = writer.StreamBuf.RawBytes;
				Array.Copy(dstTmp,(j1+1),dstTmp,(j1+5),k1);
				writer.moveOffset(4);
                writer.reWriteInt(j1, 251, 1);
                writer.reWriteInt(j1+1, k1, 4);
			}
			// The patch at i1 covers everything after the byte at i, including bytes inserted by
			// the previous patch; l records how wide this length field became.
			k = writer.BufferedDataSize - i - j;
			if(k<=250)
			{
				l = 1;
				writer.reWriteInt(i1, k, 1);
			}
			else if(k <= 65535)
			{
				l = 3;
				sbyte[] dstTmp = writer.StreamBuf.RawBytes;
				k += 2;
				Array.Copy(dstTmp,(i1 + 1),dstTmp,(i1 + 3),(k1 + 3));
				writer.moveOffset(2);
                writer.reWriteInt(i1, 254, 1);
                writer.reWriteInt(i1+1, k, 2);
			}
			else
			{
				l = 5;
				sbyte[] dstTmp = writer.StreamBuf.RawBytes;
				Array.Copy(dstTmp,(i1 + 1),dstTmp,(i1 + 5),k);
				writer.moveOffset(4);
                writer.reWriteInt(i1, 251, 1);
                writer.reWriteInt(i1+1, k, 4);
			}
			// The outermost length is written at i; lengths above 65535 have no four-byte form
			// here and raise a conversion error.
			j = k;
			if(j<=250)
			{
				k = 1;
				writer.reWriteInt(i, j, 1);
			}
			else if(j <= 65535)
			{
				k = 3;
				sbyte[] dstTmp = writer.StreamBuf.RawBytes;
				Array.Copy(dstTmp,(i + 1),dstTmp,(i + 3),j);
				writer.moveOffset(2);
				writer.reWriteInt(i, 254, 1);
                writer.reWriteInt(i+1, j, 2);
			}
			else
			{
				throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL);
			}
			// Padding is based on the full written size: the length j plus its prefix width k.
			writer.writePadding(j+k);
		}
		
		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			innerBind(conn, pstmt, writer, rowIndex, paramIndex);
		}
		
		/// <summary>
		/// The pad flag is ignored, so both overloads write the same layout.
		/// </summary>
		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			innerBind(conn, pstmt, writer, rowIndex, paramIndex);
		}
		
		/// <summary>
		/// Deferred binding of array parameters always fails with a conversion error.
		/// </summary>
		public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL);
		}
		
		/// <summary>
		/// Each element is wrapped in its own parameter and added to pstmt2 in order, so the index
		/// i passed to the element binder names the parameter just added. Every element call passes
		/// rowIndex -1.
		/// </summary>
		public void writeElements(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, TbArrayDescriptor desc, int arrayElemCnt, int paramIndex)
		{
			int i = 0;
			BrisaniaParameter[] aBindvalue = new BrisaniaParameter[arrayElemCnt];
			BrisaniaCommand pstmt2;
			for(int j = 0; j < arrayElemCnt; j++)
			{
				aBindvalue[j] = new BrisaniaParameter();
                var ii = pstmt.Parameters[paramIndex].getArrayValue().elements[j];
				aBindvalue[j].Value = ii;
			}
			pstmt2 = new BrisaniaCommand();
			while (i < arrayElemCnt)
			{
				// Element type codes 2, 3, 18 and 19 bind as strings, 1 binds as int, and 32 binds
				// as a struct using the element descriptor. Any other code goes through
				// StaticBinder, using the DB type derived from the element's value.
				switch(desc.getElementType())
				{
				case 2:
				case 3:
				case 18:
				case 19:
					aBindvalue[i].NetType = typeof(string);
					pstmt2.Parameters.Add(aBindvalue[i]);
					new StringBinder().bind(conn, pstmt2, writer, -1, i, false);
					break;
				case 1:
					aBindvalue[i].NetType = typeof(int);
					pstmt2.Parameters.Add(aBindvalue[i]);
					new IntBinder().bind(conn, pstmt2, writer, -1, i, false);
					break;
				case 32:
					aBindvalue[i].setTypeDescriptor(desc.getElementDesc());
					pstmt2.Parameters.Add(aBindvalue[i]);
					new StructInBinder().bind(conn, pstmt2, writer, -1, i, false);
					break;
				default:
					pstmt2.Parameters.Add(aBindvalue[i]);
					new StaticBinder().setBinder(desc.getElementType(), aBindvalue[i].BrisaniaDbTypefromValue).bind(conn, pstmt2, writer, -1, i, false);
					break;
				}
				i++;
			}
		}
	}
}
