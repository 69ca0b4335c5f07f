/*
 * Shows the end-of-round summary for the dishes game. Start turns the final score into 0–3 stars,
 * records any stars above the chapter's best, adds the score to money, saves, and then runs
 * StartScoreBar. That coroutine fills the score bar in steps. As it crosses each threshold it
 * chains that star's grow, shrink and glow tweens, and it finishes with the rating text from
 * ShowTopText. Share and video results arrive through EventsManager, pay one-time bonuses and
 * raise a notification. While that notification is up, isShowingPopup blocks the navigation
 * handlers.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DishesSummaryScreen : MonoBehaviour {
	public GameObject star1, star2, star3;
	public GameObject bright1, bright2, bright3;
	public GameObject score1, score2;
	public GameObject totalMoney, totalDiamond;
	public GameObject scoreBar, starBar;
	public GameObject topText;
	public int totalStars;
	public int goalScore;
	
	/// <summary>
	/// Each flag makes its star animate only once, since later bar steps also pass the lower
	/// thresholds.
	/// </summary>
	bool star1HasReached, star2HasReached, star3HasReached;
	
	/// <summary>
	/// Set by every notification result and cleared by OnCloseNotif or the closePopup action; while
	/// set, the menu, retry and next-level handlers do nothing.
	/// </summary>
	private bool isShowingPopup;
	private GameObject popupScreen;
	
	/// <summary>
	/// Start delay applied to every star tween and to the top-text tween.
	/// </summary>
	private float delay;
	
	/// <summary>
	/// Each flag allows one payout per screen instance: the first for a successful share, the
	/// second for a watched video.
	/// </summary>
	bool hasReceivedFBBonus = false;
	bool hasReceivedTwitterBonus = false;

	public GameObject videoButton;
	
	/// <summary>
	/// OnDisable removes these subscriptions so the static events stop calling a disabled or
	/// destroyed screen.
	/// </summary>
	void OnEnable() {
		EventsManager.onPostNotificationE += OnReceivePostNotification;
		EventsManager.onNotificationActionE += OnNotificationAction;
	}

	void OnDisable() {
		EventsManager.onPostNotificationE -= OnReceivePostNotification;
		EventsManager.onNotificationActionE -= OnNotificationAction;
	}
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
		
		// The video button is set to active or locked only here, so it keeps that state even if
		// ads become ready later.
		if(AdsManager.Instance.isUnityAdsReady)
		{
			videoButton.GetComponent<tk2dSprite>().SetSprite("twt-button");
			videoButton.GetComponent<tk2dButton>().enabled = true;	
		}
		else
		{
			videoButton.GetComponent<tk2dSprite>().SetSprite("video-button-lock");
			videoButton.GetComponent<tk2dButton>().enabled = false;	
		}
		
		// Stars start at zero size with glows hidden so the bar coroutine can pop them in.
		star1.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		star2.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		star3.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		bright1.SetActive(false);
		bright2.SetActive(false);
		bright3.SetActive(false);
		
		StartCoroutine(StartScoreBar());
		
		score1.GetComponent<tk2dTextMesh>().text = DishesController.Instance.score.ToString();
		score1.GetComponent<tk2dTextMesh>().Commit();
		
		score2.GetComponent<tk2dTextMesh>().text = DishesController.Instance.cleanBowlNum.ToString();
		score2.GetComponent<tk2dTextMesh>().Commit();
		
		// Thresholds are strict for stars 1 and 2: with goalScore 900, a score of 600 gives 1 star
		// and 601 gives 2; reaching 900 gives 3.
		if(DishesController.Instance.score >= goalScore)
			totalStars = 3;
		else if(DishesController.Instance.score > goalScore/3f*2f)
			totalStars = 2;
		else if(DishesController.Instance.score > goalScore/3f)
			totalStars = 1;
		else
			totalStars = 0;
		
		//write progress
		if(totalStars > GameData.Instance.minigameStarCollected[LevelData.Instance.chapter])
		{
			// Only the gain over the chapter's best is added to the global star count: a best of 1
			// and a result of 3 adds 2 and stores 3, while a lower result changes nothing.
			GameData.Instance.star += (totalStars - GameData.Instance.minigameStarCollected[LevelData.Instance.chapter]);
			GameData.Instance.minigameStarCollected[LevelData.Instance.chapter] = totalStars;
		}
		
		// The whole score is paid as money on every finish, whatever the stars, and saved before
		// the totals are shown.
		GameData.Instance.AddMoney(DishesController.Instance.score);
		GameData.Instance.SaveProgress();
		
		totalMoney.GetComponent<tk2dTextMesh>().text = "¥" + GameData.Instance.money;
		totalMoney.GetComponent<tk2dTextMesh>().Commit();
		totalDiamond.GetComponent<tk2dTextMesh>().text = GameData.Instance.diamond.ToString();
		totalDiamond.GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Plays the star sound, shrinks the star from full size to 0.7 over 0.1 s, then turns on its
	/// glow; a num outside 1–3 only plays the sound.
	/// </summary>
	void DecreaseStarSize(int num) {
		//play audio get star
		AudioController.Play ("get_star");
		
		switch(num)
		{
		case 1:
			// decrease star size
			star1.transform.DOScale(new Vector3(0.7f, 0.7f, star1.transform.localScale.z), 0.1f).SetEase(Ease.Linear).OnComplete(()=>{
				ShowStarLight (1);
			});
			break;
		case 2:
			star2.transform.DOScale(new Vector3(0.7f, 0.7f, star1.transform.localScale.z), 0.1f).SetEase(Ease.Linear).OnComplete(()=>{
				ShowStarLight (2);
			});
			break;
		case 3:
			star3.transform.DOScale(new Vector3(0.7f, 0.7f, star1.transform.localScale.z), 0.1f).SetEase(Ease.Linear).OnComplete(()=>{
				ShowStarLight (3);
			});
			break;
		}
	}
	
	/// <summary>
	/// Turns on the glow and rotates it toward 30 degrees on z over 150 s, reversing endlessly; the
	/// tween is not stopped anywhere here.
	/// </summary>
	void ShowStarLight(int num) {
		switch(num) {
		case 1:
			bright1.SetActive(true);
			bright1.transform.DOLocalRotate(new Vector3(bright1.transform.rotation.x, bright1.transform.rotation.y, 30.0f), 150.0f, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
			break;
		case 2:
			bright2.SetActive(true);
			bright2.transform.DOLocalRotate(new Vector3(bright2.transform.rotation.x, bright2.transform.rotation.y, 30.0f), 150.0f, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
			break;
		case 3:
			bright3.SetActive(true);
			bright3.transform.DOLocalRotate(new Vector3(bright3.transform.rotation.x, bright3.transform.rotation.y, 30.0f), 150.0f, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
			break;
		}
	}
	
	/// <summary>
	/// Fills the bar by 100 points every 0.05 s until it reaches the score or the goal. With goal
	/// 900 and score 350 the steps are 100, 200, then 350 (snapped, since 400 passes the score);
	/// 350 crosses 300, pops star 1, and the bar ends at 350/900. The else-if chain pops at most
	/// one star per step, checking the highest first.
	/// </summary>
	IEnumerator StartScoreBar() {
		for(int i = 0;
		    i < DishesController.Instance.score && i < goalScore;
		    )
		{
			i = i + 100;
			
			// Snaps to the score, then clamps to the goal, so a score above the goal ends the bar
			// on the goal and the star3 equality test below matches.
			if(i + 100 > DishesController.Instance.score)
				i = DishesController.Instance.score;
			if(i > goalScore)
				i = goalScore;
			
			if(i == goalScore && star3HasReached == false) {
				starBar.GetComponent<tk2dSprite>().spriteId = starBar.GetComponent<tk2dSprite>().GetSpriteIdByName("bar3");
				star3.transform.DOScale(new Vector3(1.0f, 1.0f, star3.transform.localScale.z), 0.3f).SetDelay(delay).SetEase(Ease.Linear).OnComplete(()=>{
					DecreaseStarSize(3);
				});

				star3HasReached = true;
			}
			else if(i > goalScore/3f*2f && star2HasReached == false) {
				starBar.GetComponent<tk2dSprite>().spriteId = starBar.GetComponent<tk2dSprite>().GetSpriteIdByName("bar4");
				star2.transform.DOScale(new Vector3(1.0f, 1.0f, star2.transform.localScale.z), 0.3f).SetDelay(delay).SetEase(Ease.Linear).OnComplete(()=>{
					DecreaseStarSize(2);
				});
				star2HasReached = true;
			}
			else if(i > goalScore/3f && star1HasReached == false) {
				starBar.GetComponent<tk2dSprite>().spriteId = starBar.GetComponent<tk2dSprite>().GetSpriteIdByName("bar5");
				star1.transform.DOScale(new Vector3(1.0f, 1.0f, star1.transform.localScale.z), 0.3f).SetDelay(delay).SetEase(Ease.Linear).OnComplete(()=>{
					DecreaseStarSize(1);
				});
				star1HasReached = true;
			}
			
			// Bar width is i as a fraction of the goal, clamped to the 0–1 range.
			float factor = (float)i/goalScore;
			factor = Mathf.Clamp01(factor);
			scoreBar.transform.localScale = new Vector3(factor, 1.0f, 1.0f);
			
			yield return new WaitForSeconds(0.05f);
		}
		
		// A zero score skips the loop entirely, so the bar is set here to a nearly zero width.
		if(DishesController.Instance.score == 0) {
			scoreBar.transform.localScale = new Vector3(0.0000000001f, 1.0f, 1.0f);
		}
			
		ShowTopText();
	}
	
	/// <summary>
	/// Picks the rating sprite from totalStars, with 0 and 1 sharing one, then slides the text to y
	/// 575 over 0.1 s.
	/// </summary>
	void ShowTopText() {
		Debug.Log ("masuk sini");
		tk2dSprite spt = topText.GetComponent<tk2dSprite>();
		switch(totalStars)
		{
		case 0:
			spt.spriteId = spt.GetSpriteIdByName("not_bad");
			break;
		case 1:
			spt.spriteId = spt.GetSpriteIdByName("not_bad");
			break;
		case 2:
			spt.spriteId = spt.GetSpriteIdByName("good_job");
			break;
		case 3:
			spt.spriteId = spt.GetSpriteIdByName("perfect");
			break;
		}
		
		topText.transform.DOMoveY(575.0f, 0.1f).SetDelay(delay).SetEase(Ease.Linear);
	}
	
	/// <summary>
	/// Navigation handlers ignore taps while a notification is up and reset the time scale before
	/// loading a scene.
	/// </summary>
	void OnReturnMenu() {
		if(isShowingPopup)
			return;
		
		Time.timeScale = 1.0f;
		Application.LoadLevel("RCWorldMap");
	}
	
	void OnRetry() {
		if(isShowingPopup)
			return;
		
		Time.timeScale = 1.0f;
		Application.LoadLevel("RCDishes");
	}

	void OnNextLevel() {
		if(isShowingPopup)
			return;
		
		// Next level is fixed at 11, and the index is chapter * 20 + level - 1, so chapter 2 gives
		// 40 + 10 = 50.
		LevelData.Instance.level = 11;
		LevelData.Instance.levelIndex = LevelData.Instance.chapter * 20 + (LevelData.Instance.level-1);
		
		Application.LoadLevel("RCGame");
		
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// EventName.OnShareSuccess is a post result, any other type is a video result; each bonus is
	/// paid at most once while this screen lives.
	/// </summary>
	void OnReceivePostNotification(int type, bool isSuccess) { 
		// The notification is shown for every result; the branches below only choose its text and
		// any bonus.
		notificationObject.SetActive(true);
		
		if(type == EventName.OnShareSuccess) {
			if(isSuccess) //success
			{
				isShowingPopup = true;
				if(hasReceivedFBBonus == false)
				{
					Debug.Log("Bonus sharing");
					notificationText.text = Localization.Get("popupPostSuccessWithBonus").Replace("\\n","\n");
					notificationText.Commit();
					
					// The share bonus is a tenth of the score with integer division, so 457 pays
					// 45; OnUpdateWealth lets other wealth displays refresh.
					GameData.Instance.AddMoney(DishesController.Instance.score/10);
					EventsManager.OnUpdateWealth();
					totalMoney.GetComponent<tk2dTextMesh>().text = "¥" + GameData.Instance.money;
					totalMoney.GetComponent<tk2dTextMesh>().Commit();
					
					hasReceivedFBBonus = true;
				}
				else
				{
					notificationText.text = Localization.Get ("popupPostSuccess").Replace("\\n","\n");
					notificationText.Commit();
				}
			}
			else //failed
			{
				isShowingPopup = true;
				notificationText.text = "Sharing\nfailed";
				notificationText.Commit();
			}
		}
		else {
			if(isSuccess)
			{
				isShowingPopup = true;
			
				if(hasReceivedTwitterBonus == false)
				{
					notificationText.text = "Thanks for\nwatching video\nYou got 1 diamond";
					notificationText.Commit();
					
					// The video bonus is one diamond, reported to analytics with "Video Ads" as
					// its source.
					GameData.Instance.AddDiamond(1);
					EventsManager.OnUpdateWealth();
					EventsManager.OnAnalyticsSourceDiamond("Video Ads");
					totalDiamond.GetComponent<tk2dTextMesh>().text = GameData.Instance.diamond.ToString();
					totalDiamond.GetComponent<tk2dTextMesh>().Commit();
					
					hasReceivedTwitterBonus = true;
				}
				else
				{
					notificationText.text = "Thanks for\nwatching video";
					notificationText.Commit();
				}
			}
			else
			{
				isShowingPopup = true;
				
				notificationText.text = "Video is\nnot available";
				notificationText.Commit();
			}
		}
	}
	
	/// <summary>
	/// This handler can only be reached when Start enabled the button.
	/// </summary>
	void OnVideoButton() {
		Debug.Log ("OnVideoButton");
		AdsManager.Instance.ShowVideoAds();
	}
	
	/// <summary>
	/// Only "closePopup" is handled: it clears the popup flag and destroys popupScreen, and other
	/// action names are ignored.
	/// </summary>
	void OnNotificationAction(string actionName) { 
		switch(actionName) {
		case "closePopup":
			isShowingPopup = false;
			Destroy(popupScreen);
			break;
		}
	}
	
	public GameObject notificationObject;
	public tk2dTextMesh notificationText;
	/// <summary>
	/// Hides the notification and clears the flag, which re-enables navigation.
	/// </summary>
	void OnCloseNotif() {
		notificationObject.SetActive(false);
		isShowingPopup = false;
	}
}
