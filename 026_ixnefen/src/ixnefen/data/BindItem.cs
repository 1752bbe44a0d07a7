/*
 * Records how one bind parameter is used: its direction, SQL type, length and, for output, column
 * metadata. The first two set_Renamed overloads merge the direction through setParamMode, the
 * metadata overload forces output, and reset and reuse clear the item for another binding.
 */
using ixnefen.msg;

namespace ixnefen.data
{	/// <summary> 
	/// Class for set and get value to bind data
	/// 
	/// </summary>
	public class BindItem
	{
		public const int INPUT = 1;
		public const int OUTPUT = 2;
		public const int INOUT = 4;
		public const int DFR = 8;

		public virtual ixnefen.msg.TbColumnDesc[] ColMeta
		{
			get
			{
				return colMeta;
			}
			
		}
		public virtual int SQLType
		{
			get
			{
				return sqlType;
			}
			
		}
		public virtual int Length
		{
			get
			{
				return length;
			}
			
		}
		public virtual bool DFRParameter
		{
			get
			{
				return paramMode == DFR;
			}
			
		}
		public virtual bool INOUTParameter
		{
			get
			{
				return paramMode == INOUT;
			}
			
		}
		public virtual bool INParameter
		{
			get
			{
				// INOUT counts as input too, so an item set INPUT and then OUTPUT reports both
				// INParameter and OUTParameter.
				return (paramMode == INPUT) || (paramMode == INOUT);
			}
			
		}
		public virtual bool OUTParameter
		{
			get
			{
				return (paramMode == OUTPUT) || (paramMode == INOUT);
			}
			
		}
		
		private ixnefen.msg.TbColumnDesc[] colMeta;
		
		private TbTypeDescriptor typeDesc;
		
		private int paramMode;
		private int sqlType;
		private int length;
		
		
		public BindItem()
		{
		}
		
		public virtual void clone(BindItem dest)
		{
			// Copies only mode, type and length; the metadata array and type descriptor are not
			// carried to dest.
			dest.paramMode = (paramMode);
			dest.sqlType = (sqlType);
			dest.length = (length);
		}
		
		public virtual int getParamMode()
		{
			return paramMode;
		}
		
		public virtual void reset()
		{
			if (colMeta != null)
			{
				for (int idx = 0; idx < colMeta.Length; idx++)
				{
					colMeta[idx] = null;
				}
				
				colMeta = null;
			}
		}
		
		public virtual void reuse()
		{
			// Unlike reset, this also zeroes mode and SQL type, so the next set_Renamed does not
			// merge with an old direction; length keeps its value.
			paramMode = 0;
			sqlType = 0;
			if (colMeta != null)
			{
				for (int idx = 0; idx < colMeta.Length; idx++)
				{
					colMeta[idx] = null;
				}
				colMeta = null;
			}
		}
		
		public virtual void set_Renamed(int kind, int sqlType)
		{
			setParamMode(kind);
			this.sqlType = sqlType;
		}
		
		public virtual void set_Renamed(int kind, int sqlType, int length)
		{
			setParamMode(kind);
			this.sqlType = sqlType;
			this.length = length;
		}
		
		public virtual void set_Renamed(int sqlType, int length, TbColumnDesc[] colMeta)
		{
			// This overload replaces any earlier direction with OUTPUT instead of merging.
			paramMode = OUTPUT;
			this.sqlType = sqlType;
			this.length = length;
			this.colMeta = colMeta;
		}

		private void  setParamMode(int mode)
		{
			// The opposite direction on an item already bound one way combines them, e.g. INPUT
			// then OUTPUT gives INOUT (4); any other pair, such as INOUT then INPUT, overwrites.
			if ((paramMode == INPUT && mode == OUTPUT) || (paramMode == OUTPUT && mode == INPUT))
			{
				paramMode = INOUT;
				return ;
			}
			paramMode = mode;
		}
		
		public TbTypeDescriptor getTypeDescriptor() {
	        return this.typeDesc;
	    }
	}
}
