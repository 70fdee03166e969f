using UnityEngine;


public static class Utils2D
{
	/// <summary>
	/// Inputs are fractions of the screen: x = 0.5 on a 1024-wide screen gives 512.
	/// </summary>
	public static Rect NormalizedRectangleToScreenDimensions(Rect rctNomalized)
	{
		return new Rect()
		{
			x = Screen.width * rctNomalized.x,
			y = Screen.height * rctNomalized.y,
			width = Screen.width * rctNomalized.width,
			height = Screen.height * rctNomalized.height
		};
	}

	/// <summary>
	/// Normalizeds the square to screen dimensions, using screen diagonal as reference
	/// </summary>
	public static Rect NormalizedSquareToScreenDimensions(float fNormalizedSide)
	{
		// The side is a fraction of the diagonal, so both axes get the same length. A 1280×720
		// screen has a diagonal of about 1468.6, so 0.1 gives a square of about 146.9 px.
		float fSize = ScreenDiagonalSize(fNormalizedSide);
		return new Rect(0,0,fSize, fSize);
	}

	/// <summary>
	/// Returns the % of the screen diagonal of passed value.
	/// </summary>
	public static float ScreenDiagonalSize(float fPercentage)
	{
		return ScreenDiagonalSize() * fPercentage;
	}

	/// <summary>
	/// Screens the size of the diagonal.
	/// </summary>	
	public static float ScreenDiagonalSize()
	{
		return Mathf.Sqrt(Screen.width*Screen.width+Screen.height*Screen.height);
	}

	/// <summary>
	/// Normalized the Y Coordinate of the screen from top to bottom
	/// </summary>	
	public static Vector2 SwitchScreenY(Vector2 vPos)
	{
		// Flips between bottom-left and top-left origins. With a height of 720, y 100 becomes 620,
		// and applying it twice gives back the input.
		return new Vector2(vPos.x, Screen.height - vPos.y);
	}
}
