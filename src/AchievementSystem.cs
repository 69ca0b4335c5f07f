/*
 * Tracks named integer properties and the achievements that unlock once all of their listed
 * properties are active, keeping everything in static dictionaries shared across the game.
 * Properties are defined first, then achievements that refer to them by name. Values change
 * through setValue or addValue, and checkAchievements marks and reports newly unlocked
 * achievements. Reset and remove calls work on the property dictionary by name or by tag, and the
 * private helpers report through shared static flags.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchievementSystem
{
    /// <summary>
    /// Keyed by property name; the define and add calls keep the first entry for a name and ignore
    /// later duplicates.
    /// </summary>
    public static Dictionary<string, AchievementProperty> PropsDictionary = new Dictionary<string, AchievementProperty>();
    public static Dictionary<string, GameAchievement> AchievementsDictionary = new Dictionary<string, GameAchievement>();
    /// <summary>
    /// Reused as the return value of the first checkAchievements overload, so its contents are
    /// replaced on the next check.
    /// </summary>
    private static List<GameAchievement> tmpAchievementList = new List<GameAchievement>();
    private static GameAchievement tmpAchievement;
    private static AchievementProperty tmpProperty;
    private static bool isExist;
    private static bool isTagged;


    public static void addProperty(AchievementProperty PropertyToAdd)
    {
        if (!isPropertyExist(PropertyToAdd.PropertyName))
            PropsDictionary[PropertyToAdd.PropertyName] = PropertyToAdd;
    }
    public static void defineProperty(string NewPropertyName, int PropertyInitialValue, AchievementProperty.ActivationCondition PropertyActivationMode, int theValue, string[] theTags)
    {
        if (!isPropertyExist(NewPropertyName))
            PropsDictionary[NewPropertyName] = new AchievementProperty(NewPropertyName, PropertyInitialValue, PropertyActivationMode, theValue, theTags);
    }
    public static void defineProperty(string NewPropertyName, int PropertyInitialValue, AchievementProperty.ActivationCondition PropertyActivationMode, int theValue)
    {
        if (!isPropertyExist(NewPropertyName))
            PropsDictionary[NewPropertyName] = new AchievementProperty(NewPropertyName, PropertyInitialValue, PropertyActivationMode, theValue);
    }
    /// <summary>
    /// Stores a new GameAchievement built from the given one's name and property list, not the
    /// passed object itself.
    /// </summary>
    public static void addAchievement(GameAchievement AchievementToAdd)
    {
        if (isPropertyExist(AchievementToAdd.AchievementProperty) && !isAchievementExist(AchievementToAdd.AchievementName))
            AchievementsDictionary[AchievementToAdd.AchievementName] = new GameAchievement(AchievementToAdd.AchievementName, AchievementToAdd.AchievementProperty);
    }
    /// <summary>
    /// The string[] existence check passes when any listed property exists, so an achievement can
    /// be registered while some of its properties are still undefined; checking it then throws on
    /// the missing one.
    /// </summary>
    public static void defineAchievement(string NewAchievementName, string[] theRelatedProps)
    {
        if (isPropertyExist(theRelatedProps) && !isAchievementExist(NewAchievementName))
            AchievementsDictionary[NewAchievementName] = new GameAchievement(NewAchievementName, theRelatedProps);
    }
    public static int getValue(string PropertyName)
    {
        if (!isPropertyExist(PropertyName)) return 0;
        return PropsDictionary[PropertyName].CurrentPropertyValue;
    }
    /// <summary>
    /// Unlike getValue, this indexes the dictionary directly and throws KeyNotFoundException for a
    /// name that was never defined.
    /// </summary>
    public static void setValue(string PropertyName, int theValue)
    {
        PropsDictionary[PropertyName].CurrentPropertyValue = theValue;
    }
    public static void setValue(string[] PropertyName, int theValue)
    {
        for (int i = 0; i < PropertyName.Length; i++)
        {
            PropsDictionary[PropertyName[i]].CurrentPropertyValue = theValue;
        }
    }
    /// <summary>
    /// Adds to each property through getValue and setValue, so a value of 3 plus 2 becomes 5; an
    /// unknown name still throws inside setValue.
    /// </summary>
    public static void addValue(string[] PropertyToAdd, int theValue)
    {
        for (int i = 0; i < PropertyToAdd.Length; i++)
        {
            setValue(PropertyToAdd[i], getValue(PropertyToAdd[i]) + theValue);
        }
    }
    /// <summary>
    /// Counts the active properties of each locked achievement and unlocks it only when every one
    /// is active; with two properties and one active the count is 1, not 2, so it stays locked.
    /// Unlocked achievements are skipped, so each appears in a result at most once across calls.
    /// Copy the returned list to keep it past the next call.
    /// </summary>
    public static List<GameAchievement> checkAchievements()
    {
        tmpAchievementList.Clear();
        for (int i = 0; i < AchievementsDictionary.Count; i++)
        {
            tmpAchievement = AchievementsDictionary[AchievementsDictionary.Keys.ElementAt(i)];
            if (!tmpAchievement.isUnlocked)
            {
                int ResultCheck = 0;
                for (int k = 0; k < tmpAchievement.AchievementProperty.Length; k++)
                {
                    tmpProperty = PropsDictionary[tmpAchievement.AchievementProperty[k]];
                    if (tmpProperty.isPropertyActive())
                        ResultCheck++;
                }
                if (ResultCheck == tmpAchievement.AchievementProperty.Length)
                {
                    tmpAchievement.isUnlocked = true;
                    tmpAchievementList.Add(tmpAchievement);

                }
            }
        }
        return tmpAchievementList;
    }
    /// <summary>
    /// Checks one achievement by name and returns it whether or not it unlocked, so the caller
    /// reads isUnlocked; an unknown name throws.
    /// </summary>
    public static GameAchievement checkAchievements(string achivementName)
    {
        tmpAchievementList.Clear();

        tmpAchievement = AchievementsDictionary[achivementName];
        if (!tmpAchievement.isUnlocked)
        {
            int ResultCheck = 0;
            for (int k = 0; k < tmpAchievement.AchievementProperty.Length; k++)
            {
                tmpProperty = PropsDictionary[tmpAchievement.AchievementProperty[k]];
                if (tmpProperty.isPropertyActive())
                    ResultCheck++;
            }
            if (ResultCheck == tmpAchievement.AchievementProperty.Length)
            {
                tmpAchievement.isUnlocked = true;

            }
        }
        return tmpAchievement;
    }

    private static bool isPropertyExist(string theProp)
    {
        isExist = false;
        if (PropsDictionary.ContainsKey(theProp))
            isExist = true;
        return isExist;
    }
    private static bool isPropertyExist(string[] theProp)
    {
        isExist = false;
        for (int i = 0; i < theProp.Length; i++)
        {
            if (PropsDictionary.ContainsKey(theProp[i]))
                isExist = true;
        }
        return isExist;
    }
    private static bool isAchievementExist(string theAchievement)
    {
        isExist = false;
        if (AchievementsDictionary.ContainsKey(theAchievement))
            isExist = true;
        return isExist;
    }

    public static void ResetProperties(string propertyName)
    {
        if (!isPropertyExist(propertyName)) return;
        PropsDictionary[propertyName].Reset();
    }
    /// <summary>
    /// Resets every property that carries at least one of the given tags; properties with null tags
    /// never match.
    /// </summary>
    public static void ResetProperties(string[] propertyTags)
    {
        for (int i = 0; i < PropsDictionary.Count; i++)
        {
            tmpProperty = PropsDictionary[PropsDictionary.Keys.ElementAt(i)]; 
            if (hasTag(tmpProperty, propertyTags))
                tmpProperty.Reset();
        }
    }
    private static bool hasTag(AchievementProperty theProperty, string[] theTags)
    {
        isTagged = false;
        for (int i = 0; i < theTags.Length; i++)
        {
            if (theProperty.PropertyTags != null && theProperty.PropertyTags.Contains(theTags[i]))
            {
                isTagged = true;
                break; 
            }
        }
        return isTagged;
    }

    /// <summary>
    /// Names not present are ignored, but achievements that still list a removed property will
    /// throw when checked.
    /// </summary>
    public static void RemoveProperties(string[] propsToRemove)
    {
        for (int i = 0; i < propsToRemove.Length; i++)
        {
            PropsDictionary.Remove(propsToRemove[i]);
        }
    }
    public static void RemoveAchievements(string[] achievementToRemove)
    {
        for (int i = 0; i < achievementToRemove.Length; i++)
        {
            AchievementsDictionary.Remove(achievementToRemove[i]);
        }
    }
}
