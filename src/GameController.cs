using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game scene: builds the grounds of the current level, turns a swipe into a throw, shows
/// the win and fail panels, and loads the scene again on the touch after a fall.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;
	public ModesDetail model;
	public GameOver isDie;
	/// <summary>
	/// The wins of this scene.
	/// </summary>
	public int Score;
	public bool isShowRecord, isShowSuggest;
	public Vector3 StartPos, EndPos;
	public Text txtScore, txtIsLevel, txtHieghtScore, txtTries;
	public GameObject panelWin, panelFail;

	/// <summary>
	/// A swipe's length in pixels times this is the throw's power: 400 pixels give 16000, past the
	/// thresholds of every mode (8000, 12000 in TableMode), and 100 pixels give 4000, short of both.
	/// </summary>
	const float PowerPerPixel = 40f;

	/// <summary>
	/// From level 221 on the level wraps onto the map IDs. Read from the level at every use, it
	/// follows the level within a run too.
	/// </summary>
	public bool checkLoopMap
	{
		get { return model.Level > 220; }
	}

	void Awake()
	{
		instance = this;
		model = InitializeGame.instance._gameMode.Modes.Find(x => x.ModesID == InitializeGame.instance._gameMode.ModesReal);
	}

	void Start()
	{
		// The target map is worked out as the landing code does; the bottle stands on the map before it.
		int leveltg = checkLoopMap ? model.Level % 220 + 1 : model.Level;
		MapInfo under = model.MapInfo.Find(x => x.ID == leveltg - 1);
		InitializeGame.instance.CreateMapNew(under);
		InitializeGame.instance.CreateMapNew(model.MapInfo.Find(x => x.ID == leveltg));
		AddForceForObject.instance.transform.position = new Vector3(under.PositionX, under.PotisionBottle, under.PositionZ);
		// A map already won from shows that throw again and hints its swipe.
		if (under.IsWinThisLevel)
		{
			isShowRecord = true;
			isShowSuggest = true;
			StartPos = new Vector3(under.vector1X, under.vector1Y, under.vector1Z);
			EndPos = new Vector3(under.vector2X, under.vector2Y, under.vector2Z);
		}
		txtScore.text = InitializeGame.instance._gameMode.Flip + "/" + (InitializeGame.instance._gameMode.CountBottle * 50) + " Flip";
		if (model.isLevel)
		{
			txtIsLevel.text = "LEVEL";
			txtHieghtScore.text = model.Level.ToString();
			txtTries.text = "TRIES " + model.Tries;
		}
		else if (InitializeGame.instance._gameMode.ModesReal == ModelID.ChallengeMode)
		{
			txtTries.text = "TRIES " + model.Tries + "/30";
		}
		else
		{
			txtTries.enabled = false;
			txtTries.text = "TRIES " + model.Tries;
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (isDie == GameOver.Die)
			{
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				return;
			}
			// The first swipe after a win starts the next try.
			if (AddForceForObject.instance.isPlayAgain)
			{
				AddForceForObject.instance.isPlayAgain = false;
				isDie = GameOver.Playing;
				panelWin.SetActive(false);
			}
			AddForceForObject.instance.vector1 = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0) && isDie != GameOver.Die)
		{
			AddForceForObject bottle = AddForceForObject.instance;
			bottle.vector2 = Input.mousePosition;
			bottle.posAddforce = bottle.vector2 - bottle.vector1;
			bottle._power = bottle.posAddforce.magnitude * PowerPerPixel;
			bottle.checkStand = true;
			bottle.check = true;
		}
	}

	public void ShowAminWin()
	{
		panelWin.SetActive(true);
	}

	public void ShowAminFail()
	{
		panelFail.SetActive(true);
	}
}
