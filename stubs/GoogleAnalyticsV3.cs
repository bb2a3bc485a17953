// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): no service is reached; each screen
// the game logs is written through Debug.Log. Like the plug-in, one object is kept across scenes (KeptAcrossScenes).
using UnityEngine;

public class GoogleAnalyticsV3 : KeptAcrossScenes<GoogleAnalyticsV3>
{
	public void LogScreen(string title)
	{
		Debug.Log("Analytics screen: " + title);
	}
}
