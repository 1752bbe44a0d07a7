/*
 * Decodes a tree of bind values. Each node reads its flag and its data, then a child count, and
 * deserializes that many children from the same reader. Children therefore follow their parent on
 * the stream in depth-first order.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbBindparamUdt
	{
		public int flag; // int
		public sbyte[] dataValue; // RPCOL
		public int dataValueLen;
		public int subBindparamArrayCnt;
		public TbBindparamUdt[] subBindparam; // array of TbBindparamUdt

		public virtual void set_Renamed(int flag, sbyte[] dataValue, int dataValueLen, int subBindparamArrayCnt, TbBindparamUdt[] subBindparam)
		{

			this.flag = flag;

			this.dataValue = dataValue;
			this.dataValueLen = dataValueLen;

			this.subBindparamArrayCnt = subBindparamArrayCnt;

			this.subBindparam = subBindparam;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			flag = reader.readInt32();

			dataValue = reader.readRpcolData();

			int arrayCnt_subBindparam;
			arrayCnt_subBindparam = reader.readInt32();
			// A count of zero or less gives a null subBindparam rather than an empty array, so
			// code walking the tree must check for null.
			if (arrayCnt_subBindparam > 0)
			{
				subBindparam = new TbBindparamUdt[arrayCnt_subBindparam];
				for (int arrayIdx_subBindparam = 0; arrayIdx_subBindparam < arrayCnt_subBindparam; arrayIdx_subBindparam++)
				{
					subBindparam[arrayIdx_subBindparam] = new TbBindparamUdt();
					subBindparam[arrayIdx_subBindparam].deserialize(reader);
				}
			}
			else
			{
				subBindparam = null;
			}
		}
	}
}
