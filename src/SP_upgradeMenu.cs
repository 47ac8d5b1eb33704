using UnityEngine;
using UnityEngine.UI;

public class SP_upgradeMenu : MonoBehaviour {

    // Maximum upgrade level
    private const float MAXUPGRADE = 10.0f;

    // Refference other scripts 
    private PlayerController playerController;
    private GameManager gameManager;

    // Assign Text, Image and Button in the Inspector
    public Text Text_AvailableSkillPoints, Text_SpNeedDamage, Text_SpNeedSpeed, Text_SpNeedDash, Text_SpNeedHerd, HerdMaxAmount;
    public Button Button_UpgradeDamage, Button_UpgradeSpeed, Button_UpgradeDash, Button_UpgradeHerd;
    public Image Bar_Damage, Bar_Speed, Bar_Dash, Bar_Herd;

    //Private data
    public int AvailableSP;
    private int UpgradeLevel_Damage, UpgradeLevel_Speed, UpgradeLevel_Dash, UpgradeLevel_Herd;


	// Use this for initialization
	void Start () {

        UpdateWindow();
	}
    private void Update()
    {
    }

    private void Awake()
    {
        //Assign the objects the corresponding scripts
        playerController = GameObject.FindObjectOfType(typeof(PlayerController)) as PlayerController;
        gameManager = GameObject.FindObjectOfType(typeof(GameManager)) as GameManager;

        UpdateWindow();

        UpdateStatsInOtherScripts();
    }

    public void LvlUP() {
        PlayerPrefs.SetInt("AvailableSkillPoints",PlayerPrefs.GetInt("AvailableSkillPoints")+1);
    }

    void UpdateWindow()
    {
        // Sets the available skill point, upgrade level text
        AvailableSP = PlayerPrefs.GetInt("AvailableSkillPoints");
        UpgradeLevel_Damage = PlayerPrefs.GetInt("Skill_0_lvl");
        UpgradeLevel_Speed = PlayerPrefs.GetInt("Skill_1_lvl");
        UpgradeLevel_Dash = PlayerPrefs.GetInt("Skill_2_lvl");
        UpgradeLevel_Herd = PlayerPrefs.GetInt("Skill_3_lvl");

        // Display the upgrade need for each Skill with the current upgrade level
        Text_AvailableSkillPoints.text = "Available Skill Points (SP): " + AvailableSP;
        Text_SpNeedDamage.text = (UpgradeLevel_Damage + 1) + " SP";
        Text_SpNeedSpeed.text = (UpgradeLevel_Speed + 1) + " SP";
        Text_SpNeedDash.text = (UpgradeLevel_Dash + 1) + " SP";
        Text_SpNeedHerd.text = (UpgradeLevel_Herd + 1) + " SP";
        HerdMaxAmount.text = UpgradeLevel_Herd.ToString();

        // Sets the skill upgrade bar
        Bar_Damage.fillAmount = PlayerPrefs.GetInt("Skill_0_lvl") / MAXUPGRADE;
        Bar_Speed.fillAmount = PlayerPrefs.GetInt("Skill_1_lvl") / MAXUPGRADE;
        Bar_Dash.fillAmount = PlayerPrefs.GetInt("Skill_2_lvl") / MAXUPGRADE;
        Bar_Herd.fillAmount = PlayerPrefs.GetInt("Skill_3_lvl") / MAXUPGRADE;

        // If we have enough SP to upgrade a skill, then make the "Upgrade" button available
        if (AvailableSP > UpgradeLevel_Damage && UpgradeLevel_Damage < MAXUPGRADE)
        {
            Button_UpgradeDamage.interactable = true;
        }
        else
        {
            Button_UpgradeDamage.interactable = false;
        }

        // If the max upgrade for this skill is reached, replace price text with "MAX"
        if (UpgradeLevel_Damage >= MAXUPGRADE)
        {
            Text_SpNeedDamage.text = "MAX";
        }

        // Same for other 3 skills
        //... Speed
        if (AvailableSP > UpgradeLevel_Speed && UpgradeLevel_Speed < MAXUPGRADE)
        {
            Button_UpgradeSpeed.interactable = true;
        }
        else
        {
            Button_UpgradeSpeed.interactable = false;
        }
        
        if (UpgradeLevel_Speed >= MAXUPGRADE)
        {
            Text_SpNeedSpeed.text = "MAX";
        }

        // ... Dash
        if (AvailableSP > UpgradeLevel_Dash && UpgradeLevel_Dash < MAXUPGRADE)
        {
            Button_UpgradeDash.interactable = true;
        }
        else
        {
            Button_UpgradeDash.interactable = false;
        }

        if (UpgradeLevel_Dash >= MAXUPGRADE)
        {
            Text_SpNeedDash.text = "MAX";
        }

        // ... Herd
        if (AvailableSP > UpgradeLevel_Herd && UpgradeLevel_Herd < MAXUPGRADE)
        {
            Button_UpgradeHerd.interactable = true;
        }
        else
        {
            Button_UpgradeHerd.interactable = false;
        }

        if (UpgradeLevel_Herd >= MAXUPGRADE)
        {
            Text_SpNeedHerd.text = "MAX";
        }

        gameManager.SavePlayerData();
    }
	
	void UpdateStatsInOtherScripts()
    {
        // Update player control data (Ex. Damage multiplier / Speed multiplier
        playerController.dmg_multiplier = (1.0f + PlayerPrefs.GetInt("Skill_0_lvl") / MAXUPGRADE)*(1+PlayerPrefs.GetInt("Horn",0));
        playerController.runSpeed_multiplier = 1.0f + PlayerPrefs.GetInt("Skill_1_lvl") / MAXUPGRADE; 
    }

    public void BTN_UpgradeSkill(int index) // Called when "<--Upgrade-->" button is pressed
    {
        // Upgrade level += 1
        string item = "Skill_" + index.ToString() + "_lvl";
        PlayerPrefs.SetInt(item, PlayerPrefs.GetInt(item) + 1);
        // SP -= item lvl price
        PlayerPrefs.SetInt("AvailableSkillPoints", PlayerPrefs.GetInt("AvailableSkillPoints") - PlayerPrefs.GetInt(item));

        if (index == 3) {
            gameManager.playerInfo.allyAmount++;
        }
        //Refresh the window and the stats
        UpdateWindow();
        UpdateStatsInOtherScripts();
        GameManager.Instance.SPCurrentScores -= 2;
        PlayerPrefs.SetInt("SPCurrentScores",GameManager.Instance.SPCurrentScores);

        FindObjectOfType<LANRIDORFlurry>().pSetEventKeyVal("Player upgraded skill",index.ToString());
    }

    public void BTN_BuyExp() {
        if (gameManager.playerInfo.xpCurrency >= 1000) {
            gameManager.playerInfo.xpCurrency -= 1000;
            LvlUP();
            UpdateWindow();
        }

        FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Buy Exp for money");
    }

}
