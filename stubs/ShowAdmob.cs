// Stand-in for the rewarded-video ad plug-in (ShowAdmob): no ad network is reached; the video is taken
// as watched to the end, then the reward event runs. One object is kept across scenes (KeptAcrossScenes).
using UnityEngine;
using UnityEngine.Events;

public class ShowAdmob : KeptAcrossScenes<ShowAdmob>
{
	public static ShowAdmob Instance
	{
		get { return kept; }
	}

	public void videoButtonClicked(UnityEvent reward)
	{
		Debug.Log("Rewarded video: watched to the end");
		reward.Invoke();
	}
}
