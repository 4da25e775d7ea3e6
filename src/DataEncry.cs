/*
 * Encodes values that are kept in memory (weapon, character, skill and material stats, the check
 * code) so that they do not sit there in plain form. An int is multiplied by an odd key modulo
 * 2^32; a float keeps its sign and exponent bits and only its 23 mantissa bits are multiplied by
 * the key modulo 2^23, so an encoded float is never NaN or infinity. Both maps are one-to-one, each
 * Decry undoes its Encry exactly, and 0 stays 0, so a field never set reads as 0 through the
 * decoding properties (Weapon.WeaponInit relies on that for baseDamage).
 */
using System;

public static class DataEncry
{
	#region key

	/// <summary>
	/// Odd, so it has an inverse modulo 2^32 (and modulo 2^23).
	/// </summary>
	private const uint Key = 0x5A3C96E5u;

	private static readonly uint KeyInverse = Inverse(Key);

	private const int MantissaMask = 0x007FFFFF;

	/// <summary>
	/// Newton's iteration for the inverse of an odd number modulo 2^32; each step doubles the
	/// number of correct low bits (3, 6, 12, 24, 48).
	/// </summary>
	private static uint Inverse(uint _odd)
	{
		uint inv = _odd;
		for (int i = 0; i < 4; i++)
		{
			inv = unchecked(inv * (2u - _odd * inv));
		}
		return inv;
	}

	#endregion

	#region int

	public static int IntEncry(int _value)
	{
		return unchecked((int)((uint)_value * Key));
	}

	public static int IntDecry(int _value)
	{
		return unchecked((int)((uint)_value * KeyInverse));
	}

	#endregion

	#region float

	public static float FloatEncry(float _value)
	{
		return MulMantissa(_value, Key);
	}

	public static float FloatDecry(float _value)
	{
		return MulMantissa(_value, KeyInverse);
	}

	private static float MulMantissa(float _value, uint _factor)
	{
		int bits = BitConverter.SingleToInt32Bits(_value);
		int mantissa = unchecked((int)((uint)(bits & MantissaMask) * _factor)) & MantissaMask;
		return BitConverter.Int32BitsToSingle((bits & ~MantissaMask) | mantissa);
	}

	#endregion
}
