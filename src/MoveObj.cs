/*
 * Loops the object from First to Second forever: when a move finishes, iTween calls Move again,
 * which snaps the object back to First.
 */
using UnityEngine;

public class MoveObj : MonoBehaviour {

	public float Time;
	public Vector3 First;
	public Vector3 Second;
	public	iTween.EaseType type;

	GameObject GO;

	void Start () {
		GO = gameObject;
		Move();
	}
	
	public void Move()
	{
		GO.transform.position = First;
		iTween.MoveTo(GO.gameObject, iTween.Hash("position", new Vector3(Second.x, Second.y, Second.z),
			"time", Time, "easetype", type, "oncomplete", "Move", "oncompletetarget", gameObject));
	}
}
