/*
 * Growable byte buffer: rawBytes is the storage, curSize its capacity and curDataSize the write
 * position. The copy and put methods grow it on demand, then advance the position.
 */
using System;

namespace ixnefen.data
{
	public class StreamBuffer
	{
		public virtual int CurDataSize
		{
			get
			{
				return curDataSize;
			}
			set
			{
				this.curDataSize = value;
			}
		}
		private sbyte[] rawBytes;
		private int initSize;
		private int curSize;
		private int curDataSize;
		public virtual sbyte[] RawBytes
		{
			get
			{
				return rawBytes;
			}
		}

		public virtual int Remained
		{
			get
			{
				return curSize - curDataSize;
			}
		}

		public virtual int Size
		{
			get
			{
				return curSize;
			}
		}

		public StreamBuffer(int size)
		{
			rawBytes = new sbyte[size];
			initSize = size;
			curSize = size;
			curDataSize = 0;
		}

		public virtual void copyMultiBytes(int size, int dataStartOffset, sbyte[] data)
		{
			makeBufferAvailable(size);
			Array.Copy(data, dataStartOffset, rawBytes, curDataSize, size);
			moveOffset(size);
		}

		public virtual void copySingleByte(sbyte data)
		{
			makeBufferAvailable(1);
			rawBytes[curDataSize++] = data;
		}

		public virtual void delete()
		{
			initSize = 0;
			reset();
		}

		/// <summary>
		/// Grows to len + curSize when len exceeds the capacity, otherwise doubles. Capacity 8 with
		/// len 20 gives 28, and with len 3 gives 16. Only the bytes up to curDataSize are kept.
		/// </summary>
		public virtual void growDoubleUp(int len)
		{
			int newSize = (len > curSize ? len + curSize : curSize * 2);
			sbyte[] old = rawBytes;
			rawBytes = new sbyte[newSize];
			Array.Copy(old, 0, rawBytes, 0, curDataSize);
			curSize = newSize;
		}

		public virtual void init()
		{
			curDataSize = 0;
			if(rawBytes == null)
			{
				resize(curSize);
			}
		}

		/// <summary>
		/// Replaces the array only when size exceeds the capacity. Otherwise it keeps the array and
		/// rewinds the position.
		/// </summary>
		public virtual void init(int size)
		{
			if(curSize < size)
			{
				resize(size);
			}
			else
			{
				init();
			}
		}

		/// <summary>
		/// A single growth is always enough while curDataSize stays within curSize, since either
		/// branch yields at least curDataSize + len.
		/// </summary>
		public virtual void makeBufferAvailable(int len)
		{
			if(curDataSize + len > curSize)
			{
				growDoubleUp(len);
			}
		}

		public virtual void moveOffset(int offset)
		{
			curDataSize += offset;
		}

		public virtual void putData(int size, sbyte ch)
		{
			makeBufferAvailable(size);
			for(int i = 0; i < size; i++)
			{
				rawBytes[curDataSize + i] = ch;
			}
			moveOffset(size);
		}

		public virtual void reset()
		{
			rawBytes = null;
			curSize = 0;
			curDataSize = 0;
		}

		/// <summary>
		/// Replaces the storage, discarding any buffered data and resetting the position to zero.
		/// </summary>
		public virtual void resize(int size)
		{
			rawBytes = new sbyte[size];
			curSize = size;
			curDataSize = 0;
		}
	}

}
