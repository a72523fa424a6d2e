/*
 * Build-wide settings: level and world counts, font and analytics string fields, the distribution
 * version types, the chosen VERSION_TYPE with its version string and bundle id, and an ad flag.
 * The button scripts read VERSION_TYPE to hide themselves or pick a store page, and the static
 * constructor derives FLURRY_KEY from it.
 */
using UnityEngine;

static class Game {
	public const int NUM_LEVELS = 9;
	public const int NUM_WORLDS = 9;
	public const int NUM_REGULARLY_UNLOCKED_WORLDS = 7;
	/// <summary>
	/// Numerically, 7 equals NUM_REGULARLY_UNLOCKED_WORLDS and 8 equals NUM_WORLDS - 1.
	/// </summary>
	public const int WORLD_UNUNOCTIUM = 7;
	public const int WORLD_PLASMA = 8;
	public const int NUM_REWARDS_TO_UNLOCK_WORLD_PLASMA = 162;
	#region Font Settings
	public static string fontBoldName;
	public static string fontBoldMatName;
	public static float fontBoldLineSpacing;
	public static string fontBookName;
	public static string fontBookMatName;
	public static float fontBookLineSpacing;
	#endregion
	#region Analytics
	/// <summary>
	/// No initializer; the static constructor fills it from one of the per-version keys below.
	/// </summary>
	public static string FLURRY_KEY;
	public static string FLURRY_KEY_FULL = "YOUR_FLURRY_KEY_FULL";
	public static string FLURRY_KEY_DEMO = "YOUR_FLURRY_KEY_DEMO";
	public static string FLURRY_KEY_POCKETCHANGE = "YOUR_FLURRY_KEY_POCKETCHANGE";
	/// <summary>
	/// NOOK and KINDLE hold the same string as FULL, and the two UBINURI store keys share one
	/// value.
	/// </summary>
	public static string FLURRY_KEY_NOOK = "YOUR_FLURRY_KEY_FULL";
	public static string FLURRY_KEY_KINDLE = "YOUR_FLURRY_KEY_FULL";
	public static string FLURRY_KEY_HOTEL = "YOUR_FLURRY_KEY_HOTEL";
	public static string FLURRY_KEY_MOBILE_STREAMS = "YOUR_FLURRY_KEY_MOBILE_STREAMS";
	public static string FLURRY_KEY_MOBIROO = "YOUR_FLURRY_KEY_MOBIROO";
	public static string FLURRY_KEY_FULL_MEEP = "YOUR_FLURRY_KEY_FULL_MEEP";
	public static string FLURRY_KEY_DEMO_MEEP = "YOUR_FLURRY_KEY_DEMO_MEEP";
	public static string FLURRY_KEY_FULL_UBINURI = "YOUR_FLURRY_KEY_UBINURI";
	public static string FLURRY_KEY_DEMO_UBINURI = "YOUR_FLURRY_KEY_UBINURI";
	public static string FLURRY_KEY_SMARTPASS_UBINURI = "YOUR_FLURRY_KEY_SMARTPASS_UBINURI";
	public static string FLURRY_KEY_FULL_APPSLIB = "YOUR_FLURRY_KEY_FULL_APPSLIB";
	public static string FLURRY_KEY_DEMO_APPSLIB = string.Empty;
	public static string FLURRY_KEY_FULL_SAMSUNGAPPS = "YOUR_FLURRY_KEY_FULL_SAMSUNGAPPS";
	public static string FLURRY_KEY_DEMO_SAMSUNGAPPS = string.Empty;
	#endregion
	
	public static string STORE_KEY = "YOUR_STORE_PUBLIC_KEY";
	
	#region Generic game data
	public enum VersionType {FULL, DEMO, POCKETCHANGE, NOOK, KINDLE, HOTEL, FULL_MOBILE_STREAMS, FULL_MOBIROO, FULL_MEEP, DEMO_MEEP, FULL_UBINURI, DEMO_UBINURI, SMARTPASS_UBINURI, FULL_APPSLIB, DEMO_APPSLIB, FULL_SAMSUNGAPPS, DEMO_SAMSUNGAPPS};
	#endregion
	
	public const int DIM_SCREEN_TIME = 30;
	
	public const int MAIN_MENU = 100;
	
	public const string LANGUAGE = "English";
	
	public static string startScene = "splash";
		
	public static string VERSION = "1.3a";
	/// <summary>
	/// These are static fields, not constants, so they can change at run time, but FLURRY_KEY is
	/// fixed from whatever VERSION_TYPE holds when the static constructor runs.
	/// </summary>
	public static VersionType VERSION_TYPE = VersionType.DEMO;
	public static string BUNDLE_ID = "dk.lorvario.neonzonedemo";
	
	
	public static bool SHOW_AD = true;
	
	/// <summary>
	/// C# runs the field initializers above first, once, before Game is first used, so with
	/// VERSION_TYPE = DEMO this sets FLURRY_KEY to FLURRY_KEY_DEMO; later changes to VERSION_TYPE
	/// do not rerun it.
	/// </summary>
	static Game() {
		switch (VERSION_TYPE) {
		case VersionType.FULL:
			FLURRY_KEY = FLURRY_KEY_FULL;
			break;
		case VersionType.DEMO:
			FLURRY_KEY = FLURRY_KEY_DEMO;
			break;
		case VersionType.POCKETCHANGE:
			FLURRY_KEY = FLURRY_KEY_POCKETCHANGE;
			break;
		case VersionType.NOOK:
			FLURRY_KEY = FLURRY_KEY_NOOK;
			break;
		case VersionType.KINDLE:
			FLURRY_KEY = FLURRY_KEY_KINDLE;
			break;
		case VersionType.HOTEL:
			FLURRY_KEY = FLURRY_KEY_HOTEL;
			break;
		case VersionType.FULL_MOBILE_STREAMS:
			FLURRY_KEY = FLURRY_KEY_MOBILE_STREAMS;
			break;
		case VersionType.FULL_MOBIROO:
			FLURRY_KEY = FLURRY_KEY_MOBIROO;
			break;
		case VersionType.FULL_MEEP:
			FLURRY_KEY = FLURRY_KEY_FULL_MEEP;
			break;
		case VersionType.DEMO_MEEP:
			FLURRY_KEY = FLURRY_KEY_DEMO_MEEP;
			break;
		case VersionType.FULL_UBINURI:
			FLURRY_KEY = FLURRY_KEY_FULL_UBINURI;
			break;
		case VersionType.DEMO_UBINURI:
			FLURRY_KEY = FLURRY_KEY_DEMO_UBINURI;
			break;
		case VersionType.SMARTPASS_UBINURI:
			FLURRY_KEY = FLURRY_KEY_SMARTPASS_UBINURI;
			break;
		case VersionType.FULL_APPSLIB:
			FLURRY_KEY = FLURRY_KEY_FULL_APPSLIB;
			break;
		case VersionType.DEMO_APPSLIB:
			FLURRY_KEY = FLURRY_KEY_DEMO_APPSLIB;
			break;
		case VersionType.FULL_SAMSUNGAPPS:
			FLURRY_KEY = FLURRY_KEY_FULL_SAMSUNGAPPS;
			break;
		case VersionType.DEMO_SAMSUNGAPPS:
			FLURRY_KEY = FLURRY_KEY_DEMO_SAMSUNGAPPS;
			break;
		// All 17 VersionType members have their own case, so only a value cast from outside the
		// enum reaches this branch.
		default:
			FLURRY_KEY = string.Empty;
			break;
		}
	}
}
