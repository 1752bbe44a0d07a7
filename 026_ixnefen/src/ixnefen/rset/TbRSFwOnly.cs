/*
 * Forward-only result set that decodes rows one at a time from the latest fetched chunk into a
 * single reused Row. buildRowTable stores the chunk and advances the fetched-row counters. read
 * lets the base class advance, closes the cursor when that returns false, and otherwise decodes
 * the next row at chunkOffset. Every scrolling method throws.
 */
using ixnefen.err;
using ixnefen.data;
using Brisania.DataAccess.Client;
namespace ixnefen.rset
{
	public class TbRSFwOnly: TbResultSetBase
	{
		override protected internal Row CurrentRow
		{
			get
			{
				checkRowIndex(currentRowIndex);
				
				return row;
			}
			
		}
		private Row row;
		/// <summary>
		/// Byte position in rowChunk of the next row to decode; each new chunk restarts it at 1.
		/// </summary>
		private int chunkOffset;
		/// <summary>
		/// rowsFetchedCnt before the latest chunk; lower indexes are rejected as invalid positions.
		/// </summary>
		protected internal int lastFetchedCnt;
		
		protected internal TbRSFwOnly(BrisaniaCommand stmt, int cursorId, int colCnt, int hiddenColCnt) : base(stmt, cursorId, colCnt, hiddenColCnt)
		{
			currentRowIndex = - 1;

			if (Debug.TRACE)
			{
				Debug.logMethod("TbRSFwOnly", this);
			}
		}
		
		public override void  buildRowTable(int rowCount, sbyte[] chunk)
		{
			chunkOffset = 1;
			
			// Catches int overflow of the running total, e.g. int.MaxValue rows plus 1 wraps
			// negative.
			if (rowsFetchedCnt + rowCount < 0)
			{
				throw TbError.newSQLException(TbError.MU_OVER_MAX_ROW_CNT);
			}
			
			lastFetchedCnt = rowsFetchedCnt;
			rowsFetchedCnt += rowCount;
			currentFetchCount = rowCount;
			// One Row is reused for every row until reset closes it.
			if (row == null)
			{
				row = new Row(columnCount);
			}
			rowChunk = chunk;
		}
		
		private void  checkRowIndex(int rowIndex)
		{
			if (rowIndex < 0)
			{
				throw TbError.newSQLException(TbError.MU_CURSOR_NEXT_NOT_INVOKED);
			}
			// Passing maxRows, or every fetched row once fetching is complete, means exhausted;
			// other indexes outside [lastFetchedCnt, rowsFetchedCnt) are invalid positions.
			if ((stmt.getMaxRows() != 0 && rowIndex >= stmt.getMaxRows()) || (rowIndex >= rowsFetchedCnt && fetchComplete))
			{
				throw TbError.newSQLException(TbError.MU_RSET_EXHAUSTED);
			}
			if (rowIndex < lastFetchedCnt || (stmt.getMaxRows() != 0 && rowIndex >= stmt.getMaxRows()) || rowIndex >= rowsFetchedCnt)
			{
				throw TbError.newSQLException(TbError.MU_INVALID_CURSOR_POSITION);
			}
		}

		public override bool read()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbRSFwOnly.next", this);
			}
			
			if (!base.read())
			{
				closeCursor();
				return false;
			}

			// buildRowData returns the bytes it consumed, moving the offset to the next row.
			chunkOffset += row.buildRowData(rowChunk, chunkOffset, cols);
			return true;
		}
		
		protected internal override void  removeCurrentRow()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbRSFwOnly.removeCurrentRow", this);
			}
		}
		
		public override void  reset()
		{
			base.reset();
			
			if (row != null)
			{
				row.close();
				row = null;
			}
		}
		
		/// <summary>
		/// Positioning methods throw because this cursor only moves forward.
		/// </summary>
		public virtual bool absolute(int row)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
		
		public virtual void  afterLast()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
		
		public virtual void  beforeFirst()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
		
		public virtual bool first()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
		
		public virtual bool isLast()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
		
		public virtual bool last()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
		
		public virtual bool previous()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
		
		public virtual bool relative(int rows)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_SCROLLABLE_RSET);
		}
	}
}
