/*
 * Decodes a nested output-parameter record from the stream. It reads a data type, a
 * length-prefixed byte value, a counted list of column descriptors, and then a counted list of
 * child records of this same type, which are decoded recursively.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbOutParamAssArray
	{
		public int dataType;
		public sbyte[] value_Renamed = null;
		public int valueLen;
		public int colMetaArrayCnt;
		public TbColumnDesc[] colMeta = null;
		public int subOutParamArrayCnt;
		public TbOutParamAssArray[] subOutParam = null;

		public TbOutParamAssArray()
		{
		}

		public virtual void set_Renamed(int dataType, sbyte[] value_Renamed, int valueLen, int colMetaArrayCnt, TbColumnDesc[] colMeta, int subOutParamArrayCnt, TbOutParamAssArray[] subOutParam)
		{
			this.dataType = dataType;
			this.value_Renamed = value_Renamed;
			this.valueLen = valueLen;
			this.colMetaArrayCnt = colMetaArrayCnt;
			this.colMeta = colMeta;
			this.subOutParamArrayCnt = subOutParamArrayCnt;
			this.subOutParam = subOutParam;
		}

		/// <summary>
		/// Fields are read in stream order, so each child record, with all of its own children, is
		/// fully decoded before its next sibling starts.
		/// </summary>
		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			dataType = reader.readInt32();
			// readhere : valueLen
			int tmpValueLen = reader.readInt32();
			// A non-zero length fills a new array of that size through readPadBytes. A zero length
			// calls moveReadOffset(4) instead and stores an empty array, never null.
			if (tmpValueLen != 0)
			{
				value_Renamed = new sbyte[tmpValueLen];
				reader.readPadBytes(value_Renamed, 0, tmpValueLen);
			}
			else
			{
				reader.moveReadOffset(4);
				value_Renamed = new sbyte[0];
			}
			// readhere : colMetaArrayCnt
			int tmpColMetaArrayCnt = reader.readInt32();
			// A count of zero or below leaves colMeta null, and the same holds for subOutParam
			// below. The value is different: when it is absent it becomes an empty array.
			if (tmpColMetaArrayCnt > 0)
			{
				colMeta = new TbColumnDesc[tmpColMetaArrayCnt];
				for (int i = 0; i < tmpColMetaArrayCnt; i++)
				{
					colMeta[i] = new TbColumnDesc();
					colMeta[i].deserialize(reader);
				}
			}
			else
			{
				colMeta = null;
			}
			// readhere : subOutParamArrayCnt
			int tmpSubOutParamArrayCnt = reader.readInt32();
			if (tmpSubOutParamArrayCnt > 0)
			{
				subOutParam = new TbOutParamAssArray[tmpSubOutParamArrayCnt];
				for (int i = 0; i < tmpSubOutParamArrayCnt; i++)
				{
					subOutParam[i] = new TbOutParamAssArray();
					subOutParam[i].deserialize(reader);
				}
			}
			else
			{
				subOutParam = null;
			}
		}
	}
}
