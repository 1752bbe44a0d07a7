using System;

namespace ixnefen.data
{
	/// <summary>
	/// A point in time with nanosecond precision (DATE part and nanoseconds).
	/// </summary>
	public class TbTimestamp
	{
		private DateTime dateTime;
		private int nanos;

		public TbTimestamp(DateTime dateTime, int nanos)
		{
			this.dateTime = dateTime;
			this.nanos = nanos;
		}

		public virtual DateTime DateTime
		{
			get
			{
				return dateTime;
			}
		}

		public virtual int Nanos
		{
			get
			{
				return nanos;
			}
		}
	}
}
