using ixnefen.data;

namespace ixnefen.rset
{
	/// <summary>
	/// Base of the result sets the server sends: the column meta data,
	/// the row chunks read from the stream and the row cursor.
	/// </summary>
	public abstract class TbResultSet
	{
		protected internal RsetType rsetType;
		protected internal int rowsFetchedCnt;
		protected internal bool haveLocator;

		protected internal TbResultSet(RsetType rsetType)
		{
			this.rsetType = rsetType;
		}

		public virtual RsetType RsetType
		{
			get
			{
				return rsetType;
			}
		}

		/* a column holds a LOB locator: the cursor stays open on the server */
		public virtual bool HaveLocator
		{
			get
			{
				return haveLocator;
			}
			set
			{
				haveLocator = value;
			}
		}

		public abstract Column[] Cols { get; }

		/* rows received from the server: their count and the raw chunk holding them */
		public abstract void buildRowTable(int rowCount, sbyte[] chunk);
		public abstract sbyte[] getRowChunk(int size);
		public abstract void setFetchCompleted(int bitmap);

		public abstract bool read();
		public abstract void close();

		public virtual void reset()
		{
			rowsFetchedCnt = 0;
			haveLocator = false;
		}

		internal abstract void checkColumnIndex(int index);
		public abstract int getBeginColumIndex();
		public abstract int getColumnCount();
		protected internal abstract int getColumnDataType(int i);
		protected internal abstract int getColumnMaxLength(int i);
		protected internal abstract string getColumnName(int i);
		protected internal abstract bool getColumnNullable(int i);
		protected internal abstract int getColumnPrecision(int i);
		protected internal abstract int getColumnScale(int i);
		protected internal abstract int getColumnSqlType(int i);

		public abstract void updateTbTimestamp(int i, TbTimestamp x);
		public abstract void updateTbTimestamp(string label, TbTimestamp x);
	}
}
