/*
 * Runs the seven-day daily reward screen on top of the shared GameData save. A counter of check
 * days unlocks the first N rewards, and each reward is marked claimed when its button is pressed.
 * Start drives a fixed order, each step on its own frame: lock every slot, unlock slots by the
 * stored counter, advance or restart the counter if the date has changed since the last check,
 * then mark claimed slots. Claim buttons add money or diamonds and save, and the back and next
 * buttons leave by loading a scene by name.
 */
using UnityEngine;
using System.Collections;

public class DailyRewardController : MonoBehaviour
{
    /// <summary>
    /// Day of month and month, captured once in Start; CheckAccumulativeDays compares them with the
    /// saved last check date.
    /// </summary>
    public int todayDay;
    public int todayMonth;

    /// <summary>
    /// Parallel per-day arrays where indexes 0 to 6 stand for days 1 to 7; every loop here reads
    /// seven entries, so each array needs at least seven.
    /// </summary>
    public GameObject[] claimButton;
    public GameObject[] frameBlack;
    public GameObject[] checkList;
    public GameObject[] textClaim;

    GameData gameData;

    // Go back to premium shop if android pressed back button 
    void OnEnable()
    {
        EventsManager.onPhysicalBackPressE += OnPhysicalBackPress;
    }

    void OnDisable()
    {
        EventsManager.onPhysicalBackPressE -= OnPhysicalBackPress;
    }

    /// <summary>
    /// Destroying the object also runs OnDisable, which removes this handler from the back-press
    /// event.
    /// </summary>
    public void OnPhysicalBackPress()
    {
        AudioController.Play("button_back");
        EventsManager.OnPremiumShopClose();
        Destroy(gameObject);
    }

    void Awake()
    {
        // Cached in Awake so it is ready before the Start coroutine and any claim button use it.
        gameData = SingletonMonoBehaviour<GameData>.Instance;
    }

    IEnumerator Start()
    {
        todayDay = System.DateTime.Now.Day;
        todayMonth = System.DateTime.Now.Month;
        
        InitView();
        yield return new WaitForEndOfFrame();
        
        CheckAvailableBonus();
        yield return new WaitForEndOfFrame();

        CheckAccumulativeDays();
        yield return new WaitForEndOfFrame();

        UpdateView();

        //call UpdateWealth  after getting wealth
        EventsManager.OnUpdateWealth();
    }

    void InitView()
    {
        //all claim buttons and checkList are off, all black frames are on
        for (int i = 0; i < 7; i++)
        {
            claimButton[i].SetActive(false);
            frameBlack[i].SetActive(true);
            checkList[i].SetActive(false);
        }
    }

    void UpdateView()
    {
        for (int i = 0; i < 7; i++)
        {
            // Claimed days get a check mark and lose their claim text and button; unclaimed days
            // keep what CheckAvailableBonus set.
            if (gameData.isBonusClaimed[i])
            {
                checkList[i].SetActive(true);

                textClaim[i].SetActive(false);
                claimButton[i].SetActive(false);
            }
        }
    }

    void CheckAvailableBonus()
    {
        // A counter of n marks indexes 0 to n-1 available, so a counter of 3 opens days 1 to 3.
        // Values outside 1 to 7 change nothing, and no flag is set back to false here.
        switch (gameData.dailyBonusCounter)
        {
            case 1:
                gameData.isBonusAvailable[0] = true;
                break;
            case 2:
                gameData.isBonusAvailable[0] = true;
                gameData.isBonusAvailable[1] = true;
                break;
            case 3:
                gameData.isBonusAvailable[0] = true;
                gameData.isBonusAvailable[1] = true;
                gameData.isBonusAvailable[2] = true;
                break;
            case 4:
                gameData.isBonusAvailable[0] = true;
                gameData.isBonusAvailable[1] = true;
                gameData.isBonusAvailable[2] = true;
                gameData.isBonusAvailable[3] = true;
                break;
            case 5:
                gameData.isBonusAvailable[0] = true;
                gameData.isBonusAvailable[1] = true;
                gameData.isBonusAvailable[2] = true;
                gameData.isBonusAvailable[3] = true;
                gameData.isBonusAvailable[4] = true;
                break;
            case 6:
                gameData.isBonusAvailable[0] = true;
                gameData.isBonusAvailable[1] = true;
                gameData.isBonusAvailable[2] = true;
                gameData.isBonusAvailable[3] = true;
                gameData.isBonusAvailable[4] = true;
                gameData.isBonusAvailable[5] = true;
                break;
            case 7:
                gameData.isBonusAvailable[0] = true;
                gameData.isBonusAvailable[1] = true;
                gameData.isBonusAvailable[2] = true;
                gameData.isBonusAvailable[3] = true;
                gameData.isBonusAvailable[4] = true;
                gameData.isBonusAvailable[5] = true;
                gameData.isBonusAvailable[6] = true;
                break;
        }

        // Button and frame visibility follow the saved flags rather than only the counter, so days
        // made available earlier stay open.
        for (int i = 0; i < 7; i++)
        {
            if (gameData.isBonusAvailable[i])
            {
                claimButton[i].SetActive(true);
                frameBlack[i].SetActive(false);
            }
            else
            {
                claimButton[i].SetActive(false);
                frameBlack[i].SetActive(true);
            }
        }
    }

