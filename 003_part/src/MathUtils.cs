/*
 * Static float helpers for clamping, testing an open range and rounding to a set number of
 * decimals.
 */
using UnityEngine;

public class MathUtils 
{

	public static float LimitValueInRange( float fValue, float fMax, float fMin)
	{
		fValue = Mathf.Min(fValue, fMax);
		fValue = Mathf.Max(fValue, fMin);
		return fValue;
	}

	/// <summary>
	/// Clamps magnitude, keeping sign: -7 with range 5 gives -5.
	/// </summary>
	public static float LimitValueInRange( float fValue, float fRange)
	{
		float fSign = Mathf.Sign(fValue);
		float fAbsValue = Mathf.Abs(fValue);
		return( fSign * Mathf.Min(fAbsValue, fRange ) );
	}

	/// <summary>
	/// Both bounds excluded.
	/// </summary>
	public static bool IsValueInRange( float fValue, float fMin, float fMax )
	{
		return (fValue > fMin && fValue < fMax);
	}

	/// <summary>
	/// Allows to round a float to a number of decimals we want.
	/// </summary>
	public static float Roundf( float f, uint uDecimals)
	{
		float pow = Mathf.Pow(10.0f, uDecimals);
		return Mathf.Round(f * pow)/pow;
	}
}
