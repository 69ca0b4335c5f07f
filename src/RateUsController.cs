/*
 * Lets the player pick a star rating by pressing on star colliders, then routes them. Under four
 * stars opens a feedback email prefilled with the rating and device details; four or more opens
 * the store page and saves that the game was rated. The summary screen is hidden on start and
 * shown again when either button dismisses this object.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using com.ootii.Messages;

public class RateUsController : MonoBehaviour {
	public GameObject[] StarObject;
	public int StarCount {get;private set;}

	public GameObject summaryScreen;

	GameObject tempStar;
	Ray RateUsRay;
	RaycastHit RateUsHit;

	string email ;
	string subject;
	string body;

	// Use this for initialization
	void Start () {
		summaryScreen = GameObject.Find ("SummaryScreen(Clone)");
		summaryScreen.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// Only Star or Reset hits count. tempStar remembers the last object touched, so holding
		// over the same star does not recompute.
		RateUsRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButton(0)  && Physics.Raycast(RateUsRay, out RateUsHit, Camera.main.farClipPlane))
		{
			if(!RateUsHit.collider.gameObject.CompareTag("Reset") && !RateUsHit.collider.gameObject.CompareTag("Star"))
				return;

			if(tempStar != RateUsHit.collider.gameObject)
			{
				// Reset leaves the rating at zero.
				StarCount = 0;
				tempStar = RateUsHit.collider.gameObject;
				if(tempStar.CompareTag("Reset"))
				{
					SetStar(StarCount);
				}
				else if(tempStar.CompareTag("Star"))
				{
					for(int i = 0;i<StarObject.Length;i++)
					{
						if(StarObject[i] == tempStar)
						{
							// A star at index 2 gives a rating of 3.
							StarCount = (i+1);
							SetStar(StarCount);
							break;
						}
					}
				}
			}
		}
	}

	void SetStar(int numStar)
	{
		// Shows the first numStar renderers: with five stars, numStar 3 shows indices 0–2 and
		// hides 3–4, and 0 hides all.
		for (int i = 0; i < StarObject.Length; i++)
		{
			if(i+1 > numStar)
			{
				StarObject[i].renderer.enabled = false;
			}
			else
			{
				StarObject[i].renderer.enabled = true;
			}
		}
	}

	void OnRateUsButtonClicked(){
		AudioController.Play ("button_next");
		Debug.LogWarning (StarCount + " Stars Rated");
		// A rating of zero also counts as under four and sends feedback.
		if (StarCount < 4){
			Debug.Log("Send Email");
			SendEmail();
		}else{
			Debug.Log("Go to Google Play Store page");
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorvilor.android.ramencelebrity");
			SingletonMonoBehaviour<GameData>.Instance.isAlreadyRateUs = true;
			SingletonMonoBehaviour <GameData>.Instance.SaveProgress();
		}
		Destroy (this.gameObject);
		summaryScreen.SetActive (true);
	}

	void OnCloseButtonClicked()
	{
		AudioController.Play ("button_back");
		Destroy (this.gameObject);
		summaryScreen.SetActive (true);
	}

	void SendEmail(){		
			email = "feedback@ramen-game.example";
			subject = MyEscapeURL("[MELMENIA Ramen Celebrity Android] Rate Us - Feedback");
			body = MyEscapeURL("\n\nPlease tell us your feedback for MELMENIA Ramen Celebrity!\nYour star rating: " + StarCount.ToString() 
								+ "\n\n\n\n\n Model: " + SystemInfo.deviceModel
								+ "\n OS: " + SystemInfo.operatingSystem
								+ "\n Name: " + SystemInfo.deviceName
								+ "\n Type: " + SystemInfo.deviceType.ToString()
								+ "\n UID: " + SystemInfo.deviceUniqueIdentifier
								+ "\n Game Version: v1.0.0");
			Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url)
	{
		// EscapeURL writes spaces as '+', which mail clients show literally in a mailto link, so
		// they become %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
