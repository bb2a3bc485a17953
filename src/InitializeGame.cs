using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's data across scenes: loads the save on the first Awake or makes a new game, and
/// lays out and builds the grounds of each mode.
/// </summary>
public class InitializeGame : MonoBehaviour
{
	public static InitializeGame instance;
	public GameModes _gameMode;
	public bool isChangeMode;
	/// <summary>
	/// One ground prefab per TypeGround, in its order.
	/// </summary>
	public GameObject[] listGround;

	const int CountMap = 221;
	const int CountBottles = 6;

	void Awake()
	{
		// A copy created by reloading the menu scene destroys itself, as GameManager does.
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		_gameMode = SaveLoadDataManager.LoadData();
		if (_gameMode == null)
		{
			_gameMode = NewGame();
		}
	}

	GameModes NewGame()
	{
		GameModes game = new GameModes();
		game.Modes = new List<ModesDetail>();
		for (ModelID mode = ModelID.Level; mode <= ModelID.TableMode; mode++)
		{
			ModesDetail detail = new ModesDetail();
			detail.ID = (int)mode;
			detail.NameModes = mode.ToString();
			detail.ModesID = mode;
			detail.Level = 1;
			// isLevel picks LEVEL or SCORE/HIGHSCORE on the HUD and the menu; Challenge has a HUD of its own.
			detail.isLevel = mode != ModelID.EndLess && mode != ModelID.FreeMode && mode != ModelID.ChallengeMode && mode != ModelID.DroneMode && mode != ModelID.TableMode;
			detail.MapInfo = CreateMap(mode);
			game.Modes.Add(detail);
		}
		game.ModesReal = ModelID.Level;
		game.ListBottles = new List<Bottle>();
		for (int i = 0; i < CountBottles; i++)
		{
			Bottle bottle = new Bottle();
			bottle.Index = i;
			bottle.IsActive = i == 0;
			game.ListBottles.Add(bottle);
		}
		game.IndexBottleReal = 0;
		game.CountBottle = 1;
		game.Flip = 0;
		return game;
	}

	/// <summary>
	/// Maps 0 to 220: map 0 lies under the bottle at level 1, and each next ground stands at random a
	/// little ahead of the one before. PotisionBottle is the height the bottle stands at on it.
	/// </summary>
	public List<MapInfo> CreateMap(ModelID mode)
	{
		List<MapInfo> maps = new List<MapInfo>();
		float x = 0f;
		for (int id = 0; id < CountMap; id++)
		{
			MapInfo map = new MapInfo();
			map.ID = id;
			map.Type = (TypeGround)Random.Range(0, System.Enum.GetValues(typeof(TypeGround)).Length);
			map.PositionX = x;
			map.PositionY = id == 0 ? 0f : Random.Range(-0.5f, 1f);
			map.PositionZ = 0.5f;
			map.ScaleX = map.ScaleY = map.ScaleZ = 1f;
			map.PotisionBottle = map.PositionY + 1f;
			maps.Add(map);
			x += Random.Range(2.5f, 4f);
		}
		return maps;
	}

	/// <summary>
	/// Puts the map's ground into the scene; its GroundController names it by the map ID in Start.
	/// </summary>
	public void CreateMapNew(MapInfo map)
	{
		GameObject ground = Instantiate(listGround[(int)map.Type], new Vector3(map.PositionX, map.PositionY, map.PositionZ),
			Quaternion.Euler(map.RotionX, map.RotionY, map.RotionZ));
		ground.transform.localScale = new Vector3(map.ScaleX, map.ScaleY, map.ScaleZ);
		ground.tag = "GroundBox";
		ground.GetComponent<GroundController>().map = map;
	}
}
