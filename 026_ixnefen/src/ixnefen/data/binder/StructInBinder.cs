/*
 * Serializes one structured (UDT) parameter value into the outgoing stream buffer, walking nested
 * structures depth-first. innerBind reserves placeholder length bytes and, for a row, writes an
 * OID, object id and version header. It then emits each attribute, handing scalar attributes to
 * the serialize handlers of the node's sub-parameters and pushing nested structures on a stack.
 * Once the body is written, the content, body and header lengths are patched from the inside out,
 * each widened by shifting the bytes after it. Both bind overloads route to innerBind, while the
 * DFR and batch entry points only trace.
 */
namespace ixnefen.data.binder
{
    using ixnefen.dbconst;
using System;
    using System.Collections.Generic;
    using Brisania.DataAccess.Client;
    using Brisania.DataAccess.Types;
    using ixnefen.comm;
    using ixnefen.err;

    public class StructInBinder : Binder
	{
        /// <summary>
        ///  Default Constructor. </summary>
        public StructInBinder()
		{
        }

        /// <summary>
        /// Writes the whole encoding in one pass and goes back to fix lengths, so each placeholder
        /// position (start, bodyLenPos, startRpLen) must be recorded before anything is written
        /// after it.
        /// </summary>
        private void innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int start, headerLength, headerLenSize, bodyLenPos, bodyLenSize, startRpLen, endRpLen, contentLen;
            int paddingSize; /* To ensure buffer size */
            DataTypeConverter conv = conn.TypeConverter;
            BrisaniaParameter param = (BrisaniaParameter)pstmt.Parameters[paramIndex];
            BrisaniaUdt udt;
			TbStructDescriptor desc = (TbStructDescriptor)param.getTypeDescriptor();

			string oid = desc.getOID();
			int tobjid = desc.getTobjID();			
            int version = desc.getVersionNo();

            /* Common objects for bind */
            sbyte[] outData;

            /* put approximated end address */
            paddingSize = 40;

			start = writer.BufferedDataSize;
			writer.makeBufferAvailable( /* null flag */1 + /* Raw length upper bound */2 + paddingSize);
			outData = writer.StreamBuf.RawBytes;
            // The header length byte at start first holds 40; when rowIndex is -1 it is never
            // rewritten and no padding is written.
            headerLength = paddingSize;
            outData[start] = (sbyte)headerLength;
			headerLenSize = 1;
			// With a real row index the value comes from getParamStruct for that row and is
			// preceded by the OID string, object id and version; -1 means the parameter's single
			// Value is bound.
			if (rowIndex != -1) {
				/* Write OID, object id and version */
				int oidLength = conv.fromString(outData, start+headerLenSize, oid);
                writer.moveOffset(oidLength+headerLenSize);
				writer.writeInt( tobjid, /* OIDOSIZE */4);
                writer.writeInt(version, /* OIDOSIZE */4);
                udt = (BrisaniaUdt)param.getParamStruct(rowIndex, (int)paramIndex);
			}
			else {
                udt = (BrisaniaUdt)param.Value;
			}

			/* Temporarily put body length */
			endRpLen = 0;
            // One-byte body length placeholder, rewritten once the body size is known.
            bodyLenPos = writer.BufferedDataSize;
            outData[bodyLenPos] = (sbyte)endRpLen;
			bodyLenSize = 1;
			writer.moveOffset(bodyLenSize);

            writer.writeByte(-124);
            writer.writeByte(1);

			// Non-final structures carry an extra marker sequence before the content length.
			if (desc.IsFinal() == false) {
                writer.writeBytes(DataTypeConverter.RPCOL_UDT_NOT_FINAL);
            }

			/* Temporarily put content length; rewritten below */
			startRpLen = writer.BufferedDataSize;
            contentLen = 0;
			writer.writeByte((sbyte)contentLen);

            LinkedList<UdtNode> udtNodeQueue = new LinkedList<UdtNode>();

			int totalOctetCount = 0;

