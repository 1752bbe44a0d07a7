/*
 * Describes where a result is written: a URI, a file, a writer or a stream. Type records which
 * kind is active, and name holds the URI or the file's full path, or is empty for the other kinds.
 */
using System;
using System.IO;

public class GenericResultSupport : BasicResultSupport
{
	private string id;
	private string name;
	private StreamWriter writer;
	private Stream stream;
	private TYPE type;

	public GenericResultSupport()
	{
		id = null;
		name = "";
		writer = null;
		stream = null;
		type = GenericResultSupport.TYPE.Null;
	}

	public enum TYPE
	{
		Uri,
		Stream,
		Writer,
		File,
		Null
	}

	public virtual string Id
	{
		get
		{
			return id;
		}
		set
		{
			this.id = value;
			name = value;
			// Switching to a URI drops any writer or stream. The Writer and Stream setters clear
			// id and name but do not clear each other.
			writer = null;
			stream = null;
			type = TYPE.Uri;
		}
	}

	public virtual StreamWriter Writer
	{
		get
		{
			return writer;
		}
		set
		{
			id = null;
			name = "";
			this.writer = value;
			type = TYPE.Writer;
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
			id = null;
			name = "";
			this.stream = value;
			type = TYPE.Stream;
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

	public GenericResultSupport(string Uri)
	{
		id = Uri;
		name = Uri;
		writer = null;
		stream = null;
		type = TYPE.Uri;
	}

	public GenericResultSupport(StreamWriter Writer)
	{
		id = null;
		name = "";
		this.writer = Writer;
		stream = null;
		type = TYPE.Writer;
	}

	public GenericResultSupport(Stream Stream)
	{
		id = null;
		name = "";
		// A stream result also gets a StreamWriter over that stream, so Writer is non-null while
		// Type stays Stream.
		writer = new StreamWriter(Stream);
		this.stream = Stream;
		type = TYPE.Stream;
	}

	public GenericResultSupport(FileInfo File)
	{
		id = File.FullName;
		name = File.FullName;
		writer = null;
		stream = null;
		type = TYPE.File;
	}
}
