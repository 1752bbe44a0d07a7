/*
 * Decodes 8 stored bytes as a double: reverses them on little-endian hosts, then toggles the top
 * bit of byte 7 by subtracting 128.
 */
using System;

namespace ixnefen.data
{
	public class TbBinDouble
	{
		public static double toDouble(sbyte[] sbytes, int offset, int length)
		{
			byte[] data = new byte[length];
			Buffer.BlockCopy(sbytes, offset, data, 0, length);

			if (BitConverter.IsLittleEndian) 
			{
				Array.Reverse(data);
			}
                        
			data[7] -= 128;

			return BitConverter.ToDouble(data, 0);
		}
	}
}
