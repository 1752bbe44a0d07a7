/*
 * Provides static tracing for the driver. The static constructor reads TDPNET_LOG_LVL to set the
 * TRACE or FATAL flags. If TDPNET_LOG_PATH is also set, it opens an append-mode log file named
 * from the process id and the current minute, then writes a banner. The public log methods format
 * method calls, return values, messages and exception stack traces, take the shared lock, and pass
 * the text to print. print prefixes the time and managed thread id, rolls the file over when it
 * would pass MAX_LOG_FILE_LENGTH, and flushes after every write. The hex helpers dump byte arrays
 * as 16-byte rows with a column of printable characters.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Brisania.DataAccess;
using ixnefen.util;

namespace ixnefen
{
	/// <summary>
	/// Various static methods for debugging purpose.
	/// </summary>
	public class Debug
	{
		/// <summary>
		/// Set only by the static constructor from TDPNET_LOG_LVL; both are public and writable, so
		/// they can also be changed at runtime.
		/// </summary>
		public static bool FATAL = false;
		public static bool TRACE = false;

		// For debug
		public const bool NETWORK = false;
		public const bool CONNECTION = true;
		
		// For log
		private const int CAT_METHOD = 0;
		private const int CAT_RETURN = 1;
		private const int CAT_MSG = 2;

		/// <summary>
		/// Assigned lazily on the first TimeString read.
		/// </summary>
		private static string dateFormatStr = null;
		/// <summary>
		/// Null means logging is off: print returns at once, so every log call becomes a no-op.
		/// </summary>
		private static StreamWriter lw = null;
		private static string logFileName = null;
		/// <summary>
		/// Suffix for rolled-over files; the first rename appends "_0", the next "_1", and so on.
		/// </summary>
		private static int logIndex = 0;
		private static readonly long MAX_LOG_FILE_LENGTH = DriverConstants.GIGA; // 1G
		/// <summary>
		/// Serializes all writes; every caller of print holds this lock, so lines from different
		/// threads never interleave.
		/// </summary>
		private static object LOCK = new object();
		
		static Debug()
		{
			string level = Environment.GetEnvironmentVariable("TDPNET_LOG_LVL");
			if (String.IsNullOrEmpty(level))
				return;

			// The match ignores case and surrounding spaces, so " trace " enables TRACE; any other
			// value leaves both flags unchanged, but the file is still opened below.
			if (String.Equals(level.Trim().ToUpper(), "TRACE"))
				TRACE = true;
			else if (String.Equals(level.Trim().ToUpper(), "FATAL"))
			{	
				TRACE = false;
				FATAL = true;
			}
			
			if (logFileName == null)
			{
				int procId = Process.GetCurrentProcess().Id;
				string logPath = Environment.GetEnvironmentVariable("TDPNET_LOG_PATH");
				// With no path, lw stays null and nothing is ever written, even when TRACE is set.
				if (string.IsNullOrEmpty(logPath))
					return;
				
				// For process 1234 the name is "tdpnet_1234_" plus a twelve-digit minute stamp and
				// ".log".
				logFileName = Path.Combine(logPath, "tdpnet_" + procId + "_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".log");
			}

			if (lw == null)
			{
				try
				{
					// Opens in append mode, so a second start with the same name adds to the file
					// instead of truncating it.
					lw = new StreamWriter(logFileName, true);
					StringBuilder buffer = new StringBuilder();

					buffer.Append("********************************************************************************\n");
					buffer.Append("*\n");
					buffer.Append("* " + DriverConstants.BRAND_NAME + " TDP.NET Trace Log\n");
					buffer.Append("* Driver version : " + DriverConstants.JDBC_MAJOR + "." + DriverConstants.JDBC_MINOR + "   (Rev." + DriverConstants.JDBC_REVISION + ")\n");
					buffer.Append("* Trace is started on " + TimeString + "\n");
					buffer.Append("*\n");

					buffer.Append("********************************************************************************\n");
					string userProfile = Environment.GetEnvironmentVariable("userprofile");
					char fileSep = Path.DirectorySeparatorChar;
					fileSep.ToString();
					lw.Write(buffer.ToString());
					lw.Flush();
				}
				catch (Exception e)
				{
					// The error goes to the console and is not rethrown, so a bad path cannot
					// break type initialization; lw may remain null.
					Console.WriteLine(e.ToString());
				}
			}
		}

		/// <summary>
		/// A writer assigned here receives later output, but rollover in print still renames and
		/// reopens logFileName.
		/// </summary>
		public static StreamWriter LogWriter
		{
			get { return Debug.lw; }
			set { Debug.lw = value; }
		}

		private static string TimeString
		{
			get
			{
				if (dateFormatStr == null)
				{
					dateFormatStr = "HH:mm:ss.fff";
				}

				string nowString = System.DateTime.Now.ToString(dateFormatStr);
				// Pads shorter outputs with zeros so the stamp is 12 characters; "10:02:03.4" (10
				// characters) becomes "10:02:03.400".
				if (nowString.Length == 9)
				{
					return nowString + "000";
				}
				else if (nowString.Length == 10)
				{
					return nowString + "00";
				}
				else if (nowString.Length == 11)
				{
					return nowString + "0";
				}
				else
				{
					return nowString;
				}
			}
		}

		private static String UniqueNumber
		{
			get
			{
				String id = Convert.ToString(
					TbRandom.nextInt(0x10000)
					, 16
					).ToUpper();

				// Left-pads the uppercase hex text to four characters, so 0xA3 gives "00A3".
				if (id.Length == 1)
					return "000" + id;
				else if (id.Length == 2)
					return "00" + id;
				else if (id.Length == 3)
					return "0" + id;
				else
					return id;
			}
		}

		/// <summary>
		/// Util method to convert byte to String(for printing purpose)
		/// </summary>
		/// <param name="b">byte to convert</param>
		/// <returns>if the byte is between 32-125, Ascii Char corresponding to the byte is returned, otherwise '.'</returns>
		private static String byteToString(sbyte b)
		{
			// Because the input is an sbyte, bytes 0x80 and above are negative and print as '.';
			// the range stops at 0x7D, so '~' (0x7E) also prints as '.'.
			return ((b >= 0x20 && b <= 0x7d) ? Convert.ToString((char)b) : ".");
		}

		public static string getHexFromBytes(sbyte[] bytes)
		{
			// A null array passes length 0, and the overload then returns null.
			return getHexFromBytes(bytes, (bytes == null ? 0 : bytes.Length));
		}

		private static string getHexFromBytes(sbyte[] bytes, int maxLength)
		{
			StringBuilder buffer = new StringBuilder(128);
			if (bytes == null || maxLength < 0)
			{
				return null;
			}

			// A maxLength larger than the array is clamped, so at most bytes.Length bytes are
			// dumped.
			int len = Math.Min(bytes.Length, maxLength);

			StringBuilder charBuffer = new StringBuilder(16);

			for (int i = 0; i < len; ++i)
			{
				// Masking with 0xff turns sbyte -1 into 255, which formats as "ff".
				buffer.Append(hexFormat(bytes[i] & 0xff));
				buffer.Append(" ");
				charBuffer.Append(byteToString(bytes[i]));

				// A row ends after every 16th byte or at the last byte. A short final row gets
				// three spaces per missing byte so its character column lines up: with 5 bytes, j
				// runs from 4 to 14, which pads 11 slots.
				if (((i % 16) == 15) || (i == len - 1))
				{
					buffer.Append("  ");
					if (i == len - 1)
					{
						for (int j = i % 16; j < 15; ++j)
							buffer.Append("   ");
					}
					buffer.Append("; ").Append(charBuffer.ToString());
					buffer.Append("\n");
					// Clears the character column for the next row.
					charBuffer.Length = 0;
				}
			}
			return buffer.ToString();
		}

		public static string getHexFromBytes(sbyte[] bytes, int offset, int len)
		{
			sbyte[] newbytes = new sbyte[len];
			// Copies the slice first; Array.Copy throws if offset or len falls outside the array.
			System.Array.Copy(bytes, offset, newbytes, 0, len);
			return getHexFromBytes(newbytes, len);
		}

		private static string hexFormat(int i)
		{
			// Produces lowercase hex, left-padded to two digits (10 gives "0a").
			string ret = Convert.ToString(i, 16);
			if (ret.Length == 1)
				ret = "0" + ret;
			return ret;
		}

		public static void log(string msg)
		{
			lock (LOCK)
			{
				// print adds no line break, so each caller appends its own.
				print(CAT_MSG, msg + "\n");
			}
		}

		public static void logMethod(string type, string method, params object[] args)
		{
			// Joins the parts, so ("Conn", "open", x) logs "Conn.open(\"x\")".
			logMethod(type + "." + method, args);
		}

		public static void logMethod(string methodName, params object[] args)
		{
			lock (LOCK)
			{
				StringBuilder buffer = new StringBuilder(1024);
				buffer.Append(methodName + "(");
				// args is null only when a caller passes null explicitly; the line then logs as
				// "name()".
				if (args == null)
				{
					buffer.Append(")\n");
					print(CAT_METHOD, buffer.ToString());
					return;
				}

				for (int i = 0; i < args.Length; ++i)
				{
					// Non-null arguments are quoted and nulls are not: ("a", null, 5) logs
					// name("a", null, "5").
					if (args[i] != null)
						buffer.Append("\"" + args[i].ToString() + "\"");
					else
						buffer.Append("null");
					if (i < args.Length - 1)
					{
						buffer.Append(", ");
					}
				}
				buffer.Append(")\n");
				print(CAT_METHOD, buffer.ToString());
			}
		}

		public static void logMethod(string methodName, string[] names, object[] args)
		{
			lock (LOCK)
			{
				StringBuilder buffer = new StringBuilder(1024);
				buffer.Append(methodName + "(");
				if (args == null)
				{
					buffer.Append(")\n");
					print(CAT_METHOD, buffer.ToString());
					return;
				}

				for (int i = 0; i < args.Length; ++i)
				{
					// Unlike the params overload, this one writes argument values without quotes.
					if (args[i] != null)
						buffer.Append(args[i].ToString());
					else
						buffer.Append("null");
					if (i < args.Length - 1)
					{
						buffer.Append(", ");
					}
				}
				buffer.Append(")\n");
				print(CAT_METHOD, buffer.ToString());
			}
		}

		public static void logReturn(string methodName, object returnValue)
		{
			lock (LOCK)
			{
				// A null return value concatenates as empty text, so the line reads "m() returns "
				// followed by a line break.
				print(CAT_RETURN, methodName + "() returns " + ((returnValue != null) ? returnValue.ToString() : null) + "\n");
			}
		}

		public static void logThrowable(System.Exception t)
		{
			if (t == null)
				return;

			// The trace text is built before taking the lock, so the time spent holding it stays
			// short.
			string s = getPrintStackTraceString(t);
			lock (LOCK)
			{
				print(CAT_MSG, s + "\n");
			}
		}

		public static string getPrintStackTraceString(System.Exception t)
		{
			System.IO.MemoryStream ms = new MemoryStream();
			System.IO.StreamWriter sw = new StreamWriter(ms);

			SupportClass.WriteStackTrace(t, sw);

			char[] buf;
			// Copies the stream's bytes into chars one for one, taking only ms.Length bytes of the
			// internal buffer.
			byte[] data = ms.GetBuffer();
			buf = new char[ms.Length];
			System.Array.Copy(data, 0, buf, 0, buf.Length);
			return new String(buf);
		}

		private static void print(int cat, string msg)
		{
			if (lw == null)
				return;

			StringBuilder buffer = new StringBuilder(msg.Length + 64);

			buffer.Append(TimeString);
			Thread ct = System.Threading.Thread.CurrentThread;
			if (ct != null)
			{
				buffer.Append(" [")
					.Append(ct.ManagedThreadId.ToString())
					.Append("] ");
			}
			buffer.Append(msg);
			// A new FileInfo on each call reads the current size on disk; that size is accurate
			// because every write is flushed.
			FileInfo info = (logFileName != null) ? new FileInfo(logFileName) : null;

			// Rollover closes the writer, renames the file to name_N, and reopens the name in
			// truncate mode. An IOException is swallowed, and logIndex advances only if the rename
			// succeeded.
			if (info != null && (info.Length + buffer.Length) > MAX_LOG_FILE_LENGTH)
			{
				try
				{
					lw.Close();
					File.Move(logFileName, logFileName + "_" + logIndex.ToString());
					logIndex++;
					lw = new StreamWriter(logFileName, false);
				}
				catch (IOException)
				{
				}
			}

			if (lw.BaseStream.CanWrite)
			{
				lw.Write(buffer.ToString());
				lw.Flush();
			}
		}
	}
}
