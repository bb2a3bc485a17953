using UnityEngine;

/// <summary>
/// The wind of City mode: each physics step of a flight pushes the bottle sideways by windStrength.
/// </summary>
public class WindController : MonoBehaviour
{
	public static WindController instance;
	public float windStrength;

	void Awake()
	{
		instance = this;
	}

	void FixedUpdate()
	{
		if (AddForceForObject.instance.sttBot == StatusBottle.Fly)
		{
			AddForceForObject.instance.rb.AddForce(new Vector3(windStrength, 0f, 0f));
		}
	}
}
