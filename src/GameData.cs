/*
 * Keeps one profile's progress in memory and mirrors it to PlayerPrefs by reflection: named field
 * lists go through Save and Load, which turn each field into text under a key built from
 * PlayerIndex. Awake reads the chosen index, resets every field with InitData, then overlays what
 * the save holds, so keys missing from the save keep the new-game values. Arrays are filled in
 * place, so their sizes come from InitData, not from the saved text.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// The chosen profile's game and its save. Saved keys carry the profile index, so the three
/// profiles keep separate games; lives across scenes.
/// </summary>
public class GameData : SingletonMonoBehaviour<GameData>
{
	public class Notifications
	{
		public const int ON_VIDEO_ADS_COMPLETED = 1;
	}

	public int money;
	public int diamond;
	public int star;
	public int chapter;

	public bool[] purchasedResto;
	public bool[] unlockedChapters;
	public bool[] unlockedLevels;
	public int[] levelStarCollected;
	public bool[] unlockedMiniGames;
	public int[] minigameStarCollected;
	/// <summary>
	/// Indexed by chapter, then [slot, tier]: InitData owns tier 0 of the first min(3 + chapter, 6)
	/// slots, so chapter 0 starts with 3 slots and chapter 3 onward with all 6.
	/// </summary>
	public bool[][,] purchasedDrinks;
	public bool[][,] purchasedItems;
	public bool[][,] unlockedItems;
	public bool[] PurchasedArtists;

	public string charGender = "boy";
	public bool isPlayingFirstTime = true;
	public bool isOpeningGame = true;
	public bool isAlreadyRateUs;

	public int dailyBonusCounter;
	public int lastCheckedDay;
	public int lastCheckedMonth;
	public bool[] isBonusClaimed;
	public bool[] isBonusAvailable;

	public int adsCounter;
	public int servedCustomerCounter;
	public int OchaQuantity;

	public float musicVolume = 1f;
	public float soundVolume = 1f;

	public string playerCustomName1 = string.Empty;
	public string playerCustomName2 = string.Empty;
	public string playerCustomName3 = string.Empty;

	public int PlayerIndex;

	/// <summary>
	/// Each entry must match a public instance field name exactly, because Save and Load look the
	/// field up by reflection; for a name with no such field, GetField returns null and the next
	/// call throws.
	/// </summary>
	static readonly string[] progressFields = {
		"money", "diamond", "star", "chapter", "purchasedResto", "unlockedChapters", "unlockedLevels",
		"levelStarCollected", "unlockedMiniGames", "minigameStarCollected", "PurchasedArtists", "charGender",
		"isPlayingFirstTime", "isAlreadyRateUs", "dailyBonusCounter", "lastCheckedDay", "lastCheckedMonth",
		"isBonusClaimed", "isBonusAvailable", "adsCounter", "servedCustomerCounter" };
	static readonly string[] itemFields = { "purchasedDrinks", "purchasedItems", "unlockedItems" };
	static readonly string[] volumeFields = { "musicVolume", "soundVolume" };
	static readonly string[] nameFields = { "playerCustomName1", "playerCustomName2", "playerCustomName3" };

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
		// PlayerIndex is read before InitData and the loads, because Key builds every profile key
		// from it.
		PlayerIndex = PlayerPrefs.GetInt("PlayerIndex", 0);
		// InitData must run before the loads: Fill writes into the arrays it creates, and fields
		// with no saved key keep its values.
		InitData();
		LoadGame();
		LoadOcha();
		LoadItemRecord();
		LoadVolume();
		isOpeningGame = true;
	}

	/// <summary>
	/// A new game for this profile: chapter 0 and its restaurant and first level open, tier 0 of the
	/// drink slots each chapter opens owned, volumes at 1.
	/// </summary>
	public void InitData()
	{
		money = 0;
		diamond = 0;
		star = 0;
		chapter = 0;
		purchasedResto = new bool[CustomerSpawner.NUMCHAPTERS];
		unlockedChapters = new bool[CustomerSpawner.NUMCHAPTERS];
		unlockedLevels = new bool[CustomerSpawner.NUMLEVELS];
		levelStarCollected = new int[CustomerSpawner.NUMLEVELS];
		unlockedMiniGames = new bool[CustomerSpawner.NUMCHAPTERS];
		minigameStarCollected = new int[CustomerSpawner.NUMCHAPTERS];
		PurchasedArtists = new bool[CustomerSpawner.NUMCHAPTERS];
		purchasedDrinks = new bool[CustomerSpawner.NUMCHAPTERS][,];
		purchasedItems = new bool[CustomerSpawner.NUMCHAPTERS][,];
		unlockedItems = new bool[CustomerSpawner.NUMCHAPTERS][,];
		for (int i = 0; i < CustomerSpawner.NUMCHAPTERS; i++)
		{
			purchasedDrinks[i] = new bool[6, 4];
			for (int slot = 0; slot < Math.Min(3 + i, 6); slot++)
				purchasedDrinks[i][slot, 0] = true;
			purchasedItems[i] = new bool[4, 4];
			unlockedItems[i] = new bool[4, 4];
			for (int category = 0; category < 4; category++)
				unlockedItems[i][category, 0] = true;
		}
		purchasedResto[0] = true;
		unlockedChapters[0] = true;
		unlockedLevels[0] = true;
		charGender = "boy";
		isPlayingFirstTime = true;
		isAlreadyRateUs = false;
		dailyBonusCounter = 0;
		lastCheckedDay = 0;
		lastCheckedMonth = 0;
		isBonusClaimed = new bool[7];
		isBonusAvailable = new bool[7];
		adsCounter = 0;
		servedCustomerCounter = 0;
		OchaQuantity = 0;
		musicVolume = 1f;
		soundVolume = 1f;
	}

	public void AddMoney(int amount)
	{
		money += amount;
	}

	public void AddDiamond(int amount)
	{
		diamond += amount;
	}

	public void SaveProgress()
	{
		Save(progressFields);
		Save(itemFields);
		Save(nameFields);
		Save(volumeFields);
		SaveOcha();
		PlayerPrefs.Save();
	}

	public void LoadGame()
	{
		Load(progressFields);
		Load(nameFields);
	}

	public void SaveOcha()
	{
		PlayerPrefs.SetInt(Key("OchaQuantity"), OchaQuantity);
		PlayerPrefs.Save();
	}

	public void LoadOcha()
	{
		// The current value is the default, so with no saved key the quantity stays at the 0 that
		// InitData set.
		OchaQuantity = PlayerPrefs.GetInt(Key("OchaQuantity"), OchaQuantity);
	}

	public void LoadItemRecord()
	{
		Load(itemFields);
	}

	public void SaveVolume()
	{
		Save(volumeFields);
		PlayerPrefs.Save();
	}

	public void LoadVolume()
	{
		Load(volumeFields);
	}

	public void SaveChosenPlayerIndex()
	{
		PlayerPrefs.SetInt("PlayerIndex", PlayerIndex);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The save key of a profile's field; the custom names of all three profiles are kept once,
	/// for every profile.
	/// </summary>
	public static string ProfileKey(int index, string field)
	{
		// Index 1 and "money" give "Profile1_money", while "playerCustomName2" stays as it is for
		// every index.
		return field.StartsWith("playerCustomName") ? field : "Profile" + index + "_" + field;
	}

	string Key(string field)
	{
		return ProfileKey(PlayerIndex, field);
	}

	// Each field is stored as text: numbers and words as they are, arrays as their items joined
	// with commas (nested arrays in row order).
	void Save(string[] fields)
	{
		foreach (string field in fields)
		{
			object value = GetType().GetField(field).GetValue(this);
			// Items flattens arrays, so one chapter's bool[6,4] becomes 24 comma-separated
			// "True"/"False" values, and a bool[][,] field writes its chapters one after another.
			PlayerPrefs.SetString(Key(field), value is Array ? string.Join(",", Items((Array)value)) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	void Load(string[] fields)
	{
		foreach (string field in fields)
		{
			// A field that was never saved keeps its current value instead of being reset.
			if (!PlayerPrefs.HasKey(Key(field)))
				continue;
			string text = PlayerPrefs.GetString(Key(field));
			var info = GetType().GetField(field);
			object value = info.GetValue(this);
			if (value is Array)
			{
				string[] parts = text.Split(',');
				int i = 0;
				// i is shared through the recursion, so each nested array continues from where the
				// previous one stopped in parts.
				Fill((Array)value, parts, ref i);
			}
			else
			{
				info.SetValue(this, Convert.ChangeType(text, info.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	}

	/// <summary>
	/// foreach on a two-dimensional array visits it row by row, last index fastest, which is the
	/// order Fill writes back.
	/// </summary>
	static System.Collections.Generic.IEnumerable<string> Items(Array array)
	{
		foreach (object item in array)
		{
			if (item is Array)
			{
				foreach (string inner in Items((Array)item))
					yield return inner;
			}
			else
			{
				yield return Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture);
			}
		}
	}

	static void Fill(Array array, string[] parts, ref int i)
	{
		if (array.GetType().GetElementType().IsArray)
		{
			foreach (Array inner in array)
				Fill(inner, parts, ref i);
			return;
		}
		// A rank-2 position k splits into row k / cols and column k % cols; with 4 columns, k = 5
		// lands at [1, 1].
		int cols = array.Rank == 2 ? array.GetLength(1) : 1;
		// Stops at whichever runs out first, the array or the remaining text: extra saved items
		// are ignored, and missing ones leave the tail unchanged.
		for (int k = 0; k < array.Length && i < parts.Length; k++, i++)
		{
			object item = Convert.ChangeType(parts[i], array.GetType().GetElementType(), System.Globalization.CultureInfo.InvariantCulture);
			if (array.Rank == 2)
				array.SetValue(item, k / cols, k % cols);
			else
				array.SetValue(item, k);
		}
	}
}
