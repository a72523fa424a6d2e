/*
 * Rating button. Start keeps it only once a given level is completed and the version type is
 * allowed. Select plays the click sound, records the click, and opens the store page for this
 * build; NOOK and KINDLE on Android send an Android intent through JNI instead of a URL.
 */
using UnityEngine;

public class ClickableRate : ClickableObject {
	void Start() {
		// It survives only if PersistentData reports "level0_15" completed and the type is none of
		// the nine listed. FULL, DEMO, POCKETCHANGE, NOOK, KINDLE, FULL_UBINURI, FULL_APPSLIB and
		// DEMO_APPSLIB can keep it.
		if (!PersistentData.CurrentLevelHasBeenCompleted("level0_15")
			|| Game.VERSION_TYPE == Game.VersionType.FULL_MOBILE_STREAMS
			|| Game.VERSION_TYPE == Game.VersionType.FULL_MOBIROO
			|| Game.VERSION_TYPE == Game.VersionType.HOTEL
			|| Game.VERSION_TYPE == Game.VersionType.FULL_MEEP
			|| Game.VERSION_TYPE == Game.VersionType.DEMO_MEEP
			|| Game.VERSION_TYPE == Game.VersionType.DEMO_UBINURI
			|| Game.VERSION_TYPE == Game.VersionType.SMARTPASS_UBINURI
			|| Game.VERSION_TYPE == Game.VersionType.FULL_SAMSUNGAPPS
			|| Game.VERSION_TYPE == Game.VersionType.DEMO_SAMSUNGAPPS) {
			Destroy(gameObject);
			return;
		}
	}
	
	public override void Select() {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		// The tracked label is this object's name, not a fixed string like the other buttons use.
		Tracker.Click(name);
		
		// Only FULL, DEMO, FULL_UBINURI, NOOK and KINDLE have cases. For POCKETCHANGE,
		// FULL_APPSLIB or DEMO_APPSLIB, which Start lets through, a select gives only the sound
		// and the tracked click. On platforms without an inner case, a debug message is logged.
		switch (Game.VERSION_TYPE) {
		case Game.VersionType.FULL:
			switch (Application.platform) {
			case RuntimePlatform.IPhonePlayer:
				Application.OpenURL("http://itunes.apple.com/us/app/neon-zone-tilt-turn-puzzle/id465072849?ls=1&mt=8");
				break;
			case RuntimePlatform.Android:
				Application.OpenURL("https://market.android.com/details?id=dk.lorvario.neonzone");
				break;
			default:
				Debug.Log("OPEN App Store or Android Market for rating the full version");
				break;
			}
			break;
		case Game.VersionType.DEMO:
			switch (Application.platform) {
			case RuntimePlatform.IPhonePlayer:
				Application.OpenURL("http://itunes.apple.com/us/app/neon-zone-free-tilt-turn-puzzle/id473552425?mt=8");
				break;
			case RuntimePlatform.Android:
				Application.OpenURL("https://play.google.com/store/apps/details?id=dk.lorvario.neonzonedemo");
				break;
			default:
				Debug.Log("OPEN App Store or Android Market for rating the demo version");
				break;
			}
			break;
		case Game.VersionType.FULL_UBINURI:
			switch (Application.platform) {
			case RuntimePlatform.Android:
				Application.OpenURL("https://play.google.com/store/apps/details?id=dk.lorvario.ubinuri.neonzone");
				break;
			default:
				Debug.Log("OPEN App Store or Android Market for rating the full version");
				break;
			}
			break;
		case Game.VersionType.NOOK:
			switch (Application.platform) {
			case RuntimePlatform.Android:
				//open up BN store on that page
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				
				AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
				intent.Call<AndroidJavaObject>("setAction","com.bn.sdk.shop.details");
				intent.Call<AndroidJavaObject>("putExtra","product_details_ean","2940043868626");
				
				currentActivity.Call ("startActivity", intent);
				break;
			default:
				Debug.Log("OPEN Barnes and Noble store for rating");
				break;
			}
			break;
		case Game.VersionType.KINDLE:
			switch (Application.platform) {
			case RuntimePlatform.Android:
				//open amazon store page for rating
				AndroidJavaClass unityPlayer2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity2 = unityPlayer2.GetStatic<AndroidJavaObject>("currentActivity");
				
				AndroidJavaClass uri = new AndroidJavaClass("android.net.Uri");
				AndroidJavaObject intent2 = new AndroidJavaObject("android.content.Intent");
				
				intent2.Call<AndroidJavaObject>("setAction","android.intent.action.VIEW");
				intent2.Call<AndroidJavaObject>("setData", uri.CallStatic<AndroidJavaObject>("parse","http://www.amazon.com/gp/mas/dl/android?p=dk.lorvario.amazon.neonzone"));
				
				currentActivity2.Call ("startActivity", intent2);
				break;
			default:
				Debug.Log("OPEN Amazon store for rating");
				break;
			}
			break;
		}
	}
}
