/*
 * Base for messages. It holds shared values (autoCommit, msgType, msgBodySize, tsn) and exposes
 * most of them through properties, while each subclass supplies serialize and deserialize.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg.common
{
	public abstract class TbMsg : TbMsgSerializable
	{
		protected internal int autoCommit;
		protected internal int msgType;
		protected internal int msgBodySize;
		protected internal long tsn;

		public abstract void deserialize(IxneFen.TbStreamDataReader reader);
		public abstract void serialize(IxneFen.TbStreamDataWriter writer);

		public virtual int AutoCommit
		{
			set
			{
				autoCommit = value;
			}
			get
			{
				return autoCommit;
			}
		}


		public virtual int MsgType
		{
			set
			{
				msgType = value;
			}
			get
			{
				return msgType;
			}
		}


		public virtual int MsgBodySize
		{
			set
			{
				msgBodySize = value;
			}
			get
			{
				return msgBodySize;
			}
		}

		/// <summary>
		/// Reads a count and advances the reader by that amount, treating zero as 4. A count of 12
		/// moves 12, and a count of 0 moves 4.
		/// </summary>
		public virtual void skipDbmsOutput(IxneFen.TbStreamDataReader reader)
		{
			int Count = reader.readInt32();
			if (Count == 0)
			{
				Count = 4;
			}
			reader.moveReadOffset(Count);
		}

		public override bool Equals(object obj)
		{
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
