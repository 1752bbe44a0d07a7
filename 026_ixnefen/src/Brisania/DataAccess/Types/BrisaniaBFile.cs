/*
 * Exposes a database BFILE, named by a directory and a file name, as a System.IO.Stream tied to a
 * BrisaniaConnection. Each member writes a trace entry when Debug.TRACE is set. Apart from that,
 * it only reads or stores a private field or returns a fixed result, and no member here calls the
 * connection or touches a file. The capability flags, Length, FileExists, IsEmpty, IsNull, IsOpen
 * and Value read fields that nothing in the class assigns, so they report false, 0 or null.
 * DirectoryName, FileName and Position keep whatever the caller last set.
 */
namespace Brisania.DataAccess.Types
{
	using System;
	using System.IO;
	using System.Data.Common;
	using System.Reflection;

	using Brisania.DataAccess.Client;

	using ixnefen;

	/// <summary>
	/// Represents a BFILE value of the database as a stream.
	/// </summary>
	public sealed class BrisaniaBFile : Stream, ICloneable, INullable
	{		
		/// <summary>
		/// The con argument is not stored in the connection field, so Connection reads null on an
		/// instance built this way.
		/// </summary>
		public BrisaniaBFile(BrisaniaConnection con)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}

		/// <summary>
		/// directoryName and fileName are not copied into the fields; a caller needs the
		/// DirectoryName and FileName setters for those properties to return anything but null.
		/// </summary>
		public BrisaniaBFile(BrisaniaConnection con, string directoryName, string fileName)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}

		//
		// properties
		// 

		public override bool CanRead
		{
			get
			{
				// The if short-circuits, so the reflection call only runs when tracing is on.
				// Inside a getter, MethodInfo.GetCurrentMethod reports the accessor itself, such
				// as get_CanRead, so trace lines show accessor names.
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return canRead;
			}
		}

		public override bool CanSeek
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return canSeek;
			}
		}

		public override bool CanWrite
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return canWrite;
			}
		}

		/// <summary>
		/// Connection Instance
		/// </summary>
		public BrisaniaConnection Connection
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return connection;
			}
		}

		/// <remarks>Use the DirectoryName property to get or set the directory name in which the file is located.</remarks>
		public string DirectoryName
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return directoryName;
			}

			set
			{
				// No check is made on the value: null or empty names are stored as given.
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				directoryName = value;
			}
		}

		public bool FileExists
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return fileExists;
			}
		}

		/// <remarks>Use the FileName property to get or set the file name.</remarks>
		public string FileName
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return fileName;
			}

			set
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				fileName = value;
			}
		}

		public bool IsEmpty
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return isEmpty;
			}
		}

		public bool IsNull
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return isNull;
			}
		}

		public bool IsOpen
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return isOpen;
			}
		}

		public override long Length
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return length;
			}
		}

		public override long Position
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				return position;
			}

			set
			{
				// The setter name logged here is set_Position, which is how trace output tells it
				// apart from the getter.
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				// Stores the value with no range check against Length or MaxSize, so a negative
				// position or one past the end is kept; Seek and Read do not consult it.
				position = value;
			}
		}

		/// <remarks>Use the Value property to get the contents of the BFILE.</remarks>
		public byte[] Value
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

				// Returns the field array itself, not a copy, so a caller holding it shares it
				// with this object.
				return value;
			}
		}

		public Object Clone()
		{
			// The clone is built from Connection alone; directory, file name, position and the
			// other fields are not carried over, so it starts with the defaults of a fresh
			// instance.
			return new BrisaniaBFile(this.Connection);
		}

		public override void Close()
		{
			// Does not call base.Close, so Stream's own path from Close into Dispose(bool) is not
			// taken when this object is closed.
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}

		public void CloseFile()
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}

		public int Compare(long src_offset, BrisaniaBFile obj, long dst_offset, long amount)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			// Returns 0 for every input, without reading obj or the offsets, so obj may also be
			// null.
			return 0;
		}

		public long CopyTo(BrisaniaBlob obj)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return 0;
		}

		public long CopyTo(BrisaniaClob obj)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return 0;
		}

		public long CopyTo(BrisaniaBlob obj, long dst_offset)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return 0;
		}

		public long CopyTo(BrisaniaClob obj, long dst_offset)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return 0;
		}

		public long CopyTo(long src_offset, BrisaniaBlob obj, long dst_offset, long amount)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return 0;
		}

		/// <summary>
		/// Here amount comes before dst_offset, unlike the BrisaniaBlob overload above, which takes
		/// dst_offset before amount; callers passing arguments by position must follow each
		/// signature.
		/// </summary>
		public long CopyTo(long src_offset, BrisaniaClob obj, long amount, long dst_offset)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return 0;
		}

		/// <summary>
		/// This public method hides Stream.Dispose(). Called through a BrisaniaBFile reference it
		/// does nothing, while through a Stream reference Stream.Dispose runs instead and calls the
		/// overridden Close.
		/// </summary>
		public void Dispose()
		{
		}

		protected override void Dispose(bool disposing)
		{
		}

		public override void Flush()
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}

		public bool IsEqual(BrisaniaBFile obj)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return false;
		}

		public void OpenFile()
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			// Returns 0, which Stream callers take as end of stream, and leaves buffer unchanged.
			return 0;
		}

		public long Search(byte[] val, long offset, long nth)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			return 0;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);

			// Returns 0 whatever offset and origin are, and leaves position unchanged.
			return 0;
		}

		public override void SetLength(long newLength)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (Debug.TRACE) Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
		}				

		///// Instance Members ///// 

		private bool		canRead;		
		private bool		canSeek;		
		private bool		canWrite;		
		private BrisaniaConnection		connection;	
		private string		directoryName;
		private bool		fileExists;		
		private string		fileName;
		private bool		isEmpty;		
		private bool		isNull;
		private bool		isOpen;
		/// <summary>
		/// length and position are long to match Stream's Length and Position. MaxSize below caps
		/// sizes at 0xFFFFFFFF, that is 4294967295 bytes (2^32 - 1).
		/// </summary>
		private long		length;
		private long		position;		
		private byte[]		value;		
				
		///// Static Members ///// 

		/// <summary>
		/// MaxSize - Represents maximum length of BrisaniaBlob, BrisaniaClob and BrisaniaBFile.
		/// </summary>
		public const long		MaxSize				= 0x00000000FFFFFFFF;

		/// <summary>
		/// Null - Represents a null value of BrisaniaBFile.
		/// </summary>
		public static readonly BrisaniaBFile		Null;		
	}
}
