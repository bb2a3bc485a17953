/*
 * Launches and tracks a thrown bottle through its Rigidbody. Setting check starts a throw in the
 * next Update, which applies force and torque, but only once the camera is in Play and no throw is
 * in progress. While the bottle is in Fly state, FixedUpdate records one position and rotation
 * sample per physics step. A win, or a throw too weak to pass the mode's threshold, resets the
 * shared state.
 */
using Facebook.Unity;
using Observer;
using System.Collections.Generic;
using UnityEngine;

public class AddForceForObject : MonoBehaviour
{
	/// <summary>
	/// Last instance to run Awake wins, so other scripts reach the most recently woken bottle.
	/// </summary>
	public static AddForceForObject instance;
	public float _power, _rotation;
	public Vector3 posAddforce = Vector3.one, vector1, vector2;
	public bool check, checkStand;
	public float hightBottle;
	public Rigidbody rb;
	public bool isPlayed;
	public bool isPlayAgain;
	public StatusBottle sttBot;
	public List<TempBottle> ListTempTG = new List<TempBottle>();

	private void _MakeInstance()
	{
		instance = this;
	}

	private void Awake()
	{
		rb = transform.GetComponent<Rigidbody>();
		sttBot = StatusBottle.Start;
		_MakeInstance();
		
	}

	public void Update()
	{
		if (rb == null)
		{
			rb = transform.GetComponent<Rigidbody>();
		}

		// The peak height is zeroed before throwing so that this flight's highest point is tracked
		// fresh.
		if (check == true)
		{
			hightBottle = 0;
			ThrowGameObjectWithForce();
			check = false;
		}

		if (hightBottle < transform.position.y)
		{
			hightBottle = transform.position.y;
		}

		if (checkStand == true)
		{
			// Once the bottle has dropped more than 1 unit below its peak, angular drag becomes
			// 0.5 in TableMode and 1.1 otherwise, which damps the spin.
			if (hightBottle - 1 > transform.position.y)
			{
				if (transform.eulerAngles.z > -35f && transform.eulerAngles.z < 35f)
				{
					if (InitializeGame.instance._gameMode.ModesReal == ModelID.TableMode)
					{
						rb.angularDrag = 0.5f;
					}
					else
					{
						rb.angularDrag = 1.1f;
					}
				}
				else
				{
					if (InitializeGame.instance._gameMode.ModesReal == ModelID.TableMode)
					{
						rb.angularDrag = 0.5f;
					}
					else
					{
						rb.angularDrag = 1.1f;
					}
				}
			}
		}

		// Runs on every frame while the game stays won, so the bottle is held in its reset state.
		if (GameController.instance.isDie == GameOver.Win)
		{
			ResetValue();
		}
	}

	private void FixedUpdate()
	{
		if (sttBot == StatusBottle.Fly)
		{
			// A new coroutine starts on each physics step, and each one stores its sample before
			// its first yield.
			StartCoroutine(Playback());
		}
	}

	public System.Collections.IEnumerator Playback()
	{
		TempBottle xxx = new TempBottle();
		xxx.TempX = transform.position.x;
		xxx.TempY = transform.position.y;
		xxx.TempZ = transform.position.z;
		xxx.RotX = transform.rotation.eulerAngles.x;
		xxx.RotY = transform.rotation.eulerAngles.y;
		xxx.RotZ = transform.rotation.eulerAngles.z;
		ListTempTG.Add(xxx);
		xxx = new TempBottle();
		yield return new WaitForFixedUpdate();
	}

	public void ThrowGameObjectWithForce()
	{
		if (CameraFollow.instance.sttCam == StatusCamera.Play && isPlayed == false)
		{
			float forcepower;
			if (InitializeGame.instance._gameMode.ModesReal == ModelID.TableMode)
			{
				forcepower = 12000f;
			}
			else
			{
				forcepower = 8000f;
			}

			// Thresholds are 12000 in TableMode and 8000 otherwise; a weaker throw is cancelled
			// and the state is reset.
			if (_power < forcepower)
			{
				sttBot = StatusBottle.Start;
				isPlayed = false;
				checkStand = false;
				check = false;
				posAddforce = Vector3.one;
				hightBottle = 0;
				rb.angularDrag = 0f;
				rb.drag = 1f;
			}
			else
			{
				// Horizontal part is x/y, with 1 used when y is 0 so there is no division by zero;
				// the default (1,1,1) gives direction (1,1,0) scaled by _power.
				Vector3 vectorForward = new Vector3((posAddforce.y == 0) ? 1 : posAddforce.x / posAddforce.y, 1, 0);
				rb.AddForce(vectorForward * _power);
				if (InitializeGame.instance._gameMode.ModesReal == ModelID.TableMode)
				{
					_rotation = 20000f;
				}
                else
                {
					_rotation = 4600f;
				}
				// Spin is zeroed so the torque below always starts from rest.
				rb.angularVelocity = Vector3.zero;
				rb.AddTorque(new Vector3(0, 1, 1) * _rotation);
				// Blocks further throws until ResetValue clears it.
				isPlayed = true;
				if (sttBot == StatusBottle.Start)
				{
					sttBot = StatusBottle.Fly;
				}
			}
		}
	}

	public void ResetValue()
	{
		sttBot = StatusBottle.Start;
		isPlayed = false;
		checkStand = false;
		check = false;
		posAddforce = UnityEngine.Vector3.one;
		hightBottle = 0;
		rb.angularDrag = 0f;
		rb.drag = 1f;
	}


}
