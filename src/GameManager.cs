using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager instance;

    // Use this for initialization
    void Awake () {
        _MakeSingleton();
        Application.targetFrameRate = 60;
    }
	
	/// <summary>
	/// Keeps one GameManager across scene loads; a copy created by reloading a scene destroys
	/// itself.
	/// </summary>
	void _MakeSingleton()
    {
        //Neu instance van chua dc tao
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this; //Gan gia tri 
            DontDestroyOnLoad(gameObject);
        }
    }
    public void AutoSave()
    {
        SaveLoadDataManager.SaveData(InitializeGame.instance._gameMode);
    }
}
