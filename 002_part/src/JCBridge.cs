/*
 * Records leaderboard, achievement and interstitial requests in static fields for other code to
 * read. The static setters only store values or raise flags, and nothing here acts on them or
 * lowers them. Awake resets every field to zero or false.
 */
using UnityEngine;

public class JCBridge : MonoBehaviour
{

	public static int inAppRequest;
	public static int inAppResponse;
	
	public static int lbNumber;
	public static int lbScore;
	public static bool lbLaunch;
	public static bool achLaunch;
	public static bool interstitialLaunch;
	
	void Awake()
	{
		inAppRequest=0;
		inAppResponse=0;
		lbNumber=0;
		lbScore=0;
		lbLaunch=false;
		achLaunch=false;
		interstitialLaunch=false;
	}
	
	public static void SubmitScore(int leaderboardSerialNumberInUltimateMobileSettings, int leaderboardScoreToBeSubmitted)
	{
		// A second call before the values are read overwrites the first.
		JCBridge.lbNumber=leaderboardSerialNumberInUltimateMobileSettings;
		JCBridge.lbScore=leaderboardScoreToBeSubmitted;
	}
	
	public static void LaunchLeaderboards()
	{
		JCBridge.lbLaunch=true;
	}
	
	public static void LaunchAchievements()
	{
		JCBridge.achLaunch=true;
	}
	
	public static void LaunchAdInterstitial()
	{
		JCBridge.interstitialLaunch=true;
	}
}
