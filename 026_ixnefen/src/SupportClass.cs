using System;
using System.IO;
using System.Threading;

/// <summary>
/// Helpers for the signed byte arrays (sbyte[]) the driver works with and a few other conversions.
/// </summary>
public class SupportClass
{
	public static long Identity(long literal)
	{
		return literal;
	}

	public static ulong Identity(ulong literal)
	{
		return literal;
	}

	public static byte[] ToByteArray(sbyte[] sbyteArray)
	{
		if (sbyteArray == null)
			return null;
		return ToByteArray(sbyteArray, 0, sbyteArray.Length);
	}

	public static byte[] ToByteArray(sbyte[] sbyteArray, int start, int length)
	{
		if (sbyteArray == null)
			return null;
		byte[] byteArray = new byte[length];
		Buffer.BlockCopy(sbyteArray, start, byteArray, 0, length);
		return byteArray;
	}

	public static sbyte[] ToSByteArray(byte[] byteArray)
	{
		if (byteArray == null)
			return null;
		sbyte[] sbyteArray = new sbyte[byteArray.Length];
		Buffer.BlockCopy(byteArray, 0, sbyteArray, 0, byteArray.Length);
		return sbyteArray;
	}

	/// <summary>
	/// Reads up to count bytes into target from start; returns the count read, -1 at the end of the stream.
	/// </summary>
	public static int ReadInput(Stream sourceStream, sbyte[] target, int start, int count)
	{
		if (target.Length == 0)
			return 0;

		byte[] receiver = new byte[count];
		int bytesRead = sourceStream.Read(receiver, 0, count);

		if (bytesRead == 0)
			return -1;

		Buffer.BlockCopy(receiver, 0, target, start, bytesRead);
		return bytesRead;
	}

	/// <summary>
	/// Copies the chars of sourceString from sourceStart up to (not including) sourceEnd into destinationArray.
	/// </summary>
	public static void GetCharsFromString(string sourceString, int sourceStart, int sourceEnd, char[] destinationArray, int destinationStart)
	{
		sourceString.CopyTo(sourceStart, destinationArray, destinationStart, sourceEnd - sourceStart);
	}

	public static void WriteStackTrace(Exception throwable, TextWriter stream)
	{
		stream.Write(throwable.StackTrace);
		stream.Flush();
	}

	public class ArraySupport
	{
		public static bool Equals(Array array1, Array array2)
		{
			if (array1 == null || array2 == null)
				return array1 == array2;
			if (array1.Length != array2.Length)
				return false;
			for (int i = 0; i < array1.Length; i++)
			{
				if (!Object.Equals(array1.GetValue(i), array2.GetValue(i)))
					return false;
			}
			return true;
		}
	}

	public class ThreadClass
	{
		private Thread threadField;

		public ThreadClass(Thread thread)
		{
			threadField = thread;
		}

		/// <summary>
		/// The name of the thread; a thread without one is named after its managed id.
		/// </summary>
		public string Name
		{
			get
			{
				return threadField.Name ?? ("Thread-" + threadField.ManagedThreadId);
			}
		}

		public static ThreadClass Current()
		{
			return new ThreadClass(Thread.CurrentThread);
		}
	}
}
