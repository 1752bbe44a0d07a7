/*
 * Writes the type metadata of an array output parameter into the outgoing stream: a length byte,
 * the descriptor's OID string, then its type ID and version number as 4-byte integers. The
 * overload with a pad flag delegates here, and the deferred bind writes nothing.
 */
using System;

namespace ixnefen.data.binder
{
    using Brisania.DataAccess.Client;
	using ixnefen.comm;
	public class ArrayOutBinder : Binder
	{
		public const int COLLECTION_META_LENGTH = 40;
		
		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			DataTypeConverter converter = conn.TypeConverter;
			int i, j, k, l;
			TbArrayDescriptor desc = (TbArrayDescriptor) pstmt.Parameters[paramIndex].getTypeDescriptor();
			String s = desc.getOID();
			int typeID = desc.getTobjID();
			int versionNo = desc.getVersionNo();
			sbyte[] dstBuf;
			
			// i is where the metadata starts: the byte at i holds COLLECTION_META_LENGTH, and the
			// OID is converted right after it, at offset j = 1.
			i = writer.BufferedDataSize;
			writer.makeBufferAvailable(43);
			dstBuf = writer.StreamBuf.RawBytes;

			dstBuf[i] = COLLECTION_META_LENGTH;
			j = 1;
			k = converter.fromString(dstBuf, i+j, s);
			// Advance past the length byte and the k OID bytes the converter reported, so the two
			// integers follow the OID directly.
			writer.moveOffset(k+j);
			writer.writeInt(typeID, 4);
			writer.writeInt(versionNo, 4);
			// Padding is given 41, the meta length plus the length byte.
			writer.writePadding(COLLECTION_META_LENGTH+j);
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			bind(conn, pstmt, writer, rowIndex, paramIndex);
		}

		public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
		}
	}
}
