/*
 * Holds one fetched row as per-column offsets and lengths into a shared raw byte buffer.
 * buildRowData parses the length-prefixed column layout, the getters read it back using 1-based
 * column indexes, and duplicate or setUpdatedColumn replace entries.
 */
using System;
using ixnefen.err;

namespace ixnefen.data
{
	public class Row
	{
		private int columnCount;
		private int[] columnOffset, columnLength, columnLengthQuotient;
		private Object[] rowChunk;

		public Row()
		{
		}

		public Row(int count)
		{
			columnCount = count;
			columnOffset = new int[count];
			columnLength = new int[count];
			columnLengthQuotient = new int[count];
			rowChunk = new Object[count];
		}

		/// <summary>
		/// Skips a 3-byte header, then reads each column's length prefix. The prefix is one byte,
		/// or, when that byte exceeds 250, a 2-byte length that follows it. A prefix of 5 consumes
		/// 1 byte plus 5 data bytes. Returns the total number of bytes consumed from offset.
		/// </summary>
		public virtual int buildRowData(sbyte[] rawBytes, int offset, Column[] cols)
		{
			int dataOffset = offset + 3;

			for(int i = 0; i < columnCount; ++i)
			{
				int dataLength = ixnefen.util.TbCommon.bytes2Int(rawBytes, dataOffset, 1);
				if(dataLength > 250)
				{
					dataLength = ixnefen.util.TbCommon.bytes2Int(rawBytes, dataOffset + 1, 2);
					dataOffset += 3;
				}
				else
				{
					dataOffset++;
				}

				rowChunk[i] = rawBytes;
				// For data type 1 with data, the span is widened back one byte so it starts on the
				// last prefix byte. That byte is the one-byte length, or after a 3-byte prefix the
				// low byte of the 2-byte length.
				if(dataLength > 0 && cols[i].getDataType == 1)
				{
					columnOffset[i] = dataOffset - 1;
					columnLength[i] = dataLength + 1;
				}
				else
				{
					columnOffset[i] = dataOffset;
					columnLength[i] = dataLength;
				}

				// Negative lengths advance nothing, and isNull treats them, as well as zero, as
				// null.
				dataOffset += dataLength < 0 ? 0 : dataLength;
			}

			return dataOffset - offset;
		}

		public virtual void close()
		{
			columnCount = 0;
			columnOffset = null;
			columnLength = null;
			columnLengthQuotient = null;
			rowChunk = null;
		}

		/// <summary>
		/// Copies entries by position and reuses existing arrays, so any array already allocated
		/// must hold at least the source's column count. rowChunk entries are copied as references,
		/// not as byte copies.
		/// </summary>
		public virtual void duplicate(Row srcRow)
		{
			columnCount = srcRow.columnCount;

			if(columnLength == null)
			{
				columnLength = new int[columnCount];
			}
			Array.Copy(srcRow.columnLength, 0, columnLength, 0, columnCount);

			if(columnLengthQuotient == null)
			{
				columnLengthQuotient = new int[columnCount];
			}
			Array.Copy(srcRow.columnLengthQuotient, 0, columnLengthQuotient, 0, columnCount);

			if(columnOffset == null)
			{
				columnOffset = new int[columnCount];
			}
			Array.Copy(srcRow.columnOffset, 0, columnOffset, 0, columnCount);

			if(rowChunk == null)
			{
				rowChunk = new Object[columnCount];
			}
			Array.Copy(srcRow.rowChunk, 0, rowChunk, 0, columnCount);
		}

		public virtual int getColumnLength(int colIndex)
		{
			return columnLength[colIndex - 1];
		}

		public virtual int getColumnLengthQuotient(int colIndex)
		{
			return columnLengthQuotient[colIndex - 1];
		}

		public virtual int getColumnOffset(int colIndex)
		{
			return columnOffset[colIndex - 1];
		}

		/// <summary>
		/// Returns a fresh copy of the column's slice, sized by its stored length.
		/// </summary>
		public virtual sbyte[] getRawBytes(int colIndex)
		{
			sbyte[] rBytes = new sbyte[(columnLength[colIndex - 1])];
			sbyte[] temp = ((sbyte[]) rowChunk[colIndex - 1]);
			if(temp != null)
			{
				Array.Copy(temp, columnOffset[colIndex - 1], rBytes, 0, (columnLength[colIndex - 1]));
			}
			else
			{
				throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL, temp.ToString());
			}
			return rBytes;
		}

		public virtual int ColCnt
		{
			get
			{
				return columnCount;
			}
		}

		public virtual Object getRowChunk(int colIndex)
		{
			return rowChunk[colIndex - 1];
		}

		public virtual bool isNull(int colIndex)
		{
			return columnLength[colIndex - 1] <= 0;
		}

		public virtual void setUpdatedColumn(int i, int length, Object data)
		{
			if(rowChunk == null)
			{
				rowChunk = new Object[columnCount];
			}
			columnOffset[i - 1] = 0;
			columnLength[i - 1] = length;
			rowChunk[i - 1] = data;
		}
	}

}
