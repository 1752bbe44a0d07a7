using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
	/// <summary>
	/// Maps a charset (id or name, see Charset) to its encoder and decoder and converts
	/// between chars and the bytes of that charset. The fixed form is two bytes per char.
	/// </summary>
	public class CharsetMapper
	{
		private CharsetEncoder encoder;
		private CharsetDecoder decoder;

		public CharsetMapper(string charsetName) : this(Charset.getCharset(charsetName))
		{
		}

		public CharsetMapper(int charset)
		{
			Charset.verify(charset);

			switch (charset)
			{
				case Charset.ASCII:
					encoder = new ASCIIEncoder();
					decoder = new ASCIIDecoder();
					break;
				case Charset.EUC_KR:
					encoder = new EUCKREncoder();
					decoder = new MS949Decoder();
					break;
				case Charset.MSWIN949:
					encoder = new MS949Encoder();
					decoder = new MS949Decoder();
					break;
				case Charset.UTF_8:
					encoder = new UTF8Encoder();
					decoder = new UTF8Decoder();
					break;
				case Charset.UTF_16:
					encoder = new UTF16Encoder();
					decoder = new UTF16Decoder();
					break;
				case Charset.GBK:
					encoder = new GBKEncoder();
					decoder = new GBKDecoder();
					break;
				case Charset.MSWIN1252:
					encoder = new MS1252Encoder();
					decoder = new MS1252Decoder();
					break;
				case Charset.MSWIN1251:
					encoder = new MS1251Encoder();
					decoder = new MS1251Decoder();
					break;
				case Charset.ISO8859P9:
					encoder = new ISO8859P9Encoder();
					decoder = new ISO8859P9Decoder();
					break;
				case Charset.KOI8R:
					encoder = new KOI8REncoder();
					decoder = new KOI8RDecoder();
					break;
				case Charset.ISO8859P5:
					encoder = new ISO8859P5Encoder();
					decoder = new ISO8859P5Decoder();
					break;
				default:
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_CHARSET, Charset.getName(charset));
			}
		}

		public virtual int MaxBytesPerChar
		{
			get
			{
				return encoder.MaxBytesPerChar;
			}
		}

		public virtual int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen, bool isFixed)
		{
			if (isFixed)
			{
				return decoder.fixedBytesToChars(srcBytes, srcStart, srcLen, destChars, destStart, destLen);
			}
			return decoder.bytesToChars(srcBytes, srcStart, srcLen, destChars, destStart, destLen);
		}

		public virtual string bytesToString(sbyte[] bytes, int offset, int length, bool isFixed)
		{
			if (isFixed)
			{
				return decoder.fixedBytesToString(bytes, offset, length);
			}
			return decoder.bytesToString(bytes, offset, length);
		}

		public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen, bool isFixed)
		{
			if (isFixed)
			{
				return encoder.charsToFixedBytes(srcChars, srcStart, srcLen, destBytes, destStart, destLen);
			}
			return encoder.charsToBytes(srcChars, srcStart, srcLen, destBytes, destStart, destLen);
		}

		public virtual int stringToBytes(sbyte[] buffer, int offset, string str)
		{
			return encoder.stringToBytes(buffer, offset, str);
		}

		public virtual sbyte[] stringToBytes(string str)
		{
			return encoder.stringToBytes(str);
		}

		public virtual int getEndingBytePos(sbyte[] srcBytes, int offset)
		{
			return encoder.getEndingBytePos(srcBytes, offset);
		}

		public virtual int getLeadingBytePos(sbyte[] srcBytes, int offset)
		{
			return encoder.getLeadingBytePos(srcBytes, offset);
		}
	}
}
