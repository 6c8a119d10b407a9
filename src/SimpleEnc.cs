using System;

// In-memory obfuscation of the numbers the game keeps (gold, levels, damage ...).
// Both codings are bijections that keep 0 as 0, so fields never set read back as 0.
public static class SimpleEnc
{
	// int: multiplication by an odd constant modulo 2^32, undone by its inverse
	private const uint IntKey = 0x5BD1E995;
	private const uint IntKeyInverse = 0xE59B19BD;

	// float: the mantissa bits are xor-ed (sign and exponent kept, so a finite value stays finite)
	private const int FloatKey = 0x002A5C3B;

	public static int encInt(int value)
	{
		return unchecked((int)((uint)value * IntKey));
	}

	public static int decInt(int value)
	{
		return unchecked((int)((uint)value * IntKeyInverse));
	}

	public static float encUFloat(float value)
	{
		return xorFloat(value);
	}

	public static float decUFloat(float value)
	{
		return xorFloat(value);
	}

	// an involution: 0 and the key itself are kept, every other pattern is swapped with its xor
	private static float xorFloat(float value)
	{
		int bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);

		if (bits != 0 && bits != FloatKey)
			bits ^= FloatKey;

		return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
	}
}
