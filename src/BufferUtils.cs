/*
 * Reads 16- and 32-bit unsigned integers from a byte array at an offset; a private flag, set true
 * and never changed here, selects low-byte-first order.
 */
using System;

public class BufferUtils
{
	private static bool m_little_ending = true;

	public static UInt16 WatchUInt16(byte[] data, int pos) {
		if (m_little_ending) {
			// Bytes 0x34, 0x12 at pos give 0x1234.
			return (UInt16)( data[pos + 1] << 8 | data[pos] );
		} else {
			return (UInt16)( Convert.ToInt16( data[pos] ) << 8 | data[pos + 1] );
		}
	}

	public static UInt32 WatchUInt32(byte[] data, int pos) {
		if (m_little_ending) {
			return (UInt32)(Convert.ToInt32(data[pos + 3]) << 24 | Convert.ToInt32(data[pos + 2]) << 16
							| Convert.ToInt32(data[pos + 1]) << 8 | Convert.ToInt32(data[pos]));
		} else {
			return (UInt32)(Convert.ToInt32(data[pos]) << 24 | Convert.ToInt32(data[pos + 1]) << 16
							| Convert.ToInt32(data[pos + 2]) << 8 | Convert.ToInt32(data[pos + 3]));
		}
	}
}
