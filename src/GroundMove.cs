/*
 * Places a drone at a random spot on Awake, then on Start sends it along one of three named iTween
 * paths, picked at random, moving back and forth over 40 seconds. Touching a "Bottle"-tagged
 * object stops the tween, and leaving any collision restarts it on a freshly picked path.
 */
using UnityEngine;

public class GroundMove : MonoBehaviour
{
	//ドロ−ンの初期位置
	private void Awake()
	{
		// x falls in 1.1 to 4.9 and y in 0.5 to 3.7, while z stays fixed at 0.5.
		float x = Random.Range(1.1f, 4.9f);
		float y = Random.Range(0.5f, 3.7f);
		transform.gameObject.transform.position = new Vector3(x, y, 0.5f);
	}

	// Use this for initialization
	void Start()
	{
		// Integer Random.Range excludes the max, so this yields 0, 1 or 2.
		int randam = Random.Range(0, 3);
		switch (randam)
		{
			case 0:
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Drone"), "time", 40, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
				break;
			case 1:
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Drone2"), "time", 40, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
				break;
			case 2:
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Drone3"), "time", 40, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
				break;
			default:
				break;
		}
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "Bottle")
		{
			iTween.Stop(gameObject);
		}
	}
	public void OnCollisionExit(Collision collision)
	{
		// This runs on exit from any collider, not only a Bottle, and the new path may differ from
		// the previous one.
		int randam = Random.Range(0, 3);
		switch (randam)
		{
			case 0:
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Drone"), "time", 40, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
				break;
			case 1:
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Drone2"), "time", 40, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
				break;
			case 2:
				iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Drone3"), "time", 40, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
				break;
			default:
				break;
		}
	}
}
