/*
 * Wraps a BrisaniaUdt as a UdtNode, taking its descriptor, attributes and sub-parameters and
 * caching whether the descriptor is final. A static helper writes an object node header into the
 * writer.
 */
using ixnefen.comm;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
	public class ObjUdtNode : UdtNode
	{
		public ObjUdtNode(BrisaniaUdt strct)
		{
			UDT = strct;
			desc = strct.descriptor;
			attrs = strct.attributes;
			subParams = strct.subParams;
			isFinal = strct.descriptor.IsFinal();
		}

		public static int[] writeNotFinalObject(TbStreamDataWriter writer, sbyte[] byteBuf, TbStructDescriptor desc)
		{
			int objNodeTypePos = 0;

			int nodeLenPos = writer.BufferedDataSize;

			byteBuf[nodeLenPos] = (sbyte)objNodeTypePos;
			int nodeLenPosSize = 1;
			writer.moveOffset(nodeLenPosSize);

			//	Node type

			writer.writeByte(-124);

			//	Node subtype

			writer.writeByte(1);

			if (!desc.IsFinal())
			{
				writer.writeBytes(DataTypeConverter.RPCOL_UDT_NOT_FINAL);
			}

			int lenOfMemProgObjPos = writer.BufferedDataSize;
			writer.writeByte(0);

			// Index 0 is the one-byte slot set to zero ahead of the header, and index 1 is the
			// zero byte written after it. Both are buffer positions.
			return new int[] {nodeLenPos, lenOfMemProgObjPos};
		}

		public override int getNumOfFields()
		{
			return ((BrisaniaUdt)UDT).getNumOfFields();
		}

	}

}
