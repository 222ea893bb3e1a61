using UnityEngine;

public partial class Update3DButtons
{
	// The number font holds the digits 0 to 9 in one row of 128-pixel cells.
	public Rect GetSymbolOffset( char symbol )
	{
		return new Rect( ( symbol - '0' ) * 0.1f, 0, 0.1f, 1 );
	}

	public int GetSymbolWidth( char symbol )
	{
		return 128;
	}
}
