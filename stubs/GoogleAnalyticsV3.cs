// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): no service is reached; each screen
// the game logs is written through Debug.Log. Like the plug-in, one object is kept across scenes.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	static GoogleAnalyticsV3 instance;

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LogScreen(string title)
	{
		Debug.Log("Analytics screen: " + title);
	}
}
