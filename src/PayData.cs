/// <summary>
/// Static tables shared by the reels and bet buttons: iconWeight turns a chance result into a
/// symbol (0 is listed most), WinCombination holds a tile number per row and column, and betting
/// and betMultiplier are indexed by button slot.
/// </summary>
public class PayData
{
	public static int totalSymbols = 4;


	public static int [,] table = new int [,] {
		{ 0, 0, 1 },
		{ 0, 0, 1 },
		{ 0, 0, 1 },
		{ 0, 0, 1 } };

	public static int [] iconWeight = new int [] {
		0, 0, 0, 0, 0,1,1,1,1,2,2,2,3,3
	};


	public static int [,] WinCombination = new int [,] {
		{ 4, 7, 3 },
		{ 4, 3, 2 },
		{ 4, 6, 1 },
		{ 4, 2, 7 },
		{ 4, 5, 6 },
		{ 4, 1, 5 },
		{ 4, 4, 4 } };

	public static int [,] line = new int [,] {
		{ 1, 1, 1 },
		};

	public static int[] betting = new int[]{ 1000, 2000, 3000 };
	public static int[] betMultiplier = new int[]{ 5, 7, 10 };


	public static int[] iconAmount = new int[]{ 1000,  2000 ,3000, 1 };
}