			/* null structure case */
			if (udt == null)
			{
				// A null structure is encoded as one zero byte per declared field, with no
				// nesting.
				for (int i = 0; i < desc.getNumOfFields(); ++i)
                {
                    writer.writeByte(0);
                }
			} else {
				// The linked list works as a stack: AddFirst pushes, RemoveFirst pops, and current
				// is always the first node, so a nested structure is finished before its parent's
				// remaining attributes.
				ObjUdtNode root = new ObjUdtNode(udt);
				udtNodeQueue.AddFirst(root);
				UdtNode current = root;

				while (udtNodeQueue.Count > 0)
				{
					object[] attrs = current.getAttributes();
					// A node without attributes is closed with -3, or with -4 followed by the
					// count when totalOctetCount is non-zero, and popped.
					if (attrs == null)
					{
						if ((totalOctetCount == 0))
						{
							writer.writeByte(-3);
						}
						else
						{
							writer.writeByte(-4);
							writer.writeByte((sbyte)totalOctetCount);
						}
						totalOctetCount = 0;
						udtNodeQueue.RemoveFirst();
						if (!udtNodeQueue.Count.Equals(0))
						{
							current = udtNodeQueue.First.Value;
						}
						continue;
					}
					else
					{
						// attrProcessed is the node's cursor; it advances before the attribute is
						// handled, so a pushed child resumes its parent at the next index later.
						int index = current.attrProcessed;
                        current.attrProcessed++;
                        object attr = attrs[index];
						int attrType = 0;

						// The attribute type comes from the struct descriptor by index, or from
						// the array's single element type; any other node kind aborts the bind.
						if (current is ObjUdtNode)
						{
							attrType = ((TbStructDescriptor)current.getDescriptor()).getAttributeTypes()[index];
						}
						else if (current is ArrayUdtNode)
						{
							attrType = ((TbArrayDescriptor)current.getDescriptor()).getElementType();
						}
						else
						{
                            throw TbError.newSQLException(TbError.MU_UDT_META_DATA_LOAD_FAIL);
						}

						switch (attrType)
						{
							case 28:
							case 32:
                                // A nested structure, given directly or as a custom type converted
                                // through toStruct, is pushed and becomes current; its attributes
                                // are written on the next iterations.
                                if (attr is BrisaniaUdt || attr is IBrisaniaCustomType)
                                {
                                    if (attr is IBrisaniaCustomType)
                                    {
                                        ObjUdtNode subRoot = new ObjUdtNode((BrisaniaUdt)BrisaniaUdt.toStruct
                                            (new BrisaniaParameter() { Value = attr }, conn));
                                        udtNodeQueue.AddFirst(subRoot);
                                        current = subRoot;
                                    }
                                    else
                                    {
                                        ObjUdtNode subRoot = new ObjUdtNode((BrisaniaUdt)attr);
                                        udtNodeQueue.AddFirst(subRoot);
                                        current = subRoot;
                                    }
                                }
                                else
								{
									// A struct-typed slot holding no structure gets a -3 marker,
									// or -4 plus the incremented count.
									if ((totalOctetCount == 0))
									{
										writer.writeByte(-3);
									}
									else
									{
										totalOctetCount++;
										writer.writeByte(-4);
										writer.writeByte((sbyte)totalOctetCount);
										totalOctetCount = 0;
									}
								}
								break;
							// After the handler writes, the bytes from s+1 to e are copied one
							// position left and the offset steps back one, dropping the handler's
							// leading byte; Array.Copy keeps overlapping ranges correct.
							case 1:
								/* Save start and end position to drop the leading byte afterwards. */
								int s = writer.BufferedDataSize;

								sbyte[] binaryData = writer.StreamBuf.RawBytes;
								BrisaniaCommand sub = current.getSubParams();
								sub.Parameters[index].SerializeHandler.bind(conn, sub, writer, -1, index, false);
								int e = writer.BufferedDataSize;
                                Array.Copy(binaryData, s + 1, binaryData, s, e - s);
								writer.moveOffset(-1);
								totalOctetCount = 0;
								break;
							default:
								// Other types are delegated to the handler of the matching
								// sub-parameter, which writes without padding.
								sub = current.getSubParams();
                                sub.Parameters[index].SerializeHandler.bind(conn, sub, writer, -1, index, false);
                                totalOctetCount = 0;
                                break;
						}

						// Pops every node whose fields are all processed, cascading upward:
						// finishing the last field of a child that is its parent's last field pops
						// both; non-final nodes patch their lengths first.
						while (current.attrProcessed >= current.getNumOfFields())
						{
							if (!current.IsFinal())
							{
								current.rewriteRpLen(writer, outData, start);
							}

							udtNodeQueue.RemoveFirst();

							if (udtNodeQueue.Count == 0)
							{
								break;
							}
							current = udtNodeQueue.First.Value;
						}
					}
				}
			}

			// For a row, the 40-byte estimate and both one-byte prefixes are subtracted; otherwise
			// only the byte at start is excluded.
			if (rowIndex != -1) {
				contentLen = writer.BufferedDataSize - start - paddingSize - headerLenSize - bodyLenSize;
			}
			else {
				contentLen = writer.BufferedDataSize - start - /* NULL_FLAG */1;
			}

