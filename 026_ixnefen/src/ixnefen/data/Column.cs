/*
 * Describes one result column by holding its column descriptor and deriving an SQL type and
 * nullability from it in set_Renamed or set. The getters read the descriptor directly, so set must
 * be called first, and reset drops the descriptor.
 */
using ixnefen.msg;

namespace ixnefen.data
{
	public class Column
	{
		private ixnefen.msg.TbColumnDesc colMeta;
		private int colIdx;

		private int sqlType;
		private bool isNullable;
		
		private int mapDateToTimestamp;
		
		private TbTypeDescriptor descriptor;
		
		public Column()
		{
			// With the default of 2, set_Renamed passes true as the last getSqlType argument.
			mapDateToTimestamp = 2;
		}

		public Column(int mapDateToTimestamp)
		{
			this.mapDateToTimestamp = mapDateToTimestamp;
		}

		public int getDataType
		{
			get { return colMeta.dataType; }
		}

		public TbTypeDescriptor Descriptor
		{
			get{return this.descriptor;}
		}

		public virtual int MaxLength
		{
			get
			{
				return colMeta.maxSize;
			}

		}

		public virtual string Name
		{
			get
			{
				if ((colMeta.name == null) || (colMeta.name.Length == 0))
				{
					// Unnamed columns get a positional name: colIdx 3 with an empty name gives
					// "column3".
					return "column" + colIdx;
				}
				else
				{
					return colMeta.name;
				}
			}

		}

		public virtual int Precision
		{
			get
			{
				return colMeta.precision;
			}

		}

		public virtual int Scale
		{
			get
			{
				return colMeta.scale;
			}

		}

		public virtual int SqlType
		{
			get
			{
				return sqlType;
			}

		}
		
		public virtual bool Nullable
		{
			get
			{
				return isNullable;
			}

		}

		public virtual void reset()
		{
			colMeta = null;
		}
		
		public virtual void set_Renamed(int colIdx, TbColumnDesc colMeta)
		{
			this.colMeta = colMeta;
			this.colIdx = colIdx;

			// Data type 16 skips DataType.getSqlType and gets sqlType -1.
			if (colMeta.dataType == 16)
			{
				sqlType = -1;
			}
			else
			{
				// Only 0 passes false as the last argument; 1, 2 and every other value pass true.
				switch (mapDateToTimestamp)
				{
					case 0:
						sqlType = DataType.getSqlType(colMeta.dataType, colMeta.precision, colMeta.scale, false);
						break;
					case 1:
					case 2:
						sqlType = DataType.getSqlType(colMeta.dataType, colMeta.precision, colMeta.scale, true);
						break;
					default:
						sqlType = DataType.getSqlType(colMeta.dataType, colMeta.precision, colMeta.scale, true);
						break;
				}
			}
			// Nullability comes from bit 0 of the descriptor's etcMeta bitmap.
			isNullable = ixnefen.util.TbCommon.getBitmapAt(0, colMeta.etcMeta);
		}

		public void set(int colIdx, ixnefen.msg.TbColumnDesc colMeta, TbTypeDescriptor descriptor)
		{
			set_Renamed(colIdx, colMeta);

			// set_Renamed does not touch the descriptor, so calling it alone leaves any earlier
			// descriptor in place.
			this.descriptor = descriptor;
		}
	}
}
