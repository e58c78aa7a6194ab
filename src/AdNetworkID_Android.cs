/*
 * Holds the game's fixed feedback, package and analytics strings, and two static calls that
 * request interstitial ads. Each call acts only on an Android device outside the editor, so
 * desktop and editor runs make no ad request.
 */
using UnityEngine;

public class AdNetworkID_Android
{
	public const string FLURRY_ID = "TRUCKPARKING_FLURRY_ID";
	public const string EMAIL_SUBJECT = "Truck Parking Feedback";
	public const string PACKAGE_NAME = "com.example.truckparking";
	public const string EMAIL_VERSION = "1.0";
	public const string EMAIL_ID = "feedback@example.com";
	public const string MORE_APPS_URL = "https://www.example.com/more-apps";

	public static void LoadAdNetworks()
	{
		if(Application.platform == RuntimePlatform.Android && !Application.isEditor)
		{
			LeadBoltWrapper.LoadInterstitial();
		}
	}

	public static void loadMainMenu()
	{
		if(Application.platform == RuntimePlatform.Android && !Application.isEditor)
		{
			AdMob.showInterstitial();
		}
	}
}
