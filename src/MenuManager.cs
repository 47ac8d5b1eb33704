/*
 * Runs the menu scene. It picks the mode or level panel from the "lvls" key, unlocks level buttons
 * up to MaxOpenLevel, and writes the chosen level and game mode to PlayerPrefs before loading the
 * "game" scene, where GameManager.LoadPlayerData reads them back.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    public GameObject textLoading;
    public GameObject not;
    public GameObject modes;
    public GameObject lvls;

    // PlayerData
    [System.Serializable]
    public struct PlayerData
    {
        public int LevelCurrent;
        public int LevelEnded;
        public int LevelMax;
        public int GAMEMODE;
    }

    public PlayerData playerInfo;


    void SavePlayerData()
    {
        PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
        PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
        PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
    }

    /// <summary>
    /// A request for a level above MaxOpenLevel (default 1) does nothing. Story mode is GAMEMODE 0.
    /// </summary>
    public void LoadLevel(int levelID)
    {
        if (levelID <= PlayerPrefs.GetInt("MaxOpenLevel", 1))
        {
            PlayerPrefs.SetInt("lvls", 0);
            playerInfo.GAMEMODE = 0;
            playerInfo.LevelCurrent = levelID;
            SavePlayerData();

            textLoading.SetActive(true);

            Debug.Log("Level " + levelID.ToString() + " loaded");
            Application.LoadLevel("game");
            
        }

    }

    /// <summary>
    /// Survival is GAMEMODE 1; LevelCurrent keeps its saved value.
    /// </summary>
    public void LoadSurvival()
    {
       
        Debug.Log("SURVIVAL MODE ACTIVATED");
        
        playerInfo.GAMEMODE = 1;
        SavePlayerData();

        textLoading.SetActive(true);

        Application.LoadLevel("game");

    }

        

    // Use this for initialization
    void Start()
    {
        LoadPlayerData();
        if (PlayerPrefs.GetInt("lvls", 0) == 0)
        {
            modes.SetActive(true);
            lvls.SetActive(false);
        }
        else
        {
            modes.SetActive(false);
            lvls.SetActive(true);
        }
        // Resetting "lvls" makes the mode panel the default next time unless GameManager.LoadMenu
        // sets it again.
        PlayerPrefs.SetInt("lvls", 0);

    }

    void LoadPlayerData()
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
            playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
        }

        int temp = PlayerPrefs.GetInt("MaxOpenLevel", 1);

        if (playerInfo.LevelCurrent >= temp)
        {
            temp = playerInfo.LevelCurrent;
            PlayerPrefs.SetInt("MaxOpenLevel", temp);
        }
        // Hides locked[1] to locked[temp − 1], so MaxOpenLevel 4 hides entries 1 to 3. Entry 0 is
        // never touched, and the array needs at least temp entries.
        for (int i = 1; i < temp; i++)
        {
            locked[i].SetActive(false);
        }
        
    }

    
  
    public GameObject[] locked;

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
