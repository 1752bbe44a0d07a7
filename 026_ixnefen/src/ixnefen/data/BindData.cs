/*
 * Keeps one BindItem per parameter position in an array, plus a count of deferred parameters. The
 * set methods mark an item as input, output or deferred after checkParameterIndex validates the
 * position. Deferred literals can be inserted or removed, which shifts later items, and the array
 * can be grown, shrunk, copied or cleared.
 */
namespace ixnefen.data
{
	
	public class BindData
	{
		protected internal BindItem[] bindItems;
		protected internal int deferredParamCnt;
		
		public virtual BindItem[] BindItems
		{
			get
			{
				return bindItems;
			}
			
		}
		public virtual int DFRParameterCnt
		{
			get
			{
				return deferredParamCnt;
			}
			
		}
		/// <summary>
		/// Counts only items with both flags set, and each such item is also counted by
		/// InParameterCnt and OutParameterCnt.
		/// </summary>
		public virtual int InOutParameterCnt
		{
			get
			{
				int count = 0;
				
				for (int idx = 0; idx < bindItems.Length; idx++)
				{
					if ((bindItems[idx].OUTParameter) && (bindItems[idx].INParameter))
					{
						count++;
					}
				}
				
				return count;
			}
			
		}
		public virtual int InParameterCnt
		{
			get
			{
				int count = 0;
				
				for (int idx = 0; idx < bindItems.Length; idx++)
				{
					if (bindItems[idx].INParameter)
					{
						count++;
					}
				}
				
				return count;
			}
			
		}
		public virtual int OutParameterCnt
		{
			get
			{
				int count = 0;
				
				for (int idx = 0; idx < bindItems.Length; idx++)
				{
					if (bindItems[idx].OUTParameter)
					{
						count++;
					}
				}
				
				return count;
			}
			
		}
		public virtual int ParameterCnt
		{
			get
			{
				return bindItems.Length;
			}
			
		}
		
		public BindData()
		{
		}
		
		/// <summary>
		/// A negative count raises the invalid parameter count error; zero gives an empty array.
		/// </summary>
		public BindData(int paramCount)
		{
			if (paramCount < 0) {
				throw ixnefen.err.TbError.newSQLException(ixnefen.err.TbError.INTERNAL_MU_INVALID_PARAMETER_COUNT);
			}
			
			if (bindItems == null) {
				initialize(paramCount);
			}
		}
		
		private void checkParameterIndex(int pos)
		{
			if ((bindItems == null) || (pos < 0) || (pos >= bindItems.Length))
			{
				throw ixnefen.err.TbError.newSQLException(ixnefen.err.TbError.MU_INVALID_COLUMN_INDEX);
			}
		}
		
		public virtual void  clearDFRParameter()
		{
			deferredParamCnt = 0;
		}
		
		/// <summary>
		/// dest is reinitialized with new items, and each source item is cloned into the matching
		/// one, so dest's previous items are dropped.
		/// </summary>
		public virtual void  clone(BindData dest)
		{
			int paramCnt = bindItems.Length;
			
			dest.initialize(paramCnt);
			
			for (int idx = 0; idx < paramCnt; idx++)
			{
				bindItems[idx].clone(dest.bindItems[idx]);
			}
			
			dest.deferredParamCnt = (deferredParamCnt);
		}
		
		public virtual BindItem getBindItem(int pos)
		{
			checkParameterIndex(pos);
			return bindItems[pos];
		}
		
		private void initialize(int paramCount)
		{
			bindItems = new BindItem[paramCount];
			
			for (int idx = 0; idx < paramCount; idx++)
			{
				bindItems[idx] = new BindItem();
			}
		}

		public virtual void  insertDFRLiteral(int pos, int sqlType, int length)
		{
			// The array length stays fixed, so the last item is lost: with 3 items and pos 1, item
			// 2 is dropped, item 1 moves to slot 2 and a new deferred item goes into slot 1.
			for (int idx = bindItems.Length - 1; idx > pos; idx--)
			{
				bindItems[idx] = bindItems[idx - 1];
			}
			
			bindItems[pos] = new BindItem();
			bindItems[pos].set_Renamed(BindItem.DFR, sqlType, length);
			deferredParamCnt++;
		}
		
