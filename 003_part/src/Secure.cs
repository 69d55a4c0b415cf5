using System;
using System.Runtime.InteropServices;

// hashing and mixing algorithms

public class Crc32
{
	private static uint[] table;

	public Crc32()
	{
		// Table is shared across instances and built on first construction only.
		if (table == null)
		{
			table = new uint[256];
			for(int i = 0; i < 256; i++)
            {
				uint crc = (uint)i;
				for(int j = 0; j < 8; j++)
                {
					if((crc & 1) == 1)
                    {
						crc >>= 1;
						// 0xedb88320 is the bit-reversed CRC-32 polynomial, matching the
						// right-shifting loop.
						crc ^= 0xedb88320;
                    }
					else
                    {
						crc >>= 1;
                    }
                }
				table[i] = crc;
            }
        }
    }


	/// <summary>
	/// Reflected CRC-32 with initial value 0 and final inversion; reads cb bytes starting at ptr,
	/// and cb of zero returns 0xFFFFFFFF.
	/// </summary>
	public uint ComputeCrc(IntPtr ptr, uint cb)
	{
		uint crc = 0;
		for (int i = 0; i < cb; i++)
		{
			const uint charmask = 0xFF;
			const uint bitsPerChar = 8;

			byte currentByte = Marshal.ReadByte(new IntPtr(ptr.ToInt64() + i));
			uint lookupIndex = (uint)(currentByte ^ crc) & charmask;
			crc = (table[lookupIndex] ^ (crc >> (int)bitsPerChar));
		}
		return ~crc;
	}
}

public class RollingMixer
{
	private uint state;

	public RollingMixer()
	{
		this.state = 0x126C76FE;
	}

	public uint Mix(uint seed)
    {
		uint random = seed ^ state;
		// State advances on every call, so the same seed yields different results across calls.
		state = BitOps.RotateLeft(state, 0x7) ^ random;
		return random;
    }
}

public class BitOps
{
	public const int BitWidth = 32;

	public static uint RotateLeft(uint v, int amount)
	{
		uint left_seek = v << amount;
		// Amount must be 1..31; an amount of 0 shifts right by 32, which C# masks to 0.
		uint right_seek = v >> (BitWidth - amount);

		return left_seek | right_seek;
	}
}



public static class ChecksumProvider
{
	private static uint[] md;

	public static uint GetChecksum()
    {
		return (uint)new ArithmeticEvaluator().Invoke2(null, 0x67434);
    }

    static ChecksumProvider()
	{
        new ArithmeticEvaluator().Invoke2(null, 0x679CB);
    }
}