			/* Overwrite the temporary content length with the actual one */
			if (contentLen <= DataTypeConverter.RPCOL_INFO_TINYLEN) { /*<=250byte || null struct*/
				writer.reWriteInt(startRpLen, contentLen, 1);
			}
			else if (contentLen <= 65535) {
                // For example, a 300-byte content over the one-byte limit is shifted two bytes
                // right to make room, then the marker and a two-byte 300 are written in its place.
                sbyte[] binaryData3 = writer.StreamBuf.RawBytes;
                Array.Copy(binaryData3, startRpLen+1, binaryData3, startRpLen+3, contentLen);
                writer.moveOffset(/* UDT_ATTR_LENVALINFO_UB2 */2);
                writer.reWriteInt(startRpLen, DBConst.RPCOL_LARGE, 1);
                writer.reWriteInt(startRpLen+1, contentLen, 2);
			}
			else {
                // Beyond 65535 bytes the content is shifted four bytes and prefixed with 251 plus
                // a four-byte length.
                sbyte[] binaryData4 = writer.StreamBuf.RawBytes;
                Array.Copy(binaryData4, startRpLen + 1, binaryData4, startRpLen + 5, contentLen);
                writer.moveOffset(/*UDT_ATTR_LENVALINFO_UB4_BYTES*/32 / 8);
                writer.reWriteInt(startRpLen, /*RPCOL_DATASIZE_INFO_CODE_UB4*/251, 1);
                writer.reWriteInt(startRpLen+1, contentLen, 4);
			}

			// For a row the body length covers everything after the header and body prefixes,
			// including the header fields; otherwise it equals the content length.
			if (rowIndex != -1) {
				endRpLen = writer.BufferedDataSize - start - headerLenSize - bodyLenSize;
			}
			else {
				endRpLen = contentLen;
			}

			/* Overwrite the temporary body length with the actual one */
			if (endRpLen <= DataTypeConverter.RPCOL_INFO_TINYLEN) { /*<=250byte || null struct*/
				// bodyLenSize now records the real prefix width (1, 3 or 5) so the header length
				// below subtracts it correctly.
				bodyLenSize = 1;
				writer.reWriteInt(bodyLenPos, endRpLen, 1);
			}
			else if (endRpLen <= 65535) {
				bodyLenSize = 3;
                sbyte[] binaryData5 = writer.StreamBuf.RawBytes;
				Array.Copy(binaryData5, bodyLenPos+1, binaryData5, bodyLenPos+3, endRpLen);
				writer.moveOffset(/* UDT_ATTR_LENVALINFO_UB2 */2);
                writer.reWriteInt(bodyLenPos, DBConst.RPCOL_LARGE, 1);
                writer.reWriteInt(bodyLenPos+1, endRpLen, 2);
			}
			else {
				bodyLenSize = 5;
                sbyte[] binaryData6 = writer.StreamBuf.RawBytes;
                Array.Copy(binaryData6, bodyLenPos + 1, binaryData6, bodyLenPos + 5, endRpLen);
				writer.moveOffset(/*UDT_ATTR_LENVALINFO_UB4_BYTES*/32/8);
                writer.reWriteInt(bodyLenPos, /*RPCOL_DATASIZE_INFO_CODE_UB4*/251, 1);
                writer.reWriteInt(bodyLenPos + 1, endRpLen, 4);
			}

			if (rowIndex != -1) {
				// The header length is patched last, at start, using the same one-, three- or
				// five-byte scheme.
				headerLength = writer.BufferedDataSize - start - headerLenSize - bodyLenSize;
				if (headerLength <= DataTypeConverter.RPCOL_INFO_TINYLEN) { /*<=250byte || null struct*/
					headerLenSize = 1;
					writer.reWriteInt(start, headerLength, 1);
				}
				else if (headerLength <= 65535) {
					headerLenSize = 3;
                    sbyte[] binaryData7 = writer.StreamBuf.RawBytes;
                    Array.Copy(binaryData7, start + 1, binaryData7, start + 3, headerLength);
                    writer.moveOffset(/*UDT_ATTR_LENVALINFO_UB2*/2);
                    writer.reWriteInt(start, DBConst.RPCOL_LARGE, 1);
                    writer.reWriteInt(start + 1, headerLength, 2);
				}
				else {
					headerLenSize = 5;
                    sbyte[] binaryData8 = writer.StreamBuf.RawBytes;
                    Array.Copy(binaryData8, start + 1, binaryData8, start + 5, headerLength);
                    writer.moveOffset(/*UDT_ATTR_LENVALINFO_UB4_BYTES*/32 / 8);
                    writer.reWriteInt(start, /*RPCOL_DATASIZE_INFO_CODE_UB4*/251, 1);
                    writer.reWriteInt(start + 1, headerLength, 4);
				}
				// Pads by the total size of the row's encoded value, including both length
				// prefixes.
				writer.writePadding(headerLength+headerLenSize+bodyLenSize);
			}
			return;
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			innerBind(conn, pstmt, writer, rowIndex, paramIndex);
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			// The pad flag is ignored; padding is decided inside innerBind by rowIndex.
			innerBind(conn, pstmt, writer, rowIndex, paramIndex);
        }

		/// <summary>
		/// Only logs the call when tracing is enabled.
		/// </summary>
		public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
            /* Do nothing - We should not reach here. */
            if (Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

		/// <summary>
		/// Only logs the call when tracing is enabled.
		/// </summary>
		public override void bindBatch2(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
