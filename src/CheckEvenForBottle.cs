/*
 * Decides whether a flipped bottle has landed upright on the right platform, then runs either the
 * win or the fail sequence. Update refreshes a grounded flag from overlap boxes every frame. While
 * the bottle is flying, OnCollisionEnter sends a hit on an accepted GroundBox into the
 * DelayCheckInGround coroutine and fails any other hit, and a Plane hit or a GroundBox trigger
 * fails the throw as well. DelayCheckInGround waits until the rigidbody is at rest, then tests the
 * platform, the grounded flag and the tilt, and starts PlayNext or PlayerDie. These coroutines
 * share isDie and a few once-per-landing flags, and they drive the GameController,
 * AddForceForObject, InitializeGame, CameraFollow, WindController and MusicBackGround singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckEvenForBottle : MonoBehaviour
{
	/// <summary>
	/// Probe points for the grounded test. Each one is the centre of an overlap box sized by
	/// groundCheckRadius.
	/// </summary>
	public Transform[] groundCheck;
	/// <summary>
	/// Passed as the half extents of each box, not as a radius. The boxes do not turn with the
	/// bottle, because the query uses Quaternion.identity.
	/// </summary>
	public Vector3 groundCheckRadius;
	/// <summary>
	/// Only colliders on these layers count as ground for the probes.
	/// </summary>
	public LayerMask whatIsGround;
	[SerializeField]
	private bool _isGrounded;
	/// <summary>
	/// Rigidbody whose velocity and angular velocity must both compare equal to zero before a
	/// landing is judged.
	/// </summary>
	private Rigidbody _myBody;
	/// <summary>
	/// Switched off on a fail. On a win it is switched on, or switched off and on again if it is
	/// already active.
	/// </summary>
	public GameObject patical;
	public float time;
	public float timecheck = 1f;
	/// <summary>
	/// Set after the first fail adds a try. Nothing in this class clears it, so one component
	/// instance adds at most one try.
	/// </summary>
	private bool isADDTrie;
	/// <summary>
	/// Lets the score and high-score update in PlayNext run once per win. returnIsAddStore clears
	/// it half a second later.
	/// </summary>
	private bool isADDHightScotr;
	/// <summary>
	/// Lets PlayNext run its win sequence once per landing. returnIsAddStore clears it.
	/// </summary>
	private bool isAddScore;
	private bool isStayPlane;
	/// <summary>
	/// Once true, OnCollisionEnter ignores further hits, a pending landing check turns into a fail
	/// and PlayNext hands over to PlayerDie. Only Start sets it back to false.
	/// </summary>
	private bool isDie;

	/// <summary>
	/// Wind strength saved by DelayCheckInGround in city mode. PlayNext writes it back after a
	/// city-mode win.
	/// </summary>
	private float tgGio;
	/// <summary>
	/// Map ID expected for the current level, recomputed before each use. With checkLoopMap it is
	/// Level % 220 + 1, otherwise it is Level itself.
	/// </summary>
	private int leveltg;

	/// <summary>
	/// Holds the z Euler angle in degrees, read from the transform, for the upright test.
	/// </summary>
	float radian;

	/// <summary>
	/// Keeps the fail sound to one play. Nothing in this class clears it.
	/// </summary>
	private bool isPlaySoundFail;

	private void Awake()
	{
		// Caches the rigidbody, whose motion decides when a landing can be judged.
		_myBody = transform.gameObject.transform.GetComponent<Rigidbody>();
	}
	private void Start()
	{
		// Each new instance starts alive, which lets collisions and PlayNext act.
		isDie = false;
	}
	void Update()
	{
		// The rigidbody is fetched again if it was missing at Awake, since DelayCheckInGround
		// reads it without a null check.
		if (_myBody == null)
		{
			_myBody = transform.gameObject.transform.GetComponent<Rigidbody>();
		}
		// Refreshing the flag every frame keeps it current for DelayCheckInGround, which reads it
		// after several waits.
		_GroundCheckStatus();
	}


	/// <summary>
	/// Each probe overwrites the flag, so after the loop it holds the result of the last transform
	/// in groundCheck only. With an empty array the flag keeps its previous value.
	/// </summary>
	void _GroundCheckStatus()
	{

		foreach (Transform child in groundCheck)
		{
			// OverlapBox returns every collider on whatIsGround that touches the box. An empty
			// array means nothing is under this probe.
			Collider[] _checkCollider = Physics.OverlapBox(child.position, groundCheckRadius, Quaternion.identity, whatIsGround);

			if (_checkCollider.Length == 0)
			{
				_isGrounded = false;
			}
			else
			{
				_isGrounded = true;
			}
		}
	}
	/// <summary>
	/// Judges a collision by game mode, and only while the bottle is in the Fly state. A GroundBox
	/// hit starts the landing check, but level-based modes first require the box's map ID to equal
	/// the expected level ID. Any other tag fails the throw. A Plane hit fails the throw in any
	/// state. Nothing here runs once isDie is set, so later bounces are ignored.
	/// </summary>
	private void OnCollisionEnter(Collision taget)
	{
		if (!isDie)
		{
			
			// ModesReal selects the rule set. Every case applies the same Fly-state gate before
			// looking at the hit.
			switch (InitializeGame.instance._gameMode.ModesReal)
			{
				// Level mode checks the platform ID. For example, with checkLoopMap and Level 221,
				// leveltg is 221 % 220 + 1 = 2, so only a GroundBox whose map ID is 2 counts.
				// Without checkLoopMap the ID must equal Level.
				case ModelID.Level:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							// Every object tagged GroundBox must carry a GroundController with a
							// map, because it is read here without a null check.
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								Debug.Log(1);
								// The landing is not judged yet. The coroutine first waits for the
								// bottle to come to rest.
								StartCoroutine(DelayCheckInGround(taget));
							}
							else
							{
								// Landing on a platform other than the current one fails the
								// throw. isDie is set first because PlayerDie runs its fail branch
								// only when the flag is true.
								isDie = true;
								StartCoroutine(PlayerDie());

							}
						}
						else
						{
							// While flying, any tag other than GroundBox fails the throw.
							isDie = true;
							StartCoroutine(PlayerDie());

						}
					}
					break;
				// Endless mode accepts any GroundBox and does no map ID check.
				case ModelID.EndLess:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							StartCoroutine(DelayCheckInGround(taget));
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());

						}
					}
					break;
				// Impossible mode checks the map ID as Level mode does. Every fail here also
				// rebuilds the Impossible map list and sets Level back to 1 before PlayerDie
				// starts.
				case ModelID.Impossible:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								StartCoroutine(DelayCheckInGround(taget));
							}
							else
							{
								isDie = true;
								// The reset comes before the fail sequence, so any level that
								// PlayerDie shows later reads the reset value.
								GameController.instance.model.MapInfo = InitializeGame.instance.CreateMap(ModelID.Impossible);
								GameController.instance.model.Level = 1;
								StartCoroutine(PlayerDie());
							}
						}
						else
						{
							isDie = true;
							GameController.instance.model.MapInfo = InitializeGame.instance.CreateMap(ModelID.Impossible);
							GameController.instance.model.Level = 1;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// Zen mode uses the same map ID rule as Level mode.
				case ModelID.Zenmode:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								StartCoroutine(DelayCheckInGround(taget));
							}
							else
							{
								isDie = true;
								StartCoroutine(PlayerDie());
							}
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// Space mode uses the same map ID rule as Level mode.
				case ModelID.SpaceMode:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								StartCoroutine(DelayCheckInGround(taget));
							}
							else
							{
								isDie = true;
								StartCoroutine(PlayerDie());
							}
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// Free mode accepts any GroundBox, like Endless.
				case ModelID.FreeMode:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							StartCoroutine(DelayCheckInGround(taget));
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// Challenge mode uses the map ID rule. Its try limit is handled in PlayerDie.
				case ModelID.ChallengeMode:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								StartCoroutine(DelayCheckInGround(taget));
							}
							else
							{
								isDie = true;
								StartCoroutine(PlayerDie());
							}
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// City mode uses the map ID rule. The wind is handled in DelayCheckInGround and
				// PlayNext.
				case ModelID.CityMode:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{

							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								StartCoroutine(DelayCheckInGround(taget));
							}
							else
							{
								isDie = true;
								StartCoroutine(PlayerDie());
							}
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// Drone mode accepts any GroundBox.
				case ModelID.DroneMode:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							StartCoroutine(DelayCheckInGround(taget));
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// Table mode accepts any GroundBox.
				case ModelID.TableMode:
					if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
					{
						if (taget.transform.tag == "GroundBox")
						{
							StartCoroutine(DelayCheckInGround(taget));
						}
						else
						{
							isDie = true;
							StartCoroutine(PlayerDie());
						}
					}
					break;
				// Any other mode ignores the collision here. The Plane test below still applies.
				default:
					break;
			}
			// This test runs after the mode switch and does not look at the Fly state, so touching
			// a Plane fails the throw even while resting. If the switch above already failed this
			// hit, PlayerDie starts a second time. Its once-only flags stop the sound and the try
			// count from repeating.
			if (taget.transform.tag == "Plane")
			{
				switch (InitializeGame.instance._gameMode.ModesReal)
				{
					case ModelID.Level:
						break;
					case ModelID.EndLess:
						break;
					case ModelID.Impossible:
						// Only Impossible mode resets its map list and level when a Plane is hit.
						GameController.instance.model.MapInfo = InitializeGame.instance.CreateMap(ModelID.Impossible);
						GameController.instance.model.Level = 1;
						break;
					case ModelID.Zenmode:
						break;
					case ModelID.SpaceMode:
						break;
					case ModelID.FreeMode:
						break;
					case ModelID.ChallengeMode:
						break;
					case ModelID.CityMode:
						break;
					case ModelID.DroneMode:
						break;
					case ModelID.TableMode:
						break;
					default:
						break;
				}
				isDie = true;
				StartCoroutine(PlayerDie());
			}
		}



	}

	/// <summary>
	/// Entering a trigger tagged GroundBox fails the throw while the bottle is flying or has just
	/// won (EndTrue). Unlike the collision handler, it does not check isDie first, so it can start
	/// PlayerDie again on a bottle that has already failed.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{

		if (AddForceForObject.instance.sttBot == StatusBottle.Fly || AddForceForObject.instance.sttBot == StatusBottle.EndTrue)
		{
			if (other.transform.tag == "GroundBox")
			{
				switch (InitializeGame.instance._gameMode.ModesReal)
				{
					case ModelID.Level:
						break;
					case ModelID.EndLess:
						break;
					case ModelID.Impossible:
						// As with the collision fails, Impossible mode rebuilds its map list and
						// returns to level 1.
						GameController.instance.model.MapInfo = InitializeGame.instance.CreateMap(ModelID.Impossible);
						GameController.instance.model.Level = 1;
						break;
					case ModelID.Zenmode:
						break;
					case ModelID.SpaceMode:
						break;
					case ModelID.FreeMode:
						break;
					case ModelID.ChallengeMode:
						break;
					case ModelID.CityMode:
						break;
					case ModelID.DroneMode:
						break;
					case ModelID.TableMode:
						break;
					default:
						break;
				}
				isDie = true;
				StartCoroutine(PlayerDie());
			}
		}


	}

	/// <summary>
	/// Judges a landing once the bottle has settled. It waits 0.35 s if the rigidbody still moves,
	/// or 0.05 s if it is already still. If both velocities are then zero, it waits 0.05 s more and
	/// applies the mode's rules: the map ID check in level-based modes, the grounded flag, and a
	/// tilt of less than 30 degrees from upright. If the bottle is still moving, a new copy of this
	/// coroutine is started and this one ends, so the check repeats until the body is at rest.
	/// </summary>
	IEnumerator DelayCheckInGround(Collision taget)
	{
		// City mode saves the wind strength and silences it, so the bottle is not pushed over
		// while it settles. PlayNext puts the saved value back on a win. A check started again
		// finds the wind already silenced and keeps the value saved first.
		if (InitializeGame.instance._gameMode.ModesReal == ModelID.CityMode && WindController.instance.windStrength != 0f)
		{
			tgGio = WindController.instance.windStrength;
			WindController.instance.windStrength = 0f;
		}

		radian = (transform.eulerAngles.z) % 360;

		// Unity's == on Vector3 allows tiny differences, so a body that has almost stopped counts
		// as still.
		if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
		{
			yield return new WaitForSeconds(0.35f);
		}
		else
		{
			yield return new WaitForSeconds(0.05f);
		}
		// A body still moving after the wait goes to the retry at the end instead of being judged.
		if (_myBody.velocity == Vector3.zero && _myBody.angularVelocity == Vector3.zero)
		{
			// If a fail was set elsewhere during the wait, this check becomes a fail as well.
			if (!isDie)
			{
				// taget is the collision captured when the check began, so this repeats the tag
				// test from OnCollisionEnter.
				if (taget.transform.tag == "GroundBox")
				{
					// One more short wait before the final decision, so a slight late movement can
					// still count.
					yield return new WaitForSeconds(0.05f);
					switch (InitializeGame.instance._gameMode.ModesReal)
					{
						case ModelID.Level:
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							// The expected ID is recomputed from the current Level, and a mismatch
							// found now still fails the throw.
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								// The flag comes from the last Update before this point. If it is
								// false, the throw fails without an angle test.
								if (_isGrounded)
								{
									radian = (transform.eulerAngles.z) % 360;
									// Upright test on the z angle. It passes for values above 0
									// and below 30, above 330 and below 360, or exactly 0. For
									// example, 25 and 340 pass, while 30, 90 and 330 fail because
									// the bounds are strict.
									if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
									{
										StopCoroutine(DelayCheckInGround(taget));
										// PlayNext runs the win sequence. This run ends when the
										// switch exits.
										StartCoroutine(PlayNext());
									}
									else
									{
										// A tilted bottle gets another 0.15 s to rock back before
										// its angle is judged a second time.
										yield return new WaitForSeconds(0.15f);
										// If motion resumed during that wait, a new check is
										// started so the settled pose is judged later. This run
										// then reaches the break and ends.
										if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(DelayCheckInGround(taget));
										}
										else
										{
											// The angle is read again after the wait, since the
											// bottle may have rocked back toward upright.
											radian = (transform.eulerAngles.z) % 360;
											if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
											{
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayNext());
											}
											else
											{
												// Still tilted while at rest, so the throw fails.
												isDie = true;
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayerDie());
											}
										}
									}
								}
								else
								{
									// At rest but with the grounded flag false, so the bottle
									// fails without an angle test.
									isDie = true;
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayerDie());
								}
							}
							else
							{
								// The platform ID no longer matches the expected level, so the
								// throw fails.
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// Endless skips the ID check and goes straight to the grounded and angle
						// tests, with the same second chance after 0.15 s.
						case ModelID.EndLess:

							if (_isGrounded)
							{
								radian = (transform.eulerAngles.z) % 360;
								if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
								{
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayNext());
								}
								else
								{
									yield return new WaitForSeconds(0.15f);
									if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(DelayCheckInGround(taget));
									}
									else
									{
										radian = (transform.eulerAngles.z) % 360;
										if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayNext());
										}
										else
										{
											isDie = true;
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayerDie());
										}
									}
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// Impossible uses the same tests as Level mode. Each fail path also
						// rebuilds the Impossible map list and resets Level to 1 before PlayerDie.
						case ModelID.Impossible:
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								if (_isGrounded)
								{

									radian = (transform.eulerAngles.z) % 360;
									if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(PlayNext());
									}
									else
									{
										yield return new WaitForSeconds(0.15f);
										if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(DelayCheckInGround(taget));
										}
										else
										{
											radian = (transform.eulerAngles.z) % 360;
											if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
											{
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayNext());
											}
											else
											{
												isDie = true;
												GameController.instance.model.MapInfo = InitializeGame.instance.CreateMap(ModelID.Impossible);
												GameController.instance.model.Level = 1;
												StopCoroutine(DelayCheckInGround(taget));
												Debug.Log(1);
												StartCoroutine(PlayerDie());
											}
										}
									}
								}
								else
								{
									isDie = true;
									GameController.instance.model.MapInfo = InitializeGame.instance.CreateMap(ModelID.Impossible);
									GameController.instance.model.Level = 1;
									StopCoroutine(DelayCheckInGround(taget));
									Debug.Log(2);
									StartCoroutine(PlayerDie());
								}
							}
							else
							{
								isDie = true;
								GameController.instance.model.MapInfo = InitializeGame.instance.CreateMap(ModelID.Impossible);
								GameController.instance.model.Level = 1;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}

							break;
						// Zen mode runs the same ID, grounded and angle tests as Level mode.
						case ModelID.Zenmode:
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								if (_isGrounded)
								{
									radian = (transform.eulerAngles.z) % 360;
									if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(PlayNext());
									}
									else
									{
										yield return new WaitForSeconds(0.15f);
										if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(DelayCheckInGround(taget));
										}
										else
										{
											radian = (transform.eulerAngles.z) % 360;
											if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
											{
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayNext());
											}
											else
											{
												isDie = true;
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayerDie());
											}
										}
									}
								}
								else
								{
									isDie = true;
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayerDie());
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// Space mode runs the same ID, grounded and angle tests as Level mode.
						case ModelID.SpaceMode:

							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								if (_isGrounded)
								{
									radian = (transform.eulerAngles.z) % 360;
									if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(PlayNext());
									}
									else
									{
										yield return new WaitForSeconds(0.15f);
										if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(DelayCheckInGround(taget));
										}
										else
										{
											radian = (transform.eulerAngles.z) % 360;
											if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
											{
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayNext());
											}
											else
											{
												isDie = true;
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayerDie());
											}
										}
									}
								}
								else
								{
									isDie = true;
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayerDie());
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// Free mode runs the grounded and angle tests without an ID check, like
						// Endless.
						case ModelID.FreeMode:
							if (_isGrounded)
							{
								radian = (transform.eulerAngles.z) % 360;
								if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
								{
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayNext());
								}
								else
								{
									yield return new WaitForSeconds(0.15f);
									if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(DelayCheckInGround(taget));
									}
									else
									{
										radian = (transform.eulerAngles.z) % 360;
										if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayNext());
										}
										else
										{
											isDie = true;
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayerDie());
										}
									}
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// Challenge mode runs the same ID, grounded and angle tests as Level mode.
						case ModelID.ChallengeMode:
							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								if (_isGrounded)
								{
									radian = (transform.eulerAngles.z) % 360;
									if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(PlayNext());
									}
									else
									{
										yield return new WaitForSeconds(0.15f);
										if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(DelayCheckInGround(taget));
										}
										else
										{
											radian = (transform.eulerAngles.z) % 360;
											if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
											{
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayNext());
											}
											else
											{
												isDie = true;
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayerDie());
											}
										}
									}
								}
								else
								{
									isDie = true;
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayerDie());
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// City mode runs the Level mode tests. The saved wind goes back only in
						// PlayNext, so after a fail the wind stays at zero as far as this class is
						// concerned.
						case ModelID.CityMode:

							if (GameController.instance.checkLoopMap)
							{
								leveltg = (GameController.instance.model.Level) % 220;
								leveltg += 1;
							}
							else
							{
								leveltg = GameController.instance.model.Level;
							}
							if (taget.transform.GetComponent<GroundController>().map.ID == leveltg)
							{
								if (_isGrounded)
								{

									radian = (transform.eulerAngles.z) % 360;
									if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(PlayNext());
									}
									else
									{
										yield return new WaitForSeconds(0.15f);
										if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(DelayCheckInGround(taget));
										}
										else
										{
											radian = (transform.eulerAngles.z) % 360;
											if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
											{
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayNext());
											}
											else
											{
												isDie = true;
												StopCoroutine(DelayCheckInGround(taget));
												StartCoroutine(PlayerDie());
											}
										}
									}
								}
								else
								{
									isDie = true;
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayerDie());
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// Drone mode runs the grounded and angle tests without an ID check.
						case ModelID.DroneMode:
							if (_isGrounded)
							{
								radian = (transform.eulerAngles.z) % 360;
								if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
								{
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayNext());
								}
								else
								{
									yield return new WaitForSeconds(0.15f);
									if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(DelayCheckInGround(taget));
									}
									else
									{
										radian = (transform.eulerAngles.z) % 360;
										if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayNext());
										}
										else
										{
											isDie = true;
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayerDie());
										}
									}
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						// Table mode runs the grounded and angle tests without an ID check.
						case ModelID.TableMode:
							if (_isGrounded)
							{
								radian = (transform.eulerAngles.z) % 360;
								if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
								{
									StopCoroutine(DelayCheckInGround(taget));
									StartCoroutine(PlayNext());
								}
								else
								{
									yield return new WaitForSeconds(0.15f);
									if (_myBody.velocity != Vector3.zero || _myBody.angularVelocity != Vector3.zero)
									{
										StopCoroutine(DelayCheckInGround(taget));
										StartCoroutine(DelayCheckInGround(taget));
									}
									else
									{
										radian = (transform.eulerAngles.z) % 360;
										if ((radian > -30 && radian < 0) || (radian > -360 && radian < -330) || (radian > 0 && radian < 30) || (radian > 330 && radian < 360) || radian == 0)
										{
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayNext());
										}
										else
										{
											isDie = true;
											StopCoroutine(DelayCheckInGround(taget));
											StartCoroutine(PlayerDie());
										}
									}
								}
							}
							else
							{
								isDie = true;
								StopCoroutine(DelayCheckInGround(taget));
								StartCoroutine(PlayerDie());
							}
							break;
						default:
							break;
					}
				}
				else
				{
					// A settled bottle whose recorded collision was not a GroundBox fails.
					isDie = true;
					StartCoroutine(PlayerDie());
					StopCoroutine(DelayCheckInGround(taget));
					yield return new WaitForSeconds(0);
				}
			}
			else
			{
				// isDie was set while this check waited, so the fail sequence starts here too.
				// PlayerDie's once-only flags stop a repeated start from counting a second try.
				isDie = true;
				StopCoroutine(DelayCheckInGround(taget));
				StartCoroutine(PlayerDie());
				yield return new WaitForSeconds(0);
			}

		}
		else
		{
			// Still moving, so wait 0.05 s and start a fresh check, which adds its own 0.35 s
			// wait. A moving bottle is therefore sampled about every 0.4 s until it stops.
			yield return new WaitForSeconds(0.05f);
			StartCoroutine(DelayCheckInGround(taget));
		}


	}

	/// <summary>
	/// Runs the fail sequence when isDie is set, otherwise hands over to PlayNext. It marks the
	/// bottle EndFalse and the camera Fail at once, hides patical and plays the fail sound once.
	/// After one second it sets the game-over state, counts one try and refreshes the score, level
	/// and tries labels.
	/// </summary>
	IEnumerator PlayerDie()
	{
		if (isDie)
		{
			AddForceForObject.instance.sttBot = StatusBottle.EndFalse;
			CameraFollow.instance.sttCam = StatusCamera.Fail;
			// active is the older GameObject property. Setting it to false deactivates the object,
			// as SetActive(false) does.
			patical.active = false;
			GameController.instance.ShowAminFail();

			if (!isPlaySoundFail)
			{
				isPlaySoundFail = true;
				MusicBackGround.instance.PlaySound(MusicBackGround.instance._fail);
			}
			// The game-over state and the labels change one second after the fail begins.
			yield return new WaitForSeconds(1f);
			GameController.instance.isDie = GameOver.Die;

			// Only the first fail handled by this instance adds a try, even if PlayerDie is
			// started more than once.
			if (!isADDTrie)
			{
				GameController.instance.model.Tries += 1;
				if (InitializeGame.instance._gameMode.ModesReal == ModelID.ChallengeMode)
				{
					// On the 30th counted try in challenge mode, the stored challenge entry goes
					// back to level 1 with 0 tries. model.Tries itself is not changed here, so the
					// label below can read 30/30.
					if (GameController.instance.model.Tries == 30)
					{
						// Find returns null when Modes has no ChallengeMode entry, and the next
						// line would then throw, so the list must contain one.
						ModesDetail modesDetail = InitializeGame.instance._gameMode.Modes.Find(x => x.ModesID == ModelID.ChallengeMode);
						modesDetail.Level = 1;
						modesDetail.Tries = 0;
					}
				}
				isADDTrie = true;
			}
			// Shows the flip counter over a target of 50 per bottle. With Flip 12 and CountBottle
			// 3 the label reads 12/150 Flip.
			GameController.instance.txtScore.text = InitializeGame.instance._gameMode.Flip + "/" + (InitializeGame.instance._gameMode.CountBottle * 50) + " Flip";

			// isLevel selects level-style labels. Otherwise challenge mode shows tries out of 30
			// and other modes hide the tries label. SCORE replaces the label only when Score is
			// non-zero, so a zero score leaves the earlier text in place.
			if (GameController.instance.model.isLevel)
			{
				GameController.instance.txtIsLevel.text = "LEVEL";
				GameController.instance.txtHieghtScore.text = GameController.instance.model.Level.ToString();
				GameController.instance.txtTries.text = "TRIES " + GameController.instance.model.Tries;
			}
			else if (InitializeGame.instance._gameMode.ModesReal == ModelID.ChallengeMode)
			{
				if (GameController.instance.Score != 0)
				{
					GameController.instance.txtIsLevel.text = "SCORE";
					GameController.instance.txtHieghtScore.text = GameController.instance.Score.ToString();
				}
				GameController.instance.txtTries.text = "TRIES " + GameController.instance.model.Tries + "/30";
			}
			else
			{
				if (GameController.instance.Score != 0)
				{
					GameController.instance.txtIsLevel.text = "SCORE";
					GameController.instance.txtHieghtScore.text = GameController.instance.Score.ToString();
				}
				GameController.instance.txtTries.enabled = false;
				GameController.instance.txtTries.text = "TRIES " + GameController.instance.model.Tries;

			}
			StopCoroutine(PlayerDie());
		}
		else
		{
			// Started while isDie is false, so the bottle is treated as a win. PlayNext checks the
			// flag again and hands back if it has changed.
			StopCoroutine(PlayerDie());
			StartCoroutine(PlayNext());
		}
	}

	/// <summary>
	/// Runs the win sequence once per landing, guarded by isAddScore. It stores the launch vectors,
	/// and on a first win the recorded TempBottle list, in the map entry for the level just played.
	/// Level-based modes then advance the level and rebuild the map, while the others only count
	/// the flip. Finally it updates score and high score, restarts patical, plays the win sound,
	/// refreshes the labels and starts returnIsAddStore to clear the guards half a second later.
	/// </summary>
	IEnumerator PlayNext()
	{
		if (!isDie)
		{
			Debug.Log(isAddScore + " time: " + Time.time + "  win2");
			if (!isAddScore)
			{
				isAddScore = true;
				// Snaps the bottle fully upright, removing any tilt that the angle test let
				// through.
				transform.rotation = Quaternion.Euler(0, 0, 0);
				// A zero-second wait, so the rest of the sequence continues on a later frame.
				yield return new WaitForSeconds(0f);

				CameraFollow.instance.sttCam = StatusCamera.End;
				// Marks the round as won for GameController, and the camera switches to its End
				// state.
				GameController.instance.isDie = GameOver.Win;


				// leveltg is the ID of the level just played, and the entry written below has ID
				// leveltg - 1. For example, without checkLoopMap at Level 5 the entry with ID 4 is
				// written. With checkLoopMap at Level 220, 220 % 220 + 1 = 1, so the entry with ID
				// 0 is written.
				if (GameController.instance.checkLoopMap)
				{
					leveltg = (GameController.instance.model.Level) % 220;
					leveltg += 1;
				}
				else
				{
					leveltg = GameController.instance.model.Level;
				}
				// Each line searches MapInfo again. If no entry has that ID, Find returns null and
				// the assignment throws. So MapInfo must hold an entry for leveltg - 1 in every
				// mode that reaches this point, including modes that never change Level.
				GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).vector1X = AddForceForObject.instance.vector1.x;
				GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).vector1Y = AddForceForObject.instance.vector1.y;
				GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).vector1Z = AddForceForObject.instance.vector1.z;

				GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).vector2X = AddForceForObject.instance.vector2.x;
				GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).vector2Y = AddForceForObject.instance.vector2.y;
				GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).vector2Z = AddForceForObject.instance.vector2.z;

				// The TempBottle list is copied only on the first win of an entry, so later wins
				// keep the list recorded first. ListTempTG is cleared only on this path.
				if (!GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).IsWinThisLevel)
				{
					GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).ListTemp = new List<TempBottle>();
					for (int i = 0; i < AddForceForObject.instance.ListTempTG.Count; i++)
					{
						GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).ListTemp.Add(AddForceForObject.instance.ListTempTG[i]);
					}
					GameController.instance.model.MapInfo.Find(x => x.ID == (leveltg - 1)).IsWinThisLevel = true;
					AddForceForObject.instance.ListTempTG.Clear();
				}
				// After a win, tries restart at 0, except in challenge mode, where they keep
				// counting toward 30.
				if (InitializeGame.instance._gameMode.ModesReal != ModelID.ChallengeMode)
				{
					GameController.instance.model.Tries = 0;
				}
				switch (InitializeGame.instance._gameMode.ModesReal)
				{
					case ModelID.Level:

						// Level advances first, so the ID recomputed below belongs to the next
						// map. Without checkLoopMap, winning Level 5 makes Level 6 and loads entry
						// 6. With checkLoopMap, Level 220 becomes 221, giving 221 % 220 + 1 = 2.
						GameController.instance.model.Level++;
						InitializeGame.instance._gameMode.Flip++;
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						MapInfo mapInfo = new MapInfo();
						if (GameController.instance.checkLoopMap)
						{
							leveltg = (GameController.instance.model.Level) % 220;
							leveltg += 1;
						}
						else
						{
							leveltg = GameController.instance.model.Level;
						}
						// Find returns null if no entry has the next ID, and CreateMapNew then
						// receives null.
						mapInfo = GameController.instance.model.MapInfo.Find(x => x.ID == leveltg);

						InitializeGame.instance.CreateMapNew(mapInfo);
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						break;
					// Impossible advances and rebuilds the map exactly as Level mode does.
					case ModelID.Impossible:
						GameController.instance.model.Level++;
						InitializeGame.instance._gameMode.Flip++;
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						MapInfo mapInfo1 = new MapInfo();
						if (GameController.instance.checkLoopMap)
						{
							leveltg = (GameController.instance.model.Level) % 220;
							leveltg += 1;
						}
						else
						{
							leveltg = GameController.instance.model.Level;
						}
						mapInfo1 = GameController.instance.model.MapInfo.Find(x => x.ID == leveltg);
						InitializeGame.instance.CreateMapNew(mapInfo1);
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						break;
					// Zen mode advances and rebuilds the map as Level mode does.
					case ModelID.Zenmode:

						GameController.instance.model.Level++;
						InitializeGame.instance._gameMode.Flip++;
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						MapInfo mapInfo2 = new MapInfo();
						if (GameController.instance.checkLoopMap)
						{
							leveltg = (GameController.instance.model.Level) % 220;
							leveltg += 1;
						}
						else
						{
							leveltg = GameController.instance.model.Level;
						}
						mapInfo2 = GameController.instance.model.MapInfo.Find(x => x.ID == leveltg);
						InitializeGame.instance.CreateMapNew(mapInfo2);
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						break;
					// Space mode advances and rebuilds the map as Level mode does.
					case ModelID.SpaceMode:

						GameController.instance.model.Level++;
						InitializeGame.instance._gameMode.Flip++;
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						MapInfo mapInfo3 = new MapInfo();
						if (GameController.instance.checkLoopMap)
						{
							leveltg = (GameController.instance.model.Level) % 220;
							leveltg += 1;
						}
						else
						{
							leveltg = GameController.instance.model.Level;
						}
						mapInfo3 = GameController.instance.model.MapInfo.Find(x => x.ID == leveltg);
						InitializeGame.instance.CreateMapNew(mapInfo3);
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						break;
					// Challenge mode advances Level as well, and Score is later set from the new
					// Level.
					case ModelID.ChallengeMode:

						GameController.instance.model.Level++;
						InitializeGame.instance._gameMode.Flip++;
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						MapInfo mapInfo4 = new MapInfo();
						if (GameController.instance.checkLoopMap)
						{
							leveltg = (GameController.instance.model.Level) % 220;
							leveltg += 1;
						}
						else
						{
							leveltg = GameController.instance.model.Level;
						}
						mapInfo4 = GameController.instance.model.MapInfo.Find(x => x.ID == leveltg);
						InitializeGame.instance.CreateMapNew(mapInfo4);
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						break;
					// City mode advances like Level mode and also writes back the wind strength
					// saved when the landing check began.
					case ModelID.CityMode:

						GameController.instance.model.Level++;
						InitializeGame.instance._gameMode.Flip++;
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						MapInfo mapInfo5 = new MapInfo();
						if (GameController.instance.checkLoopMap)
						{
							leveltg = (GameController.instance.model.Level) % 220;
							leveltg += 1;
						}
						else
						{
							leveltg = GameController.instance.model.Level;
						}
						mapInfo5 = GameController.instance.model.MapInfo.Find(x => x.ID == leveltg);
						InitializeGame.instance.CreateMapNew(mapInfo5);
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						WindController.instance.windStrength = tgGio;
						break;
					// Modes without levels keep the same map. Only the flip counter grows, and the
					// bottle is made ready to throw again.
					case ModelID.EndLess:
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						InitializeGame.instance._gameMode.Flip += 1;
						break;

					case ModelID.FreeMode:
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						InitializeGame.instance._gameMode.Flip += 1;
						break;

					case ModelID.DroneMode:
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						InitializeGame.instance._gameMode.Flip += 1;
						break;
					case ModelID.TableMode:
						AddForceForObject.instance.sttBot = StatusBottle.EndTrue;
						AddForceForObject.instance.isPlayAgain = true;
						AddForceForObject.instance.sttBot = StatusBottle.Start;
						InitializeGame.instance._gameMode.Flip += 1;
						break;
					default:
						break;
				}
				// Score rises by one per win, except that challenge mode sets it to the already
				// advanced Level. For example, winning challenge level 5 gives Level 6 and Score
				// 6. HightScore follows Score whenever Score is higher.
				if (!isADDHightScotr)
				{
					GameController.instance.Score++;
					if (InitializeGame.instance._gameMode.ModesReal == ModelID.ChallengeMode)
					{
						GameController.instance.Score = GameController.instance.model.Level;
					}
					if (GameController.instance.Score > GameController.instance.model.HightScore)
					{
						GameController.instance.model.HightScore = GameController.instance.Score;
					}
					isADDHightScotr = true;
				}


				// Switching an active patical off and on restarts it. An inactive one is simply
				// switched on.
				if (patical.active)
				{
					patical.SetActive(false);
					patical.SetActive(true);
				}
				else
				{
					patical.SetActive(true);
				}
				MusicBackGround.instance.PlaySound(MusicBackGround.instance._win);

				GameController.instance.ShowAminWin();
				// Drone mode waits one second, then moves the bottle to a fixed start position.
				// The labels below update only after that wait.
				if (InitializeGame.instance._gameMode.ModesReal == ModelID.DroneMode)
				{
					yield return new WaitForSeconds(1f);
					transform.position = new Vector3(0.09f, 3.73f, 0.5f);
				}
				// Uses the same flip label format as PlayerDie, now with the flip counted by this
				// win.
				GameController.instance.txtScore.text = InitializeGame.instance._gameMode.Flip + "/" + (InitializeGame.instance._gameMode.CountBottle * 50) + " Flip";

				if (GameController.instance.model.isLevel)
				{
					GameController.instance.txtIsLevel.text = "LEVEL";
					GameController.instance.txtHieghtScore.text = GameController.instance.model.Level.ToString();
					GameController.instance.txtTries.text = "TRIES " + GameController.instance.model.Tries;
				}
				else if (InitializeGame.instance._gameMode.ModesReal == ModelID.ChallengeMode)
				{
					if (GameController.instance.Score != 0)
					{
						GameController.instance.txtIsLevel.text = "SCORE";
						// Challenge mode shows Level - 1, the number of the level just won: 5
						// after Level went from 5 to 6.
						GameController.instance.txtHieghtScore.text = (GameController.instance.model.Level - 1).ToString();
					}
					GameController.instance.txtTries.text = "TRIES " + GameController.instance.model.Tries + "/30";
				}
				else
				{
					if (GameController.instance.Score != 0)
					{
						GameController.instance.txtIsLevel.text = "SCORE";
						GameController.instance.txtHieghtScore.text = GameController.instance.Score.ToString();
					}
					// Outside level and challenge modes the tries label is hidden, but its text is
					// still kept current.
					GameController.instance.txtTries.enabled = false;
					GameController.instance.txtTries.text = "TRIES " + GameController.instance.model.Tries;

				}
				StopCoroutine(PlayNext());
				// returnIsAddStore clears the once-per-landing guards after 0.5 s. Until then,
				// another start of PlayNext does nothing.
				StartCoroutine(returnIsAddStore());
			}
		}
		else
		{
			StopCoroutine(PlayNext());
			// isDie was set before this started, so the fail sequence runs instead.
			StartCoroutine(PlayerDie());
		}


	}

	/// <summary>
	/// Reopens the win and score guards half a second after a win so the next landing can score.
	/// isDie and the fail-side flags are left unchanged.
	/// </summary>
	IEnumerator returnIsAddStore()
	{
		yield return new WaitForSeconds(0.5f);
		isAddScore = false;
		isADDHightScotr = false;
		StopCoroutine(returnIsAddStore());
	}

}
