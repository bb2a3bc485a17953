/*
 * Spawns the UI prefab at the origin on start, and logs a screen view naming the game mode if an
 * analytics object exists.
 */
using UnityEngine;

public class LoadUIController : MonoBehaviour {
	public GameObject UI;
	GoogleAnalyticsV3 googleanalytics;
	void Start () {
		Instantiate(UI, new Vector3(0, 0, 0), Quaternion.identity);
		googleanalytics = FindObjectOfType<GoogleAnalyticsV3>();
        if (googleanalytics != null)
        {
            googleanalytics.LogScreen("play map " + InitializeGame.instance._gameMode.ModesReal);
        }
	}
}
