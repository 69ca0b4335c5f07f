/*
 * Checks the achievement registry. A property holds a value, a start value, a condition against a
 * target and optional tags. An achievement unlocks once every property it names meets its
 * condition. The registry is static, so each test clears both dictionaries first.
 */
using System.Linq;
using Xunit;

public class AchievementTests
{
	static void Clear()
	{
		AchievementSystem.PropsDictionary.Clear();
		AchievementSystem.AchievementsDictionary.Clear();
	}

	[Fact]
	public void AchievementsUnlockOnceWhenAllTheirPropertiesAreActive()
	{
		Clear();
		AchievementSystem.defineProperty("served", 0, AchievementProperty.ActivationCondition.GreaterThan, 9, new[] { "day" });
		AchievementSystem.defineProperty("angry", 5, AchievementProperty.ActivationCondition.LessThan, 1, new[] { "day" });
		AchievementSystem.defineProperty("money", 0, AchievementProperty.ActivationCondition.EqualTo, 100);
		AchievementSystem.defineAchievement("perfect", new[] { "served", "angry" });
		AchievementSystem.addAchievement(new GameAchievement("rich", new[] { "money" }));

		AchievementSystem.addValue(new[] { "served" }, 6);
		AchievementSystem.addValue(new[] { "served" }, 4);
		Assert.Equal(10, AchievementSystem.getValue("served"));
		// Served is now 10, which is above 9, so it is active. Angry is still 5, not below 1, and
		// money is 0, so nothing unlocks yet.
		Assert.Empty(AchievementSystem.checkAchievements());

		AchievementSystem.setValue(new[] { "angry" }, 0);
		AchievementSystem.setValue("money", 100);
		Assert.Equal(new[] { "perfect", "rich" }, AchievementSystem.checkAchievements().Select(a => a.AchievementName).OrderBy(n => n));
		// A second check returns nothing, because an unlocked achievement is reported only once.
		// Looking it up by name still shows it as unlocked.
		Assert.Empty(AchievementSystem.checkAchievements());
		Assert.True(AchievementSystem.checkAchievements("perfect").isUnlocked);
	}

	[Fact]
	public void PropertiesResetByNameOrTagAndAreRemoved()
	{
		Clear();
		AchievementSystem.defineProperty("a", 1, AchievementProperty.ActivationCondition.GreaterThan, 5, new[] { "day" });
		AchievementSystem.defineProperty("b", 2, AchievementProperty.ActivationCondition.GreaterThan, 5, new[] { "week" });
		AchievementSystem.defineProperty("c", 3, AchievementProperty.ActivationCondition.GreaterThan, 5);
		// Redefining a with 50 is ignored: the reset below brings a back to 1, its first start
		// value.
		AchievementSystem.defineProperty("a", 50, AchievementProperty.ActivationCondition.LessThan, 0);
		AchievementSystem.addValue(new[] { "a", "b", "c" }, 10);

		// After adding 10, the values are 11, 12 and 13. Only a carries the day tag, so only a
		// returns to its start value.
		AchievementSystem.ResetProperties(new[] { "day" });
		Assert.Equal(1, AchievementSystem.getValue("a"));
		Assert.Equal(12, AchievementSystem.getValue("b"));
		Assert.Equal(13, AchievementSystem.getValue("c"));
		AchievementSystem.ResetProperties("c");
		// An unknown name is passed over without an exception.
		AchievementSystem.ResetProperties("missing");
		Assert.Equal(3, AchievementSystem.getValue("c"));

		AchievementSystem.defineAchievement("ab", new[] { "a", "b" });
		// An achievement that names an unknown property is not registered, so only ab appears.
		AchievementSystem.defineAchievement("none", new[] { "missing" });
		Assert.Equal(new[] { "ab" }, AchievementSystem.AchievementsDictionary.Keys);
		AchievementSystem.RemoveAchievements(new[] { "ab" });
		AchievementSystem.RemoveProperties(new[] { "a", "b" });
		Assert.Empty(AchievementSystem.AchievementsDictionary);
		Assert.Equal(new[] { "c" }, AchievementSystem.PropsDictionary.Keys);
		// Reading a removed property gives 0.
		Assert.Equal(0, AchievementSystem.getValue("a"));
	}
}
