/*
 * Decodes 4 stored bytes as a float: reverses them on little-endian hosts, then toggles the top
 * bit of byte 3 by subtracting 128.
 */
using System;

namespace ixnefen.data
{
	public class TbBinFloat
	{
		public static float toFloat(sbyte[] sbytes, int offset, int length)
		{
			byte[] data = new byte[length];
			Buffer.BlockCopy(sbytes, offset, data, 0, length);

			if (BitConverter.IsLittleEndian) 
			{
				Array.Reverse(data);
			}
                        
			data[3] -= 128;

			return BitConverter.ToSingle(data, 0);
		}
	}
}
