/*
 * Encodes one string-like parameter value into the writer's stream buffer as a length-prefixed
 * column. innerBind picks the value for the given row and turns it into a string. It then writes a
 * one- or three-byte length header followed by the converter's bytes and advances the writer. The
 * bind overloads decide whether to pass the total byte count to writePadding. A NULL value is
 * written through writeRpcolData and reported with the BINDED_NULL sentinel, so no padding follows
 * it.
 */
namespace ixnefen.data.binder
{
	using System;
    using Brisania.DataAccess.Client;
    using Brisania.DataAccess.Types;
    using ixnefen.comm;

    public class StringBinder : Binder
	{
        public StringBinder()
		{
		}

        /// <summary>
        /// Returns the header plus data bytes written, or BINDED_NULL. rowIndex is used only when
        /// the value is an array of per-row values.
        /// </summary>
        private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int length, offset, realLength, paddingSize;
			

			DataTypeConverter typeConv = conn.TypeConverter;
			BrisaniaParameter param = (BrisaniaParameter)pstmt.Parameters[paramIndex] ;
			sbyte[] outData;
			string val = null;

            // A null or DBNull value becomes the empty string, so it is encoded as zero-length
            // data rather than going down the NULL path below.
            if (param.Value == null || param.Value == DBNull.Value)
            {
                val = "";
            }
            else if (param.NetType == typeof(char))
            {
                if (param.Value is object[])
                {
                    val = ((char)((object[])param.Value)[rowIndex]) + "";
                }
                else
                {
                    val = ((char)(param.Value)) + "";
                }
            }
            else if (param.NetType == typeof(char[]))
            {
                val = new string((char[])param.Value);
            }
            else if (param.NetType == typeof(BrisaniaString))
            {
                if (param.Value is object[])
                {
                    val = ((BrisaniaString)((object[])param.Value)[rowIndex]).ToString();
                }
                else if (!(((BrisaniaString)param.Value)).IsNull)
                {
                    val = ((BrisaniaString)param.Value).Value;
                }
            }
            else if (param.NetType == typeof(BrisaniaString[]))
			{
				BrisaniaString str = ((BrisaniaString[])param.Value)[rowIndex];
				if (str == null || str.IsNull) {
					val = null;
				}
				else {
					val = str.Value;
				}
			} else if (param.NetType == typeof(string)) {
				if (param.Value is Object[]) {
					val = ((Object[])param.Value)[rowIndex].ToString();
				}
				else {
					val = (string)param.Value;
				}
			} else if (param.NetType == typeof(Boolean)) {
				if (param.Value is Object[]) {
					val = ((bool)((Object[])param.Value)[rowIndex])? "1": "0";
				}
				else {
					val = (bool)param.Value? "1": "0";
				}
			} else {
				val = (string)((Object[])param.Value)[rowIndex];
			}

			// length is an upper bound on the encoded bytes: for "abc" with MaxBytesPerChar 3 it
			// is 9.
			length = val == null? 0: val.Length*typeConv.MaxBytesPerChar;
			offset = writer.BufferedDataSize;

			if (val == null || val.Length < 0) {
				writer.writeRpcolData(null, 0);
				return TbStreamDataWriter.BINDED_NULL;
			}

			// Reserves the worst case, which is the bound plus a three-byte header.
			writer.makeBufferAvailable(length+3);

			outData = writer.StreamBuf.RawBytes; 

			if (length <= DataTypeConverter.RPCOL_INFO_TINYLEN) {
				realLength = typeConv.fromString(outData, offset+1, val);
				outData[offset] = (sbyte) realLength;
				paddingSize = 1;
			}
			else {
				// The estimate did not fit a one-byte header, so data is written after three
				// header bytes. If the real size turns out small, it is moved back two bytes so
				// the header is again one byte.
				realLength = typeConv.fromString(outData, offset+3, val);

				if (realLength <= DataTypeConverter.RPCOL_INFO_TINYLEN) {
					outData[offset] = (sbyte) realLength;
					paddingSize = 1;
					Array.Copy(outData, offset+3, outData, offset+1, realLength);
				}
				else {
					// Long form: a code byte, then the length big-endian in two bytes. For
					// example, 300 gives 0x01 then 0x2C.
					outData[offset] = (sbyte) DataTypeConverter.RPCOL_DATASIZE_INFO_CODE_UB2;
					outData[offset+1] = (sbyte) ((realLength >> 8) & 0xff);
					outData[offset+2] = (sbyte) (realLength & 0xff);
					paddingSize = 3;
				}
			}

			// Advances past header and data so the next parameter is written after them.
			writer.moveOffset(realLength+paddingSize);
			return realLength + paddingSize;
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int paddingSize;

			paddingSize = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

			if (paddingSize != TbStreamDataWriter.BINDED_NULL) {
				writer.writePadding(paddingSize);
			}
		}

		/// <summary>
		/// Same as the other bind, but padding is written only when pad is true.
		/// </summary>
		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			int paddingSize;

			paddingSize = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

			if (pad == true && paddingSize != TbStreamDataWriter.BINDED_NULL) {
				writer.writePadding(paddingSize);
			}
		}

		public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			/* Do nothing - We should not reach here. */
		}

		/// <summary>
		/// Writes the value with no padding and ignores the returned size.
		/// </summary>
		public override void bindBatch2(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			innerBind(conn, pstmt, writer, rowIndex, paramIndex);
		}
    }
}
