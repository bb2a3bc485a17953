/*
 * Replays a recorded bottle path when the game controller asks for it. A clone of tempBottle is
 * placed at the first stored pose and then steps through the stored positions and rotations, one
 * per physics step. When the list runs out, the clone is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowRecord : MonoBehaviour {
    
    bool isShowHistory;
	int countListTG, tg;
	List<TempBottle> ListTG;
	public GameObject tempBottle;
    GameObject replayBottle;

	void Start () {
		StartCoroutine(CheckShowHistory());
	}

	void FixedUpdate()
	{
		// While the replay runs, each fixed step starts a coroutine that waits for the next fixed
		// update and applies one pose.
		if (isShowHistory)
		{
			StartCoroutine(ShowHistory());
		}
	}

	IEnumerator CheckShowHistory()
	{
		yield return new WaitForSeconds(0f);
			if (GameController.instance.isShowRecord)
			{	
				isShowHistory = true;

					// Replays the path stored for the previous level, Level - 1, on the map ID that the
					// landing code gives it, wrapped from level 221 on.
					ListTG = GameController.instance.model.MapInfo.Find(x => x.ID == (GameController.instance.checkLoopMap ? GameController.instance.model.Level % 220 : GameController.instance.model.Level - 1)).ListTemp;
					countListTG = ListTG.Count;
					tg = 0;
					replayBottle = Instantiate(tempBottle, new Vector3(ListTG[0].TempX, ListTG[0].TempY, ListTG[0].TempZ), Quaternion.Euler(ListTG[0].RotX, ListTG[0].RotY, ListTG[0].RotZ));
			}

	}

	IEnumerator ShowHistory()
	{
		yield return new WaitForFixedUpdate();
			// Reaching the end of the list stops the replay and removes the clone.
			if (tg == countListTG)
			{
				isShowHistory = false;
				Destroy(replayBottle);
			}
			else
			{
				replayBottle.transform.localPosition = new Vector3(ListTG[tg].TempX, ListTG[tg].TempY, ListTG[tg].TempZ);
				replayBottle.transform.localRotation = Quaternion.Euler(ListTG[tg].RotX, ListTG[tg].RotY, ListTG[tg].RotZ);
				tg++;

		}
	}
}
