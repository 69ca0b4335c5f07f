/*
 * Holds the string keys for every achievement and for one leaderboard as compile-time constants,
 * so callers can pass a named field instead of a literal wherever an ID string is needed.
 */
using UnityEngine;

public class AchievementData
{
	/// <summary>
	/// Each value is inlined at compile time into the code that reads it, so changing one means
	/// rebuilding those callers.
	/// </summary>
	public const string unlock_casino = "ACHIEVEMENT_ID_UNLOCK_CASINO";
	public const string have_500k_moneys = "ACHIEVEMENT_ID_HAVE_500K_MONEYS";
	public const string have_50_diamonds = "ACHIEVEMENT_ID_HAVE_50_DIAMONDS";
	public const string dinner_time = "ACHIEVEMENT_ID_DINNER_TIME";
	public const string complete_chapter_1 = "ACHIEVEMENT_ID_COMPLETE_CHAPTER_1";
	public const string complete_chapter_2 = "ACHIEVEMENT_ID_COMPLETE_CHAPTER_2";
	public const string complete_chapter_3 = "ACHIEVEMENT_ID_COMPLETE_CHAPTER_3";
	public const string complete_chapter_4 = "ACHIEVEMENT_ID_COMPLETE_CHAPTER_4";
	public const string complete_chapter_5 = "ACHIEVEMENT_ID_COMPLETE_CHAPTER_5";
	public const string serve_100_customers = "ACHIEVEMENT_ID_SERVE_100_CUSTOMERS";
	public const string serve_500_customers = "ACHIEVEMENT_ID_SERVE_500_CUSTOMERS";
	public const string lunch_people = "ACHIEVEMENT_ID_LUNCH_PEOPLE";
	public const string king_of_zombies = "ACHIEVEMENT_ID_KING_OF_ZOMBIES";

	public const string leaderboardID = "LEADERBOARD_ID";
}
