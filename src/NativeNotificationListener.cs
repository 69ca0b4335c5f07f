/*
 * Listens for clicked native notifications and, when debug is on, logs every field. It also
 * schedules further notifications based on the keys present. Awake hands the agent a static flag
 * shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class NativeNotificationListener : MonoBehaviour {

	static bool _instanceFound = false;
	void Awake(){
		NativeNotificationAgent.RetainGameObject( ref _instanceFound, gameObject );
	}

	void OnEnable() {
		NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
	}
	
	void OnDisable() {
		NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
	}

	public bool debug = true;

	void OnNotificationClicked (Dictionary<string,string> notification)
	{
		// Both the logging and the scheduling sit inside this check, so with debug false a click
		// does nothing here.
		if ( debug ) {
			Debug.Log( GetType().ToString()+"::OnNotificationClicked fired. notification.fields -> "+notification.Count );
			List<string> keys = new List<string>( notification.Keys );
			for ( int i = 0; i < keys.Count; ++i ) {
				string key = keys[i];
				string value = notification[key];
				if ( value != null )
					Debug.Log( "notification[\""+key+"\"] -> "+value );
				// A notif1 key with a non-null value schedules the three-day notification, and
				// notif5 the two-day one; both can run for one click.
				if(key == "notif1" && value != null){
					Debug.Log("key notif1 called");
					NotificationManager.Instance.CreateNotifEvery3Days();
				}

				if(key == "notif5" && value != null){
					Debug.Log("key notif5 called");
					NotificationManager.Instance.CreateNotifEvery2Days();
				}
			}
		}
	}
}
