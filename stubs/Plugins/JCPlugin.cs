using UnityEngine;

// Stand-in for the JC plugin behind JCBridge (billing, interstitial ads, leaderboards). Each frame a
// pending purchase request is answered unpaid (-1), cleared and logged; ad, leaderboard and
// achievement requests are logged and cleared. Only a test's own call may set answerPaid, which
// answers with the requested pack's number instead.
public class JCPlugin : MonoBehaviour
{
	public static bool answerPaid;

	public void Update()
	{
		if (JCBridge.inAppRequest != 0)
		{
			JCBridge.inAppResponse = answerPaid ? JCBridge.inAppRequest : -1;
			Debug.Log("JC plugin: purchase of pack " + JCBridge.inAppRequest + " answered " + JCBridge.inAppResponse);
			JCBridge.inAppRequest = 0;
		}
		if (JCBridge.lbNumber != 0 || JCBridge.lbScore != 0)
		{
			Debug.Log("JC plugin: score " + JCBridge.lbScore + " submitted to leaderboard " + JCBridge.lbNumber);
			JCBridge.lbNumber = JCBridge.lbScore = 0;
		}
		if (JCBridge.interstitialLaunch) Debug.Log("JC plugin: interstitial ad");
		if (JCBridge.lbLaunch) Debug.Log("JC plugin: leaderboards");
		if (JCBridge.achLaunch) Debug.Log("JC plugin: achievements");
		JCBridge.interstitialLaunch = JCBridge.lbLaunch = JCBridge.achLaunch = false;
	}
}
