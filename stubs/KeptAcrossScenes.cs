// Part of the plug-in stand-ins (GoogleAnalyticsV3, NativeShare, ShowAdmob): like those plug-ins, each
// keeps one object across scenes, and the copy that a reload of the menu scene makes goes again.
using UnityEngine;

public abstract class KeptAcrossScenes<T> : MonoBehaviour where T : KeptAcrossScenes<T>
{
	protected static T kept;

	void Awake()
	{
		if (kept != null)
		{
			Destroy(gameObject);
			return;
		}
		kept = (T)this;
		DontDestroyOnLoad(gameObject);
	}
}
