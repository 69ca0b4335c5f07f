/*
 * Builds a promotional share message that includes the player's earned money and passes it to a
 * native Android plugin's static share method, then posts a share-success event. Start caches the
 * plugin class and current activity in static fields, so CallShare depends on Start having run on
 * some instance first. OnButtonVideo only forwards to the ads manager.
 */
using UnityEngine;

public class Share : MonoBehaviour
{
	private string[] shareText;
	private static AndroidJavaClass sharePluginClass ;
	private static AndroidJavaClass unityPlayer ;
	private static AndroidJavaObject currActivity ;

	void Start () {
		// The field is static, so whichever instance runs Start last sets the class that every
		// CallShare uses.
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
		// The array is rebuilt on each click, so every template uses the current moneyEarned
		// value.
		this.shareText = new string[3];
		
		shareText[0]="Earned ¥"+SingletonMonoBehaviour<LevelController>.Instance.moneyEarned.ToString()+" selling delicious #Ramen, Become the Best Ramen Chef in #RamenCelebrity by #MELMENIA & #Fentaza #gamedev";
		shareText[1]="Celebrities are craving for my Ramen! I’ve earned ¥"+SingletonMonoBehaviour<LevelController>.Instance.moneyEarned.ToString()+" profit in #RamenCelebrity #MELMENIA & #FentazaGames #gamedev";
		shareText[2]="Visit my new Ramen Shop & have delicious Ramen! I’ve earned ¥"+SingletonMonoBehaviour<LevelController>.Instance.moneyEarned.ToString()+" from #RamenCelebrity #MELMENIA #FentazaGames #gamedev";
		
		// The int overload of Random.Range excludes its upper bound, so randomIdx is 0, 1 or 2,
		// matching the three templates.
		int randomIdx = Random.Range( 0, 3 );
		
		Debug.Log ("SHARE -> "+shareText[randomIdx]+" share.example/app");
		
		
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
		// The arguments go over as an object array in the order handline, subject, text.
		sharePluginClass.CallStatic("share",new object[3] { handline, subject, text });
		Debug.Log( "share call end" );
		
		// Posted whenever CallStatic returns; no result is read back from the plugin.
		EventsManager.PostNotification(EventName.OnShareSuccess,true);
		
	}
}
