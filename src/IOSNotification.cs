using UnityEngine;
using System;

#if UNITY_IPHONE || UNITY_ANDROID
public class IOSNotification : MonoBehaviour {

	public static void NotificationMessage( string message , int hour , bool isRepeatDay  )
	{
		int year = DateTime.Now.Year;
		int month = DateTime.Now.Month;
		int day = DateTime.Now.Day;
		DateTime newDate = new DateTime( year , month , day , hour , 0 , 0 );
		NotificationMessage( message , newDate , isRepeatDay );
	}
	
	public static void NotificationMessage( string message ,DateTime newDate , bool isRepeatDay  )
	{
	}


	// Use this for initialization
	void Awake () {
		CleanNotification();
	}

	void OnApplicationPause( bool paused )
	{
		if ( paused )
		{
			//local NotificationS
			if ( AdManager.Instance && AdManager.Instance.m_hlInterface.market_reviwed_status == 0 )
			{
				return;
			}
			int fullTime = EnergyManager.GetFullAddTime();
			if ( fullTime >= 1 )
			{
				NotificationMessage( "你的油箱已加满，快去战斗吧!" , System.DateTime.Now.AddSeconds( fullTime ) , false );
			}
		}
		else 
		{
			CleanNotification();
		}
	}

	private void CleanNotification()
	{
	}


}
#endif
