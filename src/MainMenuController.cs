/*
 * Drives the main menu by reading and changing the shared game state held in
 * InitializeGame.instance._gameMode, which holds the selected mode, flip count, bottle list and
 * per-mode records. The selected mode (ModesReal) chooses the backgrounds, the mode title, the
 * level or high-score label and the scene that Play loads. The shop spends flips on bottles at a
 * price of CountBottle * 50 that rises with each purchase. Most handlers that change this state
 * end by calling GameManager.instance.AutoSave so the change is written out. iTween slides the
 * menu buttons in and out, with offsets written in canvas units and scaled to screen pixels by the
 * height of the first Canvas found in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.Events;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Set unconditionally in Awake, so it always points at the most recently awakened menu
    /// controller.
    /// </summary>
    public static MainMenuController instance;
    //Bottom Hiden
    public GameObject btnExit;
    public GameObject btnSoundMusic;
    public GameObject btnShop;
    public GameObject btnRate;
    public GameObject btnMoreGame;
    public GameObject btnScreeenShoot;
    public GameObject btnChangeMode;
    public GameObject btnShare;

    //change mode
    public Sprite[] LisSprite;
    /// <summary>
    /// Main-menu background; it gets the same LisSprite entry as the mode chosen, so LisSprite must
    /// hold at least ten sprites in ModelID order from Level to TableMode.
    /// </summary>
    public UnityEngine.UI.Image Wall;
    public UnityEngine.UI.Text txtNameMode;
    public UnityEngine.UI.Text txtScore;
    public UnityEngine.UI.Text txtIsLevel;
    public UnityEngine.UI.Text txtHieghtScore;
    /// <summary>
    /// Unused by the methods shown here; sound toggling goes through MusicBackGround.
    /// </summary>
    public UnityEngine.UI.Image SoundMusic;

    //---SHOP------//
    public GameObject panelShop;
    /// <summary>
    /// Mirrors whether panelShop is active; Start syncs it with the panel and _btnOpenShop and
    /// _btnBuyBottle keep the two in step.
    /// </summary>
    public bool isOpenShop;
    /// <summary>
    /// Price labels, one per bottle slot, indexed in parallel with ListBottles and listImageBottle.
    /// </summary>
    public List<Text> listTextBottle;
    /// <summary>
    /// Slot images shown only for owned bottles; the list must have at least as many entries as
    /// ListBottles.
    /// </summary>
    public List<GameObject> listImageBottle;
    public UnityEngine.UI.Image ShopWall;
    public GameObject xxx;
    public RectTransform canvasRect;
    public GameObject PanelChangeMode;
    /// <summary>
    /// Tracks whether PanelChangeMode is showing; _btnOpen_BackChangeMode toggles it and
    /// _btnSelectMode resets it to false.
    /// </summary>
    bool isOpenChangeMode = false;
    public UnityEngine.UI.Image ChangeModeWall;
    /// <summary>
    /// Mode buttons inside the change-mode panel; their resting local positions are cached in
    /// listPosition.
    /// </summary>
    public GameObject[] ListbtnChangeMode;
    public GameObject IMAGEMODES;

    /// <summary>
    /// Stays null until the first _btnOpen_BackChangeMode call fills it with each mode button's
    /// local position, which is later used to put the buttons back.
    /// </summary>
    Vector3[] listPosition;

    /// <summary>
    /// Height of the canvas rect in canvas units; used as the divisor that turns canvas offsets
    /// into screen pixels.
    /// </summary>
    float canvasHeight;
    /// <summary>
    /// Caches the canvas height before calling showControl, because every offset in showControl
    /// divides by canvasHeight. showControl then slides the top buttons down and the bottom buttons
    /// up by 500 canvas units from wherever they start.
    /// </summary>
    public void Awake()
    {
        instance = this;
        // FindObjectOfType returns just one Canvas, so in a scene with several canvases the height
        // is taken from whichever one it finds.
        Canvas gameObjectCanvas = GameObject.FindObjectOfType<Canvas>();
        var canvasRect = gameObjectCanvas.GetComponent<RectTransform>();
        canvasHeight = canvasRect.rect.height;
        showControl();

    }

    /// <summary>
    /// Sets the shop background to the current mode, syncs isOpenShop with the panel, fills the
    /// mode title and background, and shows the flip balance against the next bottle price plus
    /// either the level reached or the high score.
    /// </summary>
    private void Start()
    {
        // Restores full music volume when the menu opens.
        MusicBackGround.instance.MusicBg.volume = 1;
        // Same mode-to-sprite mapping as LoadModesFirst, applied here to the shop background;
        // modes outside the list fall back to the Level sprite.
        switch (InitializeGame.instance._gameMode.ModesReal)
        {
            case ModelID.Level:
                ShopWall.sprite = LisSprite[0]; break;
            case ModelID.EndLess:
                ShopWall.sprite = LisSprite[1]; break;
            case ModelID.Impossible:
                ShopWall.sprite = LisSprite[2]; break;
            case ModelID.Zenmode:
                ShopWall.sprite = LisSprite[3]; break;
            case ModelID.SpaceMode:
                ShopWall.sprite = LisSprite[4]; break;
            case ModelID.FreeMode:
                ShopWall.sprite = LisSprite[5]; break;
            case ModelID.ChallengeMode:
                ShopWall.sprite = LisSprite[6]; break;
            case ModelID.CityMode:
                ShopWall.sprite = LisSprite[7]; break;
            case ModelID.DroneMode:
                ShopWall.sprite = LisSprite[8]; break;
            case ModelID.TableMode:
                ShopWall.sprite = LisSprite[9]; break;
            default:
                ShopWall.sprite = LisSprite[0]; break;
        }
        // The shop may be left active in the scene, so the flag is read from the panel rather than
        // assumed closed.
        if (panelShop.active)
        {
            isOpenShop = true;
        }
        else
        {
            isOpenShop = false;
        }
        LoadModesFirst();
        // Shows the balance against the next bottle price; with Flip 30 and CountBottle 3 the
        // label reads "30/150 Flip".
        txtScore.text = InitializeGame.instance._gameMode.Flip + "/" + InitializeGame.instance._gameMode.CountBottle * 50 + " Flip";
        // Find returns null when no entry matches, so Modes must contain a record for every mode
        // ModesReal can hold before the isLevel check below.
        var xxx =
            InitializeGame.instance._gameMode.Modes.Find(x => x.ModesID == InitializeGame.instance._gameMode.ModesReal);
        // Modes flagged isLevel show their Level number, and the others show HightScore.
        if (xxx.isLevel)
        {
            txtIsLevel.text = "LEVEL";
            txtHieghtScore.text = xxx.Level.ToString();
        }
        else
        {
            txtIsLevel.text = "HIGHSCORE";
            txtHieghtScore.text = xxx.HightScore.ToString();
        }
    }

    /// <summary>
    /// Polls every frame for the Escape key, which is the Android back button, and quits the game
    /// and saves.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            
            Application.Quit();
            GameManager.instance.AutoSave();
        }
    }

    /// <summary>
    /// Applies the current mode's background and title to the main menu; CityMode is shown as "Wind
    /// Mode", and unknown values fall back to Level.
    /// </summary>
    public void LoadModesFirst()
    {
        switch (InitializeGame.instance._gameMode.ModesReal)
        {
            case ModelID.Level:
                Wall.sprite = LisSprite[0];
                txtNameMode.text = "Level Mode";
                break;
            case ModelID.EndLess:
                Wall.sprite = LisSprite[1];
                txtNameMode.text = "EndLess Mode";
                break;
            case ModelID.Impossible:
                Wall.sprite = LisSprite[2];
                txtNameMode.text = "Impossible Mode";
                break;
            case ModelID.Zenmode:
                Wall.sprite = LisSprite[3];
                txtNameMode.text = "Zen mode";
                break;
            case ModelID.SpaceMode:
                Wall.sprite = LisSprite[4];
                txtNameMode.text = "Space Mode";
                break;
            case ModelID.FreeMode:
                Wall.sprite = LisSprite[5];
                txtNameMode.text = "Free Mode";
                break;
            case ModelID.ChallengeMode:
                Wall.sprite = LisSprite[6];
                txtNameMode.text = "Challenge Mode";
                break;
            case ModelID.CityMode:
                Wall.sprite = LisSprite[7];
                txtNameMode.text = "Wind Mode";
                break;
            case ModelID.DroneMode:
                Wall.sprite = LisSprite[8];
                txtNameMode.text = "Drone Mode";
                break;
            case ModelID.TableMode:
                Wall.sprite = LisSprite[9];
                txtNameMode.text = "Table Mode";
                break;
            default:
                Wall.sprite = LisSprite[0];
                txtNameMode.text = "Level Mode";
                break;
        }
    }

    /// <summary>
    /// Plays the click, starts sliding the menu buttons away and loads the scene for the current
    /// mode. The scene names must match scenes in the build settings. The slide does not finish
    /// before LoadScene replaces the scene.
    /// </summary>
    public void _btnPlay()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        hideControl();
        switch (InitializeGame.instance._gameMode.ModesReal)
        {
            case ModelID.Level:
                SceneManager.LoadScene("1Level");
                break;
            case ModelID.EndLess:
                SceneManager.LoadScene("2EndLess");
                break;
            case ModelID.Impossible:
                SceneManager.LoadScene("3Impossible");
                break;
            case ModelID.Zenmode:
                SceneManager.LoadScene("4Zenmode");
                break;
            case ModelID.SpaceMode:
                SceneManager.LoadScene("5SpaceMode");
                break;
            case ModelID.FreeMode:
                SceneManager.LoadScene("6FreeMode");
                break;
            case ModelID.ChallengeMode:
                SceneManager.LoadScene("7ChallengeMode");
                break;
            case ModelID.CityMode:
                SceneManager.LoadScene("8CityMode");
                break;
            case ModelID.DroneMode:
                SceneManager.LoadScene("9DroneMode");
                break;
            case ModelID.TableMode:
                SceneManager.LoadScene("10TableMode");
                break;
            default:
                SceneManager.LoadScene("1Level");
                break;
        }
    }
    /// <summary>
    /// Reloads the main menu scene, which runs Awake and Start again and rebuilds every label from
    /// the saved state.
    /// </summary>
    public void _btnGotoMenu()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        SceneManager.LoadScene("MainMenu");
    }

    public void _btnExit()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        ExitGame();
    }

    /// <summary>
    /// Steps to the next mode in a fixed cycle, refreshes the level or high-score label for the new
    /// mode and saves the choice.
    /// </summary>
    public void _btnChangeModes()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        // Flags InitializeGame that the player changed mode before ModesReal is advanced.
        InitializeGame.instance.isChangeMode = true;
        ChangeModes();
        var xxx =
            InitializeGame.instance._gameMode.Modes.Find(x => x.ModesID == InitializeGame.instance._gameMode.ModesReal);
        if (xxx.isLevel)
        {
            txtIsLevel.text = "LEVEL";
            txtHieghtScore.text = xxx.Level.ToString();
        }
        else
        {
            txtIsLevel.text = "HIGHSCORE";
            txtHieghtScore.text = xxx.HightScore.ToString();
        }
        // Saves so the newly chosen mode is what loads the next time.
        GameManager.instance.AutoSave();
    }

    /// <summary>
    /// Advances ModesReal one step in the order Level, EndLess, Impossible, Zenmode, SpaceMode,
    /// FreeMode, ChallengeMode, CityMode, DroneMode, TableMode and back to Level, and updates the
    /// background and title to match. An unrecognized value restarts at Level.
    /// </summary>
    void ChangeModes()
    {
        switch (InitializeGame.instance._gameMode.ModesReal)
        {
            case ModelID.Level:
                InitializeGame.instance._gameMode.ModesReal = ModelID.EndLess;
                Wall.sprite = LisSprite[1];
                txtNameMode.text = "EndLess Mode";
                break;
            case ModelID.EndLess:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Impossible;
                Wall.sprite = LisSprite[2];
                txtNameMode.text = "Impossible Mode";
                break;
            case ModelID.Impossible:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Zenmode;
                Wall.sprite = LisSprite[3];
                txtNameMode.text = "Zen Mode";
                break;
            case ModelID.Zenmode:
                InitializeGame.instance._gameMode.ModesReal = ModelID.SpaceMode;
                Wall.sprite = LisSprite[4];
                txtNameMode.text = "Space Mode";
                break;
            case ModelID.SpaceMode:
                InitializeGame.instance._gameMode.ModesReal = ModelID.FreeMode;
                Wall.sprite = LisSprite[5];
                txtNameMode.text = "Free Mode";
                break;
            case ModelID.FreeMode:
                InitializeGame.instance._gameMode.ModesReal = ModelID.ChallengeMode;
                Wall.sprite = LisSprite[6];
                txtNameMode.text = "Challenge Mode";
                break;
            case ModelID.ChallengeMode:
                InitializeGame.instance._gameMode.ModesReal = ModelID.CityMode;
                Wall.sprite = LisSprite[7];
                txtNameMode.text = "Wind Mode";
                break;
            case ModelID.CityMode:
                InitializeGame.instance._gameMode.ModesReal = ModelID.DroneMode;
                Wall.sprite = LisSprite[8];
                txtNameMode.text = "Drone Mode";
                break;
            case ModelID.DroneMode:
                InitializeGame.instance._gameMode.ModesReal = ModelID.TableMode;
                Wall.sprite = LisSprite[9];
                txtNameMode.text = "Table Mode";
                break;
            case ModelID.TableMode:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Level;
                Wall.sprite = LisSprite[0];
                txtNameMode.text = "Level Mode";
                break;
            default:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Level;
                Wall.sprite = LisSprite[0];
                txtNameMode.text = "Level Mode";
                break;
        }
    }

    /// <summary>
    /// Quits on every platform, then saves the game state through GameManager.
    /// </summary>
    public void ExitGame()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        // If we are running on Android
        if (Application.platform == RuntimePlatform.Android)
        {
            //Quit the application
            Application.Quit();
        }
        else
        {
            Application.Quit();
        }

        GameManager.instance.AutoSave();
    }

    /// <summary>
    /// Slides the exit and sound buttons up and the other six down by 500 canvas units over 0.5 s.
    /// Dividing the int Screen.height by the float canvasHeight gives a float scale; with a
    /// 1280-unit canvas on a 1920-pixel screen each button moves 750 pixels. Offsets are measured
    /// from each button's position when the call is made.
    /// </summary>
    public void hideControl()
    {
        iTween.MoveTo(btnExit.gameObject, iTween.Hash("position", new Vector3(btnExit.transform.position.x, btnExit.transform.position.y + 500f * (Screen.height / canvasHeight), btnExit.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnSoundMusic.gameObject, iTween.Hash("position", new Vector3(btnSoundMusic.transform.position.x, btnSoundMusic.transform.position.y + 500f * (Screen.height / canvasHeight), btnSoundMusic.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnShop.gameObject, iTween.Hash("position", new Vector3(btnShop.transform.position.x, btnShop.transform.position.y - 500f * (Screen.height / canvasHeight), btnShop.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnRate.gameObject, iTween.Hash("position", new Vector3(btnRate.transform.position.x, btnRate.transform.position.y - 500f * (Screen.height / canvasHeight), btnRate.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnMoreGame.gameObject, iTween.Hash("position", new Vector3(btnMoreGame.transform.position.x, btnMoreGame.transform.position.y - 500f * (Screen.height / canvasHeight), btnMoreGame.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnScreeenShoot.gameObject, iTween.Hash("position", new Vector3(btnScreeenShoot.transform.position.x, btnScreeenShoot.transform.position.y - 500f * (Screen.height / canvasHeight), btnScreeenShoot.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnChangeMode.gameObject, iTween.Hash("position", new Vector3(btnChangeMode.transform.position.x, btnChangeMode.transform.position.y - 500f * (Screen.height / canvasHeight), btnChangeMode.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnShare.gameObject, iTween.Hash("position", new Vector3(btnShare.transform.position.x, btnShare.transform.position.y - 500f * (Screen.height / canvasHeight), btnShare.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
    }
    /// <summary>
    /// The mirror of hideControl: the exit and sound buttons move down and the rest move up by the
    /// same scaled 500 units, so a show after a hide brings each button back to where it started if
    /// the previous tween has finished.
    /// </summary>
    public void showControl()
    {
        iTween.MoveTo(btnExit.gameObject, iTween.Hash("position", new Vector3(btnExit.transform.position.x, btnExit.transform.position.y - 500f * (Screen.height / canvasHeight), btnExit.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnSoundMusic.gameObject, iTween.Hash("position", new Vector3(btnSoundMusic.transform.position.x, btnSoundMusic.transform.position.y - 500f * (Screen.height / canvasHeight), btnSoundMusic.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnShop.gameObject, iTween.Hash("position", new Vector3(btnShop.transform.position.x, btnShop.transform.position.y + 500f * (Screen.height / canvasHeight), btnShop.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnRate.gameObject, iTween.Hash("position", new Vector3(btnRate.transform.position.x, btnRate.transform.position.y + 500f * (Screen.height / canvasHeight), btnRate.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnMoreGame.gameObject, iTween.Hash("position", new Vector3(btnMoreGame.transform.position.x, btnMoreGame.transform.position.y + 500f * (Screen.height / canvasHeight), btnMoreGame.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnScreeenShoot.gameObject, iTween.Hash("position", new Vector3(btnScreeenShoot.transform.position.x, btnScreeenShoot.transform.position.y + 500f * (Screen.height / canvasHeight), btnScreeenShoot.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnChangeMode.gameObject, iTween.Hash("position", new Vector3(btnChangeMode.transform.position.x, btnChangeMode.transform.position.y + 500f * (Screen.height / canvasHeight), btnChangeMode.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(btnShare.gameObject, iTween.Hash("position", new Vector3(btnShare.transform.position.x, btnShare.transform.position.y + 500f * (Screen.height / canvasHeight), btnShare.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
    }

    /// <summary>
    /// Toggles sound and music first, then plays the click, so the click follows the new sound
    /// setting.
    /// </summary>
    public void _btnSoundAndMusic()
    {
        MusicBackGround.instance._TurnSoundMusic();
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
    }

    /// <summary>
    /// Toggles the shop panel, then refreshes every bottle slot: owned bottles show their image and
    /// locked ones show the current price. The loop runs over ListBottles, so both UI lists must be
    /// at least that long.
    /// </summary>
    public void _btnOpenShop()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        if (isOpenShop)
        {
            panelShop.SetActive(false);
            isOpenShop = false;
        }
        else
        {
            panelShop.SetActive(true);
            isOpenShop = true;
        }

        for (int i = 0; i < InitializeGame.instance._gameMode.ListBottles.Count; i++)
        {
            if (InitializeGame.instance._gameMode.ListBottles[i].IsActive)
            {
                listImageBottle[i].SetActive(true);
                listTextBottle[i].gameObject.SetActive(false);
            }
            else
            {
                listImageBottle[i].SetActive(false);
                // Every locked bottle shows the same price, CountBottle * 50; at CountBottle 2
                // each label reads "100 Flips".
                listTextBottle[i].text = InitializeGame.instance._gameMode.CountBottle * 50 + " Flips";
                listTextBottle[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handles a tap on a bottle slot. A locked bottle is bought if the player has enough flips, an
    /// owned bottle becomes the selected bottle and the shop closes. The price labels are then
    /// refreshed and the state is saved.
    /// </summary>
    public void _btnBuyBottle(int index)
    {
        if (!InitializeGame.instance._gameMode.ListBottles[index].IsActive)
        {
            // The price is read before CountBottle is incremented. With Flip 130 and CountBottle 2
            // the cost is 100, leaving Flip 30 and CountBottle 3, so the next bottle costs 150.
            if (InitializeGame.instance._gameMode.Flip >= InitializeGame.instance._gameMode.CountBottle * 50)
            {
                InitializeGame.instance._gameMode.Flip = InitializeGame.instance._gameMode.Flip -
                                                         InitializeGame.instance._gameMode.CountBottle * 50;
                InitializeGame.instance._gameMode.CountBottle++;
                InitializeGame.instance._gameMode.ListBottles[index].IsActive = true;
                listImageBottle[index].SetActive(true);
                listTextBottle[index].gameObject.SetActive(false);
                txtScore.text = InitializeGame.instance._gameMode.Flip + "/" +
                                InitializeGame.instance._gameMode.CountBottle * 50 + " Flip";
                MusicBackGround.instance.PlaySound(MusicBackGround.instance._buyBottle);
            }
            else
            {
                // Not enough flips: only the alert plays, and no state changes.
                MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
            }
        }
        else
        {
            
            // Tapping an owned bottle selects it as the one in use and closes the shop.
            InitializeGame.instance._gameMode.IndexBottleReal = index;
            MusicBackGround.instance.PlaySound(MusicBackGround.instance._buyBottle);
            panelShop.SetActive(false);
            isOpenShop = false;
        }
        // Each purchase raises the price, so every still-locked slot is relabeled with the new
        // CountBottle * 50.
        for (int i = 0; i < InitializeGame.instance._gameMode.ListBottles.Count; i++)
        {
            if (!InitializeGame.instance._gameMode.ListBottles[i].IsActive)
            {
                listTextBottle[i].text = InitializeGame.instance._gameMode.CountBottle * 50 + " Flips";
                listTextBottle[i].gameObject.SetActive(true);
            }
        }
        GameManager.instance.AutoSave();
    }

    /// <summary>
    /// Toggles the change-mode panel. On the first call it caches each mode button's local
    /// position. Closing snaps the buttons back to those positions, sets IMAGEMODES to 90 degrees
    /// and hides the panel. Opening sets the rotation to 0, shows the panel and tweens each button
    /// down by 1280 scaled canvas units. Either way it then shows the current mode's background in
    /// the panel.
    /// </summary>
    public void _btnOpen_BackChangeMode()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        // The cache is filled only once, so it keeps the resting positions from before any
        // slide-in tween has moved the buttons.
        if(listPosition == null)
        {
            listPosition = new Vector3[ListbtnChangeMode.Length];
            for (int i = 0; i < listPosition.Length; i++)
            {
                listPosition[i] = ListbtnChangeMode[i].transform.localPosition;
            }
        }
        if(isOpenChangeMode == true)
        {
            for (int i = 0; i < ListbtnChangeMode.Length; i++)
            {
                ListbtnChangeMode[i].transform.localPosition = listPosition[i];          
            }
            IMAGEMODES.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            PanelChangeMode.SetActive(false);
            isOpenChangeMode = false;
        }
        else
        {
            isOpenChangeMode = true;
            IMAGEMODES.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            PanelChangeMode.SetActive(true);
            for (int i = 0; i < ListbtnChangeMode.Length; i++)
            {
                // Buttons later in the list take longer, giving a staggered entry: i = 0 takes 0.2
                // s and i = 9 takes 0.2 + 9/18 = 0.7 s.
                iTween.MoveTo(ListbtnChangeMode[i].gameObject, iTween.Hash("position", 
                    new Vector3(ListbtnChangeMode[i].transform.position.x, ListbtnChangeMode[i].transform.position.y - 1280f * (Screen.height / canvasHeight), ListbtnChangeMode[i].transform.position.z),
                    "time", 0.2f + (float)i / 18, "easetype", iTween.EaseType.easeInOutBack));
            }
        }
        switch (InitializeGame.instance._gameMode.ModesReal)
        {
            case ModelID.Level:
                ChangeModeWall.sprite = LisSprite[0];
                break;
            case ModelID.EndLess:
                ChangeModeWall.sprite = LisSprite[1];
                break;
            case ModelID.Impossible:
                ChangeModeWall.sprite = LisSprite[2];
                break;
            case ModelID.Zenmode:
                ChangeModeWall.sprite = LisSprite[3];
                break;
            case ModelID.SpaceMode:
                ChangeModeWall.sprite = LisSprite[4];
                break;
            case ModelID.FreeMode:
                ChangeModeWall.sprite = LisSprite[5];
                break;
            case ModelID.ChallengeMode:
                ChangeModeWall.sprite = LisSprite[6];
                break;
            case ModelID.CityMode:
                ChangeModeWall.sprite = LisSprite[7];
                break;
            case ModelID.DroneMode:
                ChangeModeWall.sprite = LisSprite[8];
                break;
            case ModelID.TableMode:
                ChangeModeWall.sprite = LisSprite[9];
                break;
            default:
                ChangeModeWall.sprite = LisSprite[0];
                break;
        }
    }

    /// <summary>
    /// Sets the mode directly from a button index 0 to 9, in the same order as ChangeModes, updates
    /// both backgrounds, the title and the level or high-score label, then closes the panel the
    /// same way _btnOpen_BackChangeMode does. Other indices select Level. Unlike _btnChangeModes,
    /// it neither saves nor sets isChangeMode.
    /// </summary>
    public void _btnSelectMode(int _mode)
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        switch (_mode)
        {
            case 0:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Level;
                ChangeModeWall.sprite = LisSprite[0];
                Wall.sprite = LisSprite[0];
                txtNameMode.text = "Level Mode";
                break;
            case 1:
                InitializeGame.instance._gameMode.ModesReal = ModelID.EndLess;
                ChangeModeWall.sprite = LisSprite[1];
                Wall.sprite = LisSprite[1];
                txtNameMode.text = "EndLess Mode";
                break;
            case 2:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Impossible;
                ChangeModeWall.sprite = LisSprite[2];
                Wall.sprite = LisSprite[2];
                txtNameMode.text = "Impossible Mode";
                break;
            case 3:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Zenmode;
                ChangeModeWall.sprite = LisSprite[3];
                Wall.sprite = LisSprite[3];
                txtNameMode.text = "Zen Mode";
                break;
            case 4:
                InitializeGame.instance._gameMode.ModesReal = ModelID.SpaceMode;
                ChangeModeWall.sprite = LisSprite[4];
                Wall.sprite = LisSprite[4];
                txtNameMode.text = "Space Mode";
                break;
            case 5:
                InitializeGame.instance._gameMode.ModesReal = ModelID.FreeMode;
                ChangeModeWall.sprite = LisSprite[5];
                Wall.sprite = LisSprite[5];
                txtNameMode.text = "Free Mode";
                break;
            case 6:
                InitializeGame.instance._gameMode.ModesReal = ModelID.ChallengeMode;
                ChangeModeWall.sprite = LisSprite[6];
                Wall.sprite = LisSprite[6];
                txtNameMode.text = "Challenge Mode";
                break;
            case 7:
                InitializeGame.instance._gameMode.ModesReal = ModelID.CityMode;
                ChangeModeWall.sprite = LisSprite[7];
                Wall.sprite = LisSprite[7];
                txtNameMode.text = "Wind Mode";
                break;
            case 8:
                InitializeGame.instance._gameMode.ModesReal = ModelID.DroneMode;
                ChangeModeWall.sprite = LisSprite[8];
                Wall.sprite = LisSprite[8];
                txtNameMode.text = "Drone Mode";
                break;
            case 9:
                InitializeGame.instance._gameMode.ModesReal = ModelID.TableMode;
                ChangeModeWall.sprite = LisSprite[9];
                Wall.sprite = LisSprite[9];
                txtNameMode.text = "Table Mode";
                break;
            default:
                InitializeGame.instance._gameMode.ModesReal = ModelID.Level;
                ChangeModeWall.sprite = LisSprite[0];
                Wall.sprite = LisSprite[0];
                txtNameMode.text = "Level Mode";
                break;
        }
        // Uses the positions cached by _btnOpen_BackChangeMode, so the panel must have been opened
        // at least once before a mode is selected.
        for (int i = 0; i < ListbtnChangeMode.Length; i++)
        {
            ListbtnChangeMode[i].transform.localPosition = listPosition[i];
        }

        // Same lookup as in Start, so the selected mode must also have an entry in Modes.
        var xxx =
           InitializeGame.instance._gameMode.Modes.Find(x => x.ModesID == InitializeGame.instance._gameMode.ModesReal);
        if (xxx.isLevel)
        {
            txtIsLevel.text = "LEVEL";
            txtHieghtScore.text = xxx.Level.ToString();
        }
        else
        {
            txtIsLevel.text = "HIGHSCORE";
            txtHieghtScore.text = xxx.HightScore.ToString();
        }
        IMAGEMODES.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        PanelChangeMode.SetActive(false);
        isOpenChangeMode = false;
    }

    /// <summary>
    /// Opens the game's store page in the external browser or store app.
    /// </summary>
    public void _btnRate()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bottleflipgame");
    }

    /// <summary>
    /// Opens the developer's store listing.
    /// </summary>
    public void _btnGameMore()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    /// <summary>
    /// The capture runs as a coroutine because it must wait until the current frame has finished
    /// rendering.
    /// </summary>
    public void _btnScreenShot()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        StartCoroutine(TakeScreenshot());
    }

    /// <summary>
    /// Waits for the end of the frame so ReadPixels copies the fully rendered screen. It then reads
    /// the whole screen into an RGB texture without mipmaps, encodes it as PNG and destroys the
    /// texture to free it before handing the bytes to Save.
    /// </summary>
    IEnumerator TakeScreenshot()
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);
        Save(screenshot);
    }
    /// <summary>
    /// Writes the PNG to the persistent data folder under a name with a timestamp down to the
    /// second. If that file exists, it moves it to a fixed folder under the device's DCIM directory
    /// and writes the same bytes there again. Two shots taken in the same second get the same name.
    /// </summary>
    public void Save(byte[] bytes)
    {
        var dirPath = Application.persistentDataPath;
        var fileName = "screenshot" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
        var sourcePath = Path.Combine(dirPath, fileName);
        var desPath = "/mnt/sdcard/DCIM/Inde/" + fileName;
        File.WriteAllBytes(sourcePath, bytes);
        if (File.Exists(sourcePath))
        {
            File.Move(sourcePath, desPath);
            File.WriteAllBytes(desPath, bytes);
        }
    }

    /// <summary>
    /// Shares a screenshot with a fixed message through the first NativeShare component found. If
    /// the scene has none, only the click plays.
    /// </summary>
    public void _btnShare()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        var sharer = GameObject.FindObjectOfType<NativeShare>();
        if (sharer != null)
        {
            sharer.ShareScreenshotWithText("Become the master of flip NOW ! Good game for you...");
        }
    }

    /// <summary>
    /// Wraps rewardcoinads in a UnityEvent and hands it to ShowAdmob, which decides when the reward
    /// listener is invoked.
    /// </summary>
    public void _btnGetCoin()
    {
        MusicBackGround.instance.PlaySound(MusicBackGround.instance._alert);
        UnityEvent myEvent = new UnityEvent();
        myEvent.AddListener(rewardcoinads);
        ShowAdmob.Instance.videoButtonClicked(myEvent);
    }

    /// <summary>
    /// Adds 10 flips and redraws the balance, so "95/100 Flip" becomes "105/100 Flip".
    /// </summary>
    public void rewardcoinads()
    {
        InitializeGame.instance._gameMode.Flip += 10;
        txtScore.text = InitializeGame.instance._gameMode.Flip + "/" + InitializeGame.instance._gameMode.CountBottle * 50 + " Flip";
    }
}