		public virtual bool isInParameterOn(int pos)
		{
			checkParameterIndex(pos);
			return bindItems[pos].INParameter;
		}
		
		public virtual bool isOutParameterOn(int pos)
		{
			checkParameterIndex(pos);
			return bindItems[pos].OUTParameter;
		}

		/// <summary>
		/// Keeps, in order, every item whose index is not in pos; the new length is only right when
		/// pos lists distinct valid indices.
		/// </summary>
		public virtual void  removeDFRLiteral(int[] pos)
		{
			int newLength = 0;
			int oldLength = bindItems.Length - pos.Length;
			BindItem[] tempParam = bindItems;
			bindItems = new BindItem[oldLength];
			
			for (int idx = 0; idx < tempParam.Length; idx++)
			{
				int cnt = 0;
				for (; cnt < pos.Length; cnt++)
				{
					if (idx == pos[cnt])
					{
						break;
					}
				}
				if (cnt == pos.Length)
				{
					bindItems[newLength++] = tempParam[idx];
				}
			}
		}
		
		public virtual void  reset()
		{
			if (bindItems == null)
			{
				return ;
			}
			// Each item is reset before the array is dropped, and after that getBindItem fails
			// until resize recreates the items.
			for (int idx = 0; idx < bindItems.Length; idx++)
			{
				bindItems[idx].reset();
				bindItems[idx] = null;
			}
			
			bindItems = null;
		}
		
		public virtual void  resize(int paramCount)
		{
			if (bindItems == null)
			{
				initialize(paramCount);
				return ;
			}
			
			// Growing keeps the existing items and appends new ones, shrinking keeps the first
			// paramCount items, and an equal count leaves the array as it is.
			if (paramCount > bindItems.Length)
			{
				BindItem[] tempItems = bindItems;
				
				bindItems = new BindItem[paramCount];
				
				System.Array.Copy(tempItems, 0, bindItems, 0, tempItems.Length);
				
				for (int idx = tempItems.Length; idx < paramCount; idx++)
				{
					bindItems[idx] = new BindItem();
				}
			}
			else if (paramCount < bindItems.Length)
			{
				BindItem[] tempItems = bindItems;
				
				bindItems = new BindItem[paramCount];
				
				System.Array.Copy(tempItems, 0, bindItems, 0, paramCount);
			}
		}
		
		public virtual void reuse()
		{
			if (bindItems == null)
			{
				return ;
			}
			
			for (int idx = 0; idx < bindItems.Length; idx++)
			{
				// Unlike reset, this keeps the array and its items, calls reuse on each one, and
				// clears the deferred count.
				bindItems[idx].reuse();
			}
			
			deferredParamCnt = 0;
		}
		
		public virtual void set_Renamed(BindData source)
		{
			int newCount = source.ParameterCnt;
			if (bindItems == null)
			{
				initialize(newCount);
			}
			else
			{
				reuse();
				resize(newCount);
			}
			
			// Copies item references, so both BindData objects then share the same BindItem
			// objects.
			System.Array.Copy(source.bindItems, 0, bindItems, 0, newCount);
			deferredParamCnt = source.DFRParameterCnt;
		}
		
		public virtual void  setDFRParam(int pos, int sqlType, int length)
		{
			checkParameterIndex(pos);
			bindItems[pos].set_Renamed(BindItem.DFR, sqlType, length);
			// Each call adds one to the deferred count, even when the item at pos was already
			// deferred.
			deferredParamCnt++;
		}
		
		public virtual void  setINParam(int pos, int sqlType, int length)
		{
			checkParameterIndex(pos);
			bindItems[pos].set_Renamed(BindItem.INPUT, sqlType, length);
		}
		
		public virtual void  setOUTParam(int pos, int sqlType)
		{
			checkParameterIndex(pos);
			bindItems[pos].set_Renamed(BindItem.OUTPUT, sqlType);
		}
	}
}
