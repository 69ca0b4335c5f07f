/// <summary>
/// Drink slot tiers 0 to 3: how many drinks a full slot holds, seconds to refill, and the profit
/// bonus per drink.
/// </summary>
public class UpgradeItemData
{
	public static int[] DrinkUpgradeQuantity = new int[] { 3, 4, 5, 6 };
	public static float[] DrinkTime = new float[] { 5f, 4f, 3f, 2f };
	public static int[] DrinkUpgradeProfit = new int[] { 10, 20, 30, 40 };
}
