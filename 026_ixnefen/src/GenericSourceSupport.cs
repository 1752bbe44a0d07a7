/*
 * Describes an input source as a URI, a file, a stream or a reader, with Type naming the kind.
 * path holds the URI or the file's full path and is empty for the other kinds. Setting Id turns
 * the source back into a URI source and clears reader and stream. The Stream and Reader setters
 * change only their own field and Type.
 */
using System;
using System.IO;

public class GenericSourceSupport : BasicSourceSupport
{
	private string id;
	private string path;
	private StreamReader reader;
	private Stream stream;
	private TYPE type;

	public virtual string Id
	{
		get
		{
			return id;
		}
		set
		{
			this.id = value;
			this.path = value;
			reader = null;
			stream = null;
			type = TYPE.Uri;
		}
	}

	public virtual TYPE Type
	{
		get
		{
			return type;
		}
		set
		{
			this.type = value;
		}
	}

	public virtual string Path
	{
		get
		{
			return path;
		}
		set
		{
			this.path = value;
		}
	}

	public virtual Stream Stream
	{
		get
		{
			return stream;
		}
		set
		{
			this.stream = value;
			type = TYPE.Stream;
		}
	}

	public virtual StreamReader Reader
	{
		get
		{
			return reader;
		}
		set
		{
			this.reader = value;
			type = TYPE.Reader;
		}
	}

	public enum TYPE
	{
		Uri,
		Stream,
		Reader,
		File
	}

	public GenericSourceSupport(string Uri)
	{
		id = Uri;
		path = Uri;
		reader = null;
		stream = null;
		type = TYPE.Uri;
	}

	public GenericSourceSupport(StreamReader Reader, string Id)
	{
		id = Id;
		path = "";
		reader = Reader;
		// A source built from a reader also keeps the reader's underlying stream and is tagged
		// Stream, not Reader.
		stream = Reader.BaseStream;
		type = TYPE.Stream;
	}

	public GenericSourceSupport(StreamReader Reader)
	{
		id = null;
		path = "";
		reader = Reader;
		stream = Reader.BaseStream;
		type = TYPE.Stream;
	}

	public GenericSourceSupport(Stream Stream, string Id)
	{
		id = Id;
		path = "";
		reader = null;
		stream = Stream;
		type = TYPE.Stream;
	}

	public GenericSourceSupport(Stream Stream)
	{
		id = null;
		path = "";
		this.stream = Stream;
		reader = null;
		type = TYPE.Stream;
	}

	public GenericSourceSupport(FileInfo File)
	{
		id = File.FullName;
		path = File.FullName;
		reader = null;
		stream = null;
		type = TYPE.File;
	}

	/// <summary>
	/// Zero-argument default constructor.
	/// 
	/// </summary>
	public GenericSourceSupport()
	{
		// Type is not set here, so it keeps its default, the first enum member, Uri.
		id = null;
		path = "";
		reader = null;
		stream = null;
	}
}
