using UnityEngine;

/// <summary>
/// Recipe names (one per recipe-book entry) and revenues, the drinks (0 is tea, 1 to 6 the drink
/// slots), and each chapter's bowl scale and offset.
/// </summary>
public class RecipeController : SingletonMonoBehaviour<RecipeController>
{
	public string[] recipeNameArray = new string[] {
		"shoyu", "miso", "shio", "tonkotsu", "hakodate_shio", "butter_corn", "kitakata_shoyu",
		"hakata_tonkotsu", "tsukemen", "tantanmen", "champon", "mentaiko", "yatai",
		"sapporo_miso", "curry", "seafood", "crab", "kimchi", "tokyo_shoyu", "niboshi", "chashu",
		"wonton", "hiyashi", "abura_soba", "laksa", "bak_chor_mee", "chili_crab", "ny_ramen",
		"ramen_burger", "truffle" };
	public float[] ramenRevenueArray = new float[] {
		100f, 120f, 120f, 150f, 150f, 160f, 180f,
		200f, 200f, 220f, 220f, 240f, 240f,
		260f, 260f, 280f, 300f, 300f, 320f, 320f, 340f,
		340f, 360f, 360f, 380f, 380f, 400f, 420f,
		440f, 500f };
	public string[] drinkNameArray = new string[] { "ocha", "cola", "beer", "juice", "sake", "soda", "milkshake" };
	public float[] bowlScale = new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f };
	public float[] bowlOffsetY = new float[] { 20f, 20f, 20f, 20f, 20f, 20f, 20f };
}
