/*
 * Writes one national-character string parameter into the writer's stream buffer, prefixed by its
 * encoded length. innerBind first turns the parameter value into a string. Null or empty text is
 * sent as null column data, and innerBind returns -1 so the bind overloads skip padding. Other
 * text is encoded with fromNString behind a one- or three-byte length prefix, the writer is
 * advanced, and the byte count is returned for writePadding.
 */
using System;
using ixnefen.util;

using ixnefen.err;

using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data.binder {
    public class NStringBinder : Binder {

        public NStringBinder() : base() {
        }

        private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex,int paramIndex) {

            DataTypeConverter typeConverter = conn.TypeConverter;

            BrisaniaParameter param = (BrisaniaParameter)pstmt.Parameters[paramIndex];
            String value = null;

            // char, char[], BrisaniaString and plain string values are taken whole, while
            // BrisaniaString[] and string[] are array binds indexed by rowIndex.
            if(param.Value is char) {
                value = ((char)param.Value).ToString();
            } else if (param.Value is char[]) {
                value = new String( (char[])param.Value );
            } else if(param.Value is BrisaniaString) {
                BrisaniaString t_value = (BrisaniaString)param.Value;
                // A BrisaniaString that IsNull leaves value null, so it is bound as null below.
                if((t_value != (BrisaniaString)(string)null) && !t_value.IsNull) 
                    value = t_value.Value;
            } else if(param.Value is BrisaniaString[]) {
                BrisaniaString t_value = ((BrisaniaString[])param.Value)[rowIndex];
                if((t_value != (BrisaniaString)(string)null) && !t_value.IsNull)
                    value = t_value.Value;
            } else if(param.Value is string[]) {
                value = ((string[])param.Value)[rowIndex];
            } else {
                value = (string)param.Value;
            }
            
            String String_value = value;

            sbyte[]		raw;

            // This upper bound is the character count times MaxBytesPerNChar; for example, 100
            // chars at 3 bytes each give 300.
            int maybeRequiredBufLength = (String_value != null)? (String_value.Length * typeConverter.MaxBytesPerNChar) : 0;

            int lengthLength;
            int valueLength;

            int offset = writer.BufferedDataSize;

            // An empty string is sent exactly like null, with no padding afterwards.
            if(String_value == null || String_value.Length <= 0) {
                writer.writeRpcolData(null, 0);
                return (- 1);
            }

            // Reserves the estimate plus three bytes, enough for the longest length prefix.
            writer.makeBufferAvailable(maybeRequiredBufLength + 3);
            raw = writer.StreamBuf.RawBytes;

            if(maybeRequiredBufLength <= 250) {
                valueLength = typeConverter.fromNString(raw, offset + 1, String_value);
                lengthLength = 1;
                raw[offset] = (sbyte) ( valueLength );
            } else {
                // The estimate exceeds 250, so the text is written at offset + 3 to leave room for
                // a three-byte prefix before its real length is known.
                valueLength = typeConverter.fromNString(raw, offset + 3, String_value);

                if (valueLength > 250) {
                    // The three-byte prefix is marker 254, then the length's high byte, then its
                    // low byte; for example, 600 bytes become 254, 2, 88.
                    raw[offset] = unchecked((sbyte) 254);
                    raw[offset + 1] = (sbyte)(255 & (valueLength >> 8));
                    raw[offset + 2] = (sbyte) (255 & valueLength);
                    lengthLength = 3;
                } else {
                    raw[offset] = (sbyte) (valueLength);
                    lengthLength = 1;
                    // The encoded text turned out to be 250 bytes or fewer, so it is moved back
                    // two bytes to sit after a one-byte prefix. Array.Copy handles the overlapping
                    // source and destination ranges.
                    System.Array.Copy(raw, (offset + 3), raw, (offset + 1), (valueLength));
                }
            }

            writer.moveOffset(valueLength+lengthLength);

            return(valueLength+lengthLength);
        }
		

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex,int paramIndex) {

            int paddingLength = innerBind(conn, pstmt, writer, rowIndex,paramIndex);

            if(paddingLength != -1) {
                writer.writePadding(paddingLength);
			}
		}

        public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex,bool pad)
        {

            int paddingLength = innerBind(conn, pstmt, writer, rowIndex,paramIndex);

            if (pad && paddingLength != -1)
            {
                writer.writePadding(paddingLength);
            }


		}

		public override void  bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
        }
    } //end class
}
