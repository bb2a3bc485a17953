/*
 * Drives the camera from a state held in sttCam. In Level, Impossible, Zenmode, SpaceMode,
 * ChallengeMode and CityMode it tracks the bottle horizontally. The other four modes only advance
 * the state. A Fail state shakes the camera once per failure, and Start or End return to Play once
 * a tiny delay after Start has passed.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	/// <summary>
	/// Only the first camera to run Start is kept.
	/// </summary>
	public static CameraFollow instance;
	public GameObject Bottle;
	private float offsetX;
	public StatusCamera sttCam;
	private bool isFail;

	private float timeStart;
	public Vector2 veloccity;
	public float smoothtimeX, smoothtimeY;
	public float shakeTimer;
	public float shakeAmount;

	private void Start()
	{
		if (instance == null)
		{
			instance = this;
		}
		Bottle = GameObject.FindGameObjectWithTag("Bottle");
		offsetX = 0;
		sttCam = StatusCamera.Start;
		timeStart = Time.time;
}
	/// <summary>
	/// LateUpdate runs after this frame's movement, so the camera reads the bottle's settled
	/// position.
	/// </summary>
	private void LateUpdate()
	{
		if (Bottle == null)
		{
			Bottle = GameObject.FindGameObjectWithTag("Bottle");
		}

		

		switch (InitializeGame.instance._gameMode.ModesReal)
		{
			case ModelID.Level:
			case ModelID.Impossible:
			case ModelID.Zenmode:
			case ModelID.SpaceMode:
			case ModelID.ChallengeMode:
			case ModelID.CityMode:
				if (sttCam == StatusCamera.Start)
				{
					// A Slerp factor of 1 snaps straight to the bottle's x and keeps the camera's
					// own y and z.
					transform.position = Vector3.Slerp(transform.position, new Vector3(Bottle.transform.position.x + offsetX, transform.position.y, transform.position.z), 1);
					// timeStart is set only in Start, so after the first moment this moves to Play
					// on the next frame.
					if (Time.time > timeStart + 0.001f)
					{
						sttCam = StatusCamera.Play;
					}
				}

				if (sttCam == StatusCamera.Fail)
				{
					// isFail is never cleared in this class, so the shake is armed only on the
					// first Fail.
					if (!isFail)
					{
						SakeCamera(0.05f, 0.5f);
						isFail = true;
					}
					if (shakeTimer >= 0)
					{
						Vector2 shakePos = Random.insideUnitCircle * shakeAmount;
						// Each frame adds a random offset of up to shakeAmount to the current
						// position, so offsets build up over the 0.5 s shake.
						transform.position = new Vector3(transform.position.x + shakePos.x, transform.position.y + shakePos.y, transform.position.z);
						shakeTimer -= Time.deltaTime;
					}
				}

				if (sttCam == StatusCamera.End)
				{
					// offsetX stays 0 here, so this eases to the bottle's x over 0.75 s.
					iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(Bottle.transform.position.x + offsetX * 1.72f, transform.position.y, transform.position.z), "time", 0.75f, "easetype", iTween.EaseType.linear));
					
					if (Time.time > timeStart + 0.01f)
					{
						sttCam = StatusCamera.Play;
					}
				}

				break;
			case ModelID.EndLess:
			case ModelID.FreeMode:
			case ModelID.DroneMode:
			case ModelID.TableMode:
				if (sttCam == StatusCamera.Start)
				{
					if (Time.time > timeStart + 0.001f)
					{
						sttCam = StatusCamera.Play;
					}
				}

				if (sttCam == StatusCamera.Fail)
				{
					if (!isFail)
					{
						SakeCamera(0.05f, 0.5f);
						isFail = true;
					}
					if (shakeTimer >= 0)
					{
						Vector2 shakePos = Random.insideUnitCircle * shakeAmount;
						transform.position = new Vector3(transform.position.x + shakePos.x, transform.position.y + shakePos.y, transform.position.z);
						shakeTimer -= Time.deltaTime;
					}
				}

				if (sttCam == StatusCamera.End)
				{
					if (Time.time > timeStart + 0.001f)
					{
						sttCam = StatusCamera.Play;
					}
				}
				break;
		}
	}


	public void SakeCamera(float sakePow, float sakeDur)
	{
		shakeAmount = sakePow;
		shakeTimer = sakeDur;
	}
}
