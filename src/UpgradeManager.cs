/*
 * Persists stat upgrades and skill unlocks in PlayerPrefs and turns them into the player's limits
 * and prices. Awake loads the saved levels and shows skill buttons that are already owned, and
 * Update redraws the progress bars and prices every frame. UpgradeButton is called from the UI
 * with a short key: it spends gm.playerInfo.xpCurrency, raises a level or unlocks a skill, then
 * calls SavePP. SavePP pushes maxima and the damage multiplier into the PlayerController and
 * writes everything back. A GameManager and a PlayerController must sit on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class UpgradeManager : MonoBehaviour {

	public Image barHealthUpgrade, barWaterUpgrade, barAgilityUpgrade, barFoodUpgrade;
	public int healthLvl, agilityLvl, foodLvl, waterLvl;
	public int healthCount, waterCount, agilityCount, foodCount;
	public Text healthCountText, waterCountText, agilityCountText, foodCountText;
	/// <summary>
	/// Skill flags are 0 while locked and 1 once owned, and this class only ever sets them to 1.
	/// </summary>
	private int skillHeal, skillSwipe, skillSearch, Horn;
	public GameObject btnHeal, btnSwipe, btnSearch, btnHealClose, btnSwipeClose, btnSearchClose, btnHornClose;
	public GameObject btnHealOpen, btnSwipeOpen, btnSearchOpen, btnHornOpen;
	private GameManager gm;
	/// <summary>
	/// Indexed 0, 1 and 2 for the heal, swipe and search price labels; SkillsCostTextDisabler hides
	/// each one once that skill is owned.
	/// </summary>
	public GameObject[] SkillsCostTexts;

	void Awake () {
	gm = GetComponent<GameManager>();
		LoadPP ();
	}

	/// <summary>
	/// Missing keys read as 0, so a fresh install starts with every level at zero and every skill
	/// locked.
	/// </summary>
	void LoadPP () {
		healthLvl = PlayerPrefs.GetInt ("healthLvl");
		agilityLvl = PlayerPrefs.GetInt ("agilityLvl");
		foodLvl = PlayerPrefs.GetInt ("foodLvl");
		waterLvl = PlayerPrefs.GetInt ("waterLvl");
		skillHeal = PlayerPrefs.GetInt ("skillHeal");
		skillSwipe = PlayerPrefs.GetInt ("skillSwipe");
		skillSearch = PlayerPrefs.GetInt ("skillSearch");
		Horn = PlayerPrefs.GetInt ("Horn");
		if(skillHeal == 1){
		btnHeal.SetActive(true);
		}
		if(skillSwipe == 1){
			btnSwipe.SetActive(true);
		}
		if(skillSearch == 1){
			btnSearch.SetActive(true);
		}
        SkillsCostTextDisabler();
    }

	public void SavePP () {
		PlayerPrefs.SetInt ("healthLvl", healthLvl);
		PlayerPrefs.SetInt ("agilityLvl", agilityLvl);
		PlayerPrefs.SetInt ("foodLvl", foodLvl);
		PlayerPrefs.SetInt ("waterLvl", waterLvl);
		PlayerPrefs.SetInt ("skillHeal", skillHeal);
		PlayerPrefs.SetInt ("skillSwipe", skillSwipe);
		PlayerPrefs.SetInt ("skillSearch", skillSearch);
        PlayerPrefs.SetInt("Horn", Horn);
		// Each level adds 100 to a maximum, so level 3 gives 100 + 300 = 400. The level is read
		// from PlayerPrefs, just written from the fields.
		GetComponent<PlayerController>().healthMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("healthLvl"));
		GetComponent<PlayerController>().waterMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("waterLvl"));
		GetComponent<PlayerController>().foodMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("foodLvl"));
		GetComponent<PlayerController>().energyMax = 100 + Mathf.RoundToInt(100 * PlayerPrefs.GetInt("agilityLvl"));
		// Example: Skill_0_lvl 5 and Horn 1 give (1 + 0.5) * (1 + 1) = 3.
		GetComponent<PlayerController>().dmg_multiplier = (1+PlayerPrefs.GetInt("Skill_0_lvl")/10f)*(1+PlayerPrefs.GetInt("Horn", 0));
        PlayerPrefs.SetInt("xpCurrency", gm.playerInfo.xpCurrency);
        PlayerPrefs.Save ();
	}

	void Update () {
		// Levels run from 0 to 10, so level 4 fills the bar to 0.4.
		barHealthUpgrade.fillAmount = healthLvl / 10.0f;
		barWaterUpgrade.fillAmount = waterLvl / 10.0f;
		barAgilityUpgrade.fillAmount = agilityLvl / 10.0f;
		barFoodUpgrade.fillAmount = foodLvl / 10.0f;
		// These are the prices of the next level: health at level 3 costs 250 + 450 = 700, and the
		// other stats at level 3 cost 200 + 300 = 500.
		healthCount = 250 + (150 * healthLvl);
		waterCount = 200 + (100 * waterLvl);
		agilityCount = 200 + (100 * agilityLvl);
		foodCount = 200 + (100 * foodLvl);

		// At level 10 the price is replaced by a label, matching the cap of 10 checked in
		// UpgradeButton.
		if(healthLvl < 10){
			healthCountText.text = healthCount.ToString();
		} else {
			healthCountText.text = "bought";
		}
		if(waterLvl < 10){
			waterCountText.text = waterCount.ToString();
		} else {
			waterCountText.text = "bought";
		}
		if(agilityLvl < 10){
			agilityCountText.text = agilityCount.ToString();
		} else {
			agilityCountText.text = "bought";
		}
		if(foodLvl < 10){
			foodCountText.text = foodCount.ToString();
		} else {
			foodCountText.text = "bought";
		}
	}

	void SkillsCostTextDisabler() {
        if (skillHeal == 1) {
            SkillsCostTexts[0].SetActive(false);
        }
        if (skillSwipe == 1) {
            SkillsCostTexts[1].SetActive(false);
        }
        if (skillSearch == 1) {
            SkillsCostTexts[2].SetActive(false);
        }
    }

	/// <summary>
	/// varName picks one purchase: "hp", "wt", "ag" or "fd" for stats, "s1", "s2" or "s3" for
	/// skills, and "Horn". Each branch needs enough currency and a stat below 10 or an item not yet
	/// owned. Skills also need a PLEVEL of at least 5, and Horn needs 26. An unknown key or a
	/// failed check spends nothing. After a stat purchase, that stat's current value is set to the
	/// maximum that SavePP just wrote.
	/// </summary>
	public void UpgradeButton (string varName) {
		if(varName == "hp" && healthLvl < 10 && gm.playerInfo.xpCurrency >= healthCount){
            gm.playerInfo.xpCurrency -= healthCount;
			healthLvl++;
			SavePP ();
			gm.GetComponent<PlayerController>().healthCurrent = gm.GetComponent<PlayerController>().healthMax;
		}
		if(varName == "wt" && waterLvl < 10 && gm.playerInfo.xpCurrency >= waterCount){
            gm.playerInfo.xpCurrency -= waterCount;
			waterLvl++;
			SavePP ();
			gm.GetComponent<PlayerController>().waterCurrent = gm.GetComponent<PlayerController>().waterMax;
		}
		if(varName == "ag" && agilityLvl < 10 && gm.playerInfo.xpCurrency >= agilityCount){
            gm.playerInfo.xpCurrency -= agilityCount;
			agilityLvl++;
			SavePP ();
			gm.GetComponent<PlayerController>().energyCurrent = gm.GetComponent<PlayerController>().energyMax;
		}
		if(varName == "fd" && foodLvl < 10 && gm.playerInfo.xpCurrency >= foodCount){
            gm.playerInfo.xpCurrency -= foodCount;
			foodLvl++;
			SavePP ();
			gm.GetComponent<PlayerController>().foodCurrent = gm.GetComponent<PlayerController>().foodMax;
		}
        if (varName == "s1" && gm.playerInfo.PLEVEL >= 5 && skillHeal == 0 && gm.playerInfo.xpCurrency >= 1000) {
            gm.playerInfo.xpCurrency -= 1000;
            skillHeal = 1;
			btnHeal.SetActive(true);
			SavePP ();
		}
        if(varName == "s2" && gm.playerInfo.PLEVEL >= 5 && skillSwipe == 0 && gm.playerInfo.xpCurrency >= 7000){
            gm.playerInfo.xpCurrency -= 7000;
            skillSwipe = 1;
			btnSwipe.SetActive(true);
			SavePP ();
		}
        if(varName == "s3" && gm.playerInfo.PLEVEL >= 5 && skillSearch == 0 && gm.playerInfo.xpCurrency >= 3000){
            gm.playerInfo.xpCurrency -= 3000;
            skillSearch = 1;
			btnSearch.SetActive(true);
			SavePP ();
		}
        if(varName == "Horn" && gm.playerInfo.PLEVEL >= 26 && Horn == 0 && gm.playerInfo.xpCurrency >= 10000){
            gm.playerInfo.xpCurrency -= 10000;
            Horn = 1;
			SavePP ();
		}
        SkillsCostTextDisabler();
    }
}
