/*
 * Shares a minigame result through a native Android share plugin, taking the figure from
 * DishesController.score and presenting it as money earned. Start caches the plugin class and
 * activity in static fields that CallShare reads, and a share-success event follows each plugin
 * call.
 */
using UnityEngine;

public class ShareMinigame : MonoBehaviour
{
	private string[] shareText;
	private static AndroidJavaClass sharePluginClass ;
	private static AndroidJavaClass unityPlayer ;
	private static AndroidJavaObject currActivity ;

	void Start () {
		// These statics are separate from the share script's fields, so this script's Start must
		// run before its own CallShare.
		sharePluginClass = new AndroidJavaClass("com.ari.tool.UnityAndroidTool");
		if(sharePluginClass == null)
		{
			Debug.Log("sharePluginClass is null");
		}else{
			Debug.Log("sharePluginClass is not null");
		}
		
		unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
	}

	public void OnClick()
	{
		Debug.Log ("[Share] Android Click");
		// The templates are rebuilt on every click so they pick up the score at that moment.
		this.shareText = new string[3];
		
		shareText[0]="Earned ¥"+SingletonMonoBehaviour<DishesController>.Instance.score.ToString()+" selling delicious #Ramen, Become the Best Ramen Chef in #RamenCelebrity by #MELMENIA & #Fentaza #gamedev";
		shareText[1]="Celebrities are craving for my Ramen! I’ve earned ¥"+SingletonMonoBehaviour<DishesController>.Instance.score.ToString()+" profit in #RamenCelebrity #MELMENIA & #FentazaGames #gamedev";
		shareText[2]="Visit my new Ramen Shop & have delicious Ramen! I’ve earned ¥"+SingletonMonoBehaviour<DishesController>.Instance.score.ToString()+" from #RamenCelebrity #MELMENIA #FentazaGames #gamedev";
		
		// Random.Range(0, 3) with ints returns 0, 1 or 2, never 3, so each of the three templates
		// can be chosen.
		int randomIdx = Random.Range( 0, 3 );
		
		Debug.Log ("SHARE -> "+shareText[randomIdx]+" share.example/app");
		
		
		// The same link suffix is added for the log line above and for the shared text, so both
		// show the same message.
		CallShare( "MELMENIA Ramen Celebrity", "MELMENIA Ramen Celebrity - Money Earned", shareText[randomIdx] + " share.example/app" );

	}
	
	
	public void OnButtonVideo()
	{
		Debug.Log ("OnButtonVideo");
		SingletonMonoBehaviour<AdsManager>.Instance.ShowVideoAds();
	}
	
	
	
	public static void CallShare( string handline, string subject, string text ) 
	{
		Debug.Log( "share call start" );
		sharePluginClass.CallStatic("share",new object[3] { handline, subject, text });
		Debug.Log( "share call end" );
		
		// The event fires once the plugin call returns, without any confirmation from the share
		// sheet.
		EventsManager.PostNotification(EventName.OnShareSuccess,true);
		
	}
}
