/*
 * Loops the object from its starting position by an offset given in canvas units and converted to
 * screen pixels. Each finished tween restarts the move.
 */
using UnityEngine;

public class WinMove : MonoBehaviour {

	public float Time;
	public float X;
	public float Y;
	Vector3 First;
	public	iTween.EaseType type;

	GameObject GO;
	float canvasHeight, canvasWidth;
	void Start () {
		GO = gameObject;
		First = GO.transform.position;
		canvasHeight = FindObjectOfType<Canvas>().GetComponent<RectTransform>().rect.height;
		canvasWidth = FindObjectOfType<Canvas>().GetComponent<RectTransform>().rect.width;
		Move();
	}
	
	public void Move()
	{
		GO.transform.position = First;
		// For example, a 1080-wide canvas on a 540-pixel screen halves X, so X = 100 moves the
		// object 50 pixels.
		iTween.MoveTo(GO.gameObject, iTween.Hash("position", new Vector3(First.x + X * (Screen.width / canvasWidth),
		 First.y + Y * (Screen.height / canvasHeight), First.z),
			"time", Time, "easetype", type, "oncomplete", "Move", "oncompletetarget", gameObject));
	}
}