    void CheckAccumulativeDays()
    {
        // Any change in day or month since the last saved check counts as one new day, however
        // many days have passed.
        if (gameData.lastCheckedDay != todayDay || gameData.lastCheckedMonth != todayMonth)
        {
            Debug.Log("Different Day");
            // Below seven the counter grows by one per new day, so 4 becomes 5 and day 5 unlocks.
            // At seven it stays there until all seven rewards are claimed.
            if (gameData.dailyBonusCounter < 7)
            {
                gameData.dailyBonusCounter = gameData.dailyBonusCounter + 1;
                gameData.SaveProgress();

                CheckAvailableBonus();
            }
            else if (gameData.dailyBonusCounter >= 7 && gameData.isBonusClaimed[0] == true && gameData.isBonusClaimed[1] == true && gameData.isBonusClaimed[2] == true && gameData.isBonusClaimed[3] == true && gameData.isBonusClaimed[4] == true && gameData.isBonusClaimed[5] == true && gameData.isBonusClaimed[6] == true)
            {
                gameData.dailyBonusCounter = 1; // start the week again

                // reset checks and available also!
                for (int i = 0; i < 7; i++)
                {
                    gameData.isBonusClaimed[i] = false;
                    gameData.isBonusAvailable[i] = false;
                }
                gameData.isBonusAvailable[0] = true; // only day 1 bonus available

                gameData.SaveProgress();

                CheckAvailableBonus();
            }

            //analytics
            EventsManager.OnAnalyticsDailyReward(gameData.dailyBonusCounter.ToString());

            // The new date is saved even when the counter is unchanged, so later opens on the same
            // date take the Same Day branch.
            SetNewCheckDate();
        }
        else
        {
            Debug.Log("Same Day");
        }
    }

    void SetNewCheckDate()
    {
        gameData.lastCheckedDay = todayDay;
        gameData.lastCheckedMonth = todayMonth;
        gameData.SaveProgress();
    }

    public void OnBackButtonPress()
    {
        Debug.Log("Back Button pressed");
        AudioController.Play("button_back");
        // Scenes are loaded by name, so these names must match scenes in the build.
        Application.LoadLevel("RCSplashScreen");
    }

    public void OnNextButtonPress()
    {
        Debug.Log("Next Button pressed");
        AudioController.Play("button_next");
        Application.LoadLevel("RCMainMenu");
    }

    public void OnButtonClaim(int bonusNum)
    {
        Debug.Log("Claim Button pressed");
        AudioController.Play("button_select");

        // bonusNum is 1-based. Days 3, 5 and 7 give 1, 3 and 5 diamonds, and days 1, 2, 4 and 6
        // give money rising from 10000 to 100000.
        switch (bonusNum)
        {
            case 1:
                Debug.Log("claim 1");
                gameData.money = gameData.money + 10000;
                break;
            case 2:
                Debug.Log("claim 2");
                gameData.money = gameData.money + 30000;
                break;
            case 3:
                Debug.Log("claim 3");
                gameData.diamond = gameData.diamond + 1;
                //analytics
                EventsManager.OnAnalyticsSourceDiamond("Daily Reward Day 3");
                break;
            case 4:
                Debug.Log("claim 4");
                gameData.money = gameData.money + 50000;
                break;
            case 5:
                Debug.Log("claim 5");
                gameData.diamond = gameData.diamond + 3;
                //analytics
                EventsManager.OnAnalyticsSourceDiamond("Daily Reward Day 5");
                break;
            case 6:
                Debug.Log("claim 6");
                gameData.money = gameData.money + 100000;
                break;
            case 7:
                Debug.Log("claim 7");
                gameData.diamond = gameData.diamond + 5;
                //analytics
                EventsManager.OnAnalyticsSourceDiamond("Daily Reward Day 7");
                break;
            default:
                Debug.Log("clain wrong bonusNum");
                break;
        }
        // bonusNum must be 1 to 7, because after subtracting one it indexes isBonusClaimed even in
        // the default case. The claim is saved before the wealth display and the view are
        // refreshed.
        gameData.isBonusClaimed[bonusNum - 1] = true;
        gameData.SaveProgress();
        EventsManager.OnUpdateWealth();
        UpdateView();

    }


}
