/*
 * Each start cancels pending Android notifications and schedules one reminder 3*60*60 = 10800
 * seconds, three hours, ahead.
 */
using UnityEngine;

public class LocalNotif : MonoBehaviour {

	// Use this for initialization
	void Start () {
		EtceteraAndroid.cancelAllNotifications();
		EtceteraAndroid.scheduleNotification( 3 * 60 * 60, "Air strike bomber", "The enemies invade the city, come to strike them!", "The enemies invade the city, come to strike them!", "", -1 );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
