/*
 * Holds the game scene's shared state: the play, pause, win or lose state with its time scale, the
 * HUD currency and XP bar, and the player's saved progress. Awake loads PlayerPrefs into
 * playerInfo and into the PlayerController on the same object, and that load also decides whether
 * the tutorial object starts shown. SavePlayerData writes progress back before each scene load
 * this class starts. Sleep restores the player's stats and raises isSleep, which DayAndNight
 * consumes to restart its day cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour
{
    
    int tutor;

    public GameObject screenGame;  // Game
    public GameObject screenPause; // Menu when the game is paused
    public GameObject screenWin;   // menu when the stage is successful
    public GameObject screenLose; // a menu that appears when the player loses
    public GameObject snow;
    public GameObject btnSleep;
    public GameObject screenSleep;
    public Text currentCoins;

    public bool isPause; // Keeps track of the game state: Paused / Unpaused

    public GameState gameState = GameState.Play; // State of the game

    public GameObject PL; // Player 

    public GBNHZshow gb; // Pause banner

    public string gameURL; // URL that activates when you tap the icon

    public Vector2 JoyPos; // Value of the virtual joystick

    private static GameManager _instance;

    /// <summary>
    /// Starts true so DayAndNight resets its clock on its first frame; DayAndNight clears it after
    /// each reset.
    /// </summary>
    public bool isSleep = true;

    /// <summary>
    /// Food cost of sleeping, loaded in Start (20 if the key is absent); each skill upgrade in
    /// SP_upgradeMenu lowers it by 2 and saves it.
    /// </summary>
    public int SPCurrentScores = 20;

    public float t = 0.5f;

    /// <summary>
    /// Finds the scene's GameManager once and caches it. If none exists it creates a new GameObject
    /// with one, and a component made that way has none of its inspector fields set.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameManager>();

                if (_instance == null)
                {
                    GameObject container = new GameObject("GameManager");
                    _instance = container.AddComponent<GameManager>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// player information
    /// </summary>
    [System.Serializable]
    public struct PlayerData
    {

        public int XP;             // Player XP
        public int PLEVEL;         // Player LVL
        public int PHEALTH;        // Player health
        public int PENERGY;        // Player energy
        public int PFOOD;          // Player satiety
        public int MyAlly;         // Player friends are currently in the party
        public int MyChildren;     // Children player
        public int allyAmount;     // Number friend player can take with you
        public int childAmount;    // How many children player can take with you
        public int xpCurrency;     // Player money
        public int LevelCurrent;   // Current level
        public int LevelEnded;     // Last completed level
        public int GameMode;
      
    }
    public PlayerData playerInfo;   
    public Text CurrencyText;
    public Image xpBar;

    public void Start() {

        SPCurrentScores = PlayerPrefs.HasKey("SPCurrentScores") ? PlayerPrefs.GetInt("SPCurrentScores") : 20;
    }

    public void SetJoy(Vector2 v)
    {
        JoyPos = v;
    }

    //Two functions to set the Pause value
    public void IsPauseTrue()
    {
        isPause = true;
    }
    public void IsPauseFalse()
    {
        isPause = false;
    }

    void Awake() {
        

        ChangeState("Play");
        LoadPlayerData();
    }

    void Update() {
        currentCoins.text = playerInfo.xpCurrency.ToString();
        // A pause set through ChangeState alone is undone here on the next frame unless isPause is
        // also true, as Win and Lose set it. The audio volume is restored with it.
        if (Time.timeScale == 0.0f && !isPause)
        {
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
        }

        // Bar
        CurrencyText.text = playerInfo.xpCurrency.ToString();
        // The threshold is 250 + 250 × PLEVEL, so PLEVEL 1 with XP 250 gives 250 / 500 = 0.5 fill.
        xpBar.fillAmount = ((float)playerInfo.XP / (float)(250 + playerInfo.PLEVEL * 250));
    }


    /// <summary>
    /// Play runs time at 1 and the other three states freeze it at 0. An unknown name only logs a
    /// warning and leaves both gameState and the time scale unchanged.
    /// </summary>
    public void ChangeState(string state)
    {
        switch (state)
        {
            case "Play":
                {
                    gameState = GameState.Play;
                    Time.timeScale = 1.0f;
                    break;
                }
            case "Pause":
                {
                    gameState = GameState.Pause;
                    Time.timeScale = 0;
                    break;
                }

            case "Win":
                {
                    gameState = GameState.Win;
                    Time.timeScale = 0;
                    break;
                }

            case "Lose":
                {
                    gameState = GameState.Lose;
                    Time.timeScale = 0;
                    break;
                }
            default:
                {
                    Debug.LogWarning("STATE NOT FOUND!");
                    break;
                }
        }
    }
    /// <summary>
    /// The "lvls" key tells MenuManager.Start which panel to open: 0 opens the mode list, and any
    /// other argument stores 1 and opens the level list.
    /// </summary>
    public void LoadMenu(int lvls) {
        if (lvls == 0)
        {
            PlayerPrefs.SetInt("lvls", 0);
            SavePlayerData();
            Time.timeScale = 1.0f;
            Application.LoadLevel("menu");
        }
        else
        {
            PlayerPrefs.SetInt("lvls", 1);
            SavePlayerData();
            Time.timeScale = 1.0f;
            Application.LoadLevel("menu");
        }
    }

    public void LevelRestart()
    {
        SavePlayerData();
        Time.timeScale = 1.0f;
        Application.LoadLevel("game");
    }

    /// <summary>
    /// Fills health and energy, charges SPCurrentScores food and 20 water, and sets isSleep so
    /// DayAndNight restarts the day and later hides screenSleep.
    /// </summary>
    public void Sleep()
    {
        btnSleep.SetActive(false);
        screenSleep.SetActive(true);
        isSleep = true;
        PlayerController.Instance.healthCurrent = PlayerController.Instance.healthMax;
        PlayerController.Instance.foodCurrent -= SPCurrentScores;
        PlayerController.Instance.energyCurrent = PlayerController.Instance.energyMax;
        PlayerController.Instance.waterCurrent -= 20;
    }

    public void LevelNext()
    {
        SavePlayerData();
        Time.timeScale = 1.0f;
        Application.LoadLevel("game");
    }

    public void Win()
    {
        // Marks the current level as completed and saves before freezing time; isPause is set so
        // Update does not resume the game.
        playerInfo.LevelEnded = playerInfo.LevelCurrent;
        SavePlayerData();
        gameState = GameState.Win;
        Time.timeScale = 0;
        isPause = true;
        screenGame.SetActive(false);
        screenWin.SetActive(true);
        // Stores the game time modulo 180 s; for example, Time.time 400 gives 40.
        PlayerPrefs.SetFloat("ADS_Timer", (Time.time % 180.0f));
    }

    public void Lose()
    {
       
        ChangeState("Lose");
        isPause = true;
        Debug.Log("Lose");
        screenGame.SetActive(false);
        screenLose.SetActive(true);
        // Expects a scene object named "soundWin" that carries an AudioSource.
        GameObject.Find("soundWin").GetComponent<AudioSource>().mute = true;
    }
    public GameObject totObj;
    /// <summary>
    /// If their keys are missing, LevelCurrent, LevelEnded and GameMode keep their current values.
    /// The other fields fall back to 0, except PLEVEL, which falls back to 1, and PENERGY, which
    /// falls back to 50.
    /// </summary>
    public void LoadPlayerData()
    {
        if (PlayerPrefs.HasKey("LevelCurrent"))
        {
            playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
        }

        if (PlayerPrefs.HasKey("LevelEnded"))
        {
            playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
        }

        if (PlayerPrefs.HasKey("GAMEMODE"))
        {
            playerInfo.GameMode = PlayerPrefs.GetInt("GAMEMODE");
        }
        playerInfo.XP = PlayerPrefs.GetInt("XP");
        playerInfo.allyAmount = PlayerPrefs.GetInt("allyAmount");
        playerInfo.childAmount = PlayerPrefs.GetInt("childAmount");
        playerInfo.MyAlly = PlayerPrefs.GetInt("MyAlly");
        playerInfo.MyChildren = PlayerPrefs.GetInt("MyChildren");
        playerInfo.PLEVEL = PlayerPrefs.GetInt("PLEVEL", 1);
        playerInfo.xpCurrency = PlayerPrefs.GetInt("xpCurrency");
        playerInfo.PENERGY = PlayerPrefs.GetInt("PENERGY", 50);
        tutor = PlayerPrefs.GetInt("tutor", 0);
        // Each maximum is 100 plus 100 per upgrade level, so healthLvl 2 gives 300, and each
        // current value starts full. These calls expect a PlayerController on this GameObject.
        GetComponent<PlayerController>().healthMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("healthLvl"));
        GetComponent<PlayerController>().healthCurrent = GetComponent<PlayerController>().healthMax;
        GetComponent<PlayerController>().foodMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("foodLvl"));
        GetComponent<PlayerController>().foodCurrent = GetComponent<PlayerController>().foodMax;
        GetComponent<PlayerController>().waterMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("waterLvl"));
        GetComponent<PlayerController>().waterCurrent = GetComponent<PlayerController>().waterMax;
        GetComponent<PlayerController>().energyMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("agilityLvl"));
        GetComponent<PlayerController>().energyCurrent = GetComponent<PlayerController>().energyMax;

        


        if (tutor == 0)
        {
            totObj.SetActive(true);
            ChangeState("Pause");
        }
        else {
            totObj.SetActive(false);
            ChangeState("Play");
        }

        // Uses the same formula as SP_upgradeMenu. Skill_0_lvl 3 and Horn 1 give (1 + 0.3) × (1 +
        // 1) = 2.6.
        GetComponent<PlayerController>().dmg_multiplier = (1.0f + PlayerPrefs.GetInt("Skill_0_lvl",0) / 10.0f)*(1 + PlayerPrefs.GetInt("Horn", 0));
        
    }

    /// <summary>
    /// If the "money" key is 0 and the IfYouBuyItIGiveYouMoney component on this object is enabled,
    /// calls its getMoney, then flushes PlayerPrefs to disk.
    /// </summary>
    public void SaveTutor()
    {
        PlayerPrefs.SetInt("tutor", 1);
        if (PlayerPrefs.GetInt("money", 0) == 0 && GetComponent<IfYouBuyItIGiveYouMoney>().enabled)
        {
            GetComponent<IfYouBuyItIGiveYouMoney>().getMoney();
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// LevelCurrent, GameMode and PENERGY are not written here. UpgradeManager on this object saves
    /// its own values. MaxOpenLevel is only raised: a stored 3 with LevelCurrent 5 becomes 5.
    /// </summary>
    public void SavePlayerData()
    {
        PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
        PlayerPrefs.SetInt("MyChildren", playerInfo.MyChildren);
        PlayerPrefs.SetInt("MyAlly", playerInfo.MyAlly);
        PlayerPrefs.SetInt("allyAmount", playerInfo.allyAmount);
        PlayerPrefs.SetInt("childAmount", playerInfo.childAmount);
        PlayerPrefs.SetInt("XP", playerInfo.XP);
        PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
        PlayerPrefs.SetInt("xpCurrency", playerInfo.xpCurrency);


        GetComponent<UpgradeManager>().SavePP();

        int temp = PlayerPrefs.GetInt("MaxOpenLevel", 1);
        if (playerInfo.LevelCurrent > temp)
        {
            PlayerPrefs.SetInt("MaxOpenLevel", playerInfo.LevelCurrent);
        }
    }

    public enum GameState
    {
        Play,
        Pause,
        Win,
        Lose

    }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }


}
