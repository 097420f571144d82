/*
 * Holds process-wide static settings: ad unit and game identifiers assigned once in the static
 * constructor, a mediation flag, an ad timer defaulting to 90 and a call counter starting at zero.
 */
using UnityEngine;
public class GlobalVariable
{

	public static string banneradmob;
	public static string interadmob;
	public static string unityadsrewardvideo;
	// mediation adv for admob inter 
	public static string mediationinteradmob;
	public static string mediationrewardedvideoadmob;
	public static bool mediationadmob;
	public static float timerad = 90f;
	public static int numbercalladsunity=0;
	static GlobalVariable ()
	{
		banneradmob = "YOUR_BANNER_AD_UNIT_ID";
		interadmob = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		unityadsrewardvideo ="YOUR_UNITY_ADS_GAME_ID";
		// mediation adv for admob inter 
		mediationinteradmob = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		mediationrewardedvideoadmob = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
	}
}
