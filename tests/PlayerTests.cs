/*
 * Plays the game scene through typed joystick, click and frame commands, and checks the player
 * after each step. The tests cover saved stats at start, the tutorial's pause and one-time reward,
 * and the HUD bars and warnings. They also cover movement and energy, attack and spell costs with
 * button cooldowns, eating and drinking, and the survival clock with level-up. Values are set
 * straight on PlayerController and GameManager between commands to reach a case quickly, so each
 * assertion depends on the Do calls before it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void G1_GameLoadsTheSavedPlayerAndWaitsOnTheFirstRun()
    {
        PlayerPrefs.SetInt("XP", 100);
        PlayerPrefs.SetInt("PLEVEL", 3);
        PlayerPrefs.SetInt("xpCurrency", 700);
        PlayerPrefs.SetInt("healthLvl", 2);
        PlayerPrefs.SetInt("agilityLvl", 1);
        PlayerPrefs.SetInt("Horn", 1);
        PlayerPrefs.SetInt("Skill_0_lvl", 5);
        PlayerPrefs.SetInt("Skill_1_lvl", 2);
        Game(tutorDone: false);
        Assert.Equal((100, 3, 700), (gm.playerInfo.XP, gm.playerInfo.PLEVEL, gm.playerInfo.xpCurrency));
        // The expected 300 health and 200 energy follow from the saved healthLvl 2 and agilityLvl
        // 1.
        Assert.Equal((300, 300, 200), (pc.healthMax, pc.healthCurrent, pc.energyMax));
        Assert.Equal(3f, pc.dmg_multiplier, 3);
        Do("click SkillWindow SetActive true");
        Assert.Equal(1.2f, pc.runSpeed_multiplier, 3);

        Assert.True(Find("Tutorial").activeSelf);
        // With tutor unset the game starts paused, so 20 frames of forward stick leave z at 0.
        Assert.Equal(GameManager.GameState.Pause, gm.gameState);
        Do("joy 0 1", "frames 20");
        Assert.Equal(0, player.position.z);
        Do("frames 250");
        // GameObject.Find sees only active objects, so after 250 more frames the hint is gone or
        // inactive while the Tutorial panel stays up.
        Assert.Null(GameObject.Find("TutorHint"));
        Assert.True(Find("Tutorial").activeSelf);
    }

    [Fact]
    public void G2_TutorialDoneGivesTheMoneyOnce()
    {
        Game(tutorDone: false);
        Do("click GameManager SaveTutor", "click GameManager ChangeState Play", "click GameManager SaveTutor");
        // SaveTutor runs twice, yet empty prefs end at 1000 currency, so the reward is paid once.
        Assert.Equal(1000, gm.playerInfo.xpCurrency);
        Assert.Equal(1, PlayerPrefs.GetInt("tutor"));
        Assert.Equal(GameManager.GameState.Play, gm.gameState);
        Do("joy 0 1", "frames 20");
        // In the Play state the same 20 frames of stick move the player more than 1 unit.
        Assert.True(player.position.z > 1);

        // A new start reads the file that SaveTutor saved.
        PlayerPrefs.Path = PlayerPrefs.Path;
        Game();
        Assert.Equal(1000, gm.playerInfo.xpCurrency);
    }

    [Fact]
    public void G3_HudShowsCurrencyExperienceStatsAndWarnings()
    {
        PlayerPrefs.SetInt("xpCurrency", 500);
        PlayerPrefs.SetInt("XP", 250);
        Game();
        Do("click UpgradeShop SetActive true", "frames 1");
        Assert.Equal("500", Get<Text>("currentCoins").text);
        // One frame after UpgradeShop is activated, its coin text matches the HUD's 500.
        Assert.Equal("500", Get<Text>("ShopCoins").text);
        // XP 250 gives a half-full bar at level 1, in line with G7, where more than 500 XP levels
        // up.
        Assert.Equal(0.5f, Get<Image>("xpBar").fillAmount);
        Assert.Equal("1", Get<Text>("counterLEVEL").text);

        pc.foodCurrent = 0;
        pc.healthCurrent = 26;
        Do("frames 200");
        // Adding 0.5 before comparing checks that the food bar is empty, while letting a residue
        // below float precision at 0.5 pass.
        Assert.Equal(0.5f, Get<Image>("barFood").fillAmount + 0.5f);
        // From 26 with the maximum of 100 seen in G7, a 0.25 fill means one point was lost over
        // 200 frames with food at 0.
        Assert.Equal(0.25f, Get<Image>("barHealth").fillAmount);
        Assert.True(Get<Image>("FadeRed").color.a > 0);
        Assert.True(Get<Image>("iconFood").color.a > 0);
        Assert.True(Get<Image>("iconHealth").color.a > 0);
        // Water was never lowered, so its warning icon stays fully transparent while the food and
        // health icons show.
        Assert.Equal(0, Get<Image>("iconWater").color.a);
    }

    [Fact]
    public void G4_JoystickTurnsWalksRunsAndBacks()
    {
        Game();
        Do("joy 0 1", "frames 100");
        // 100 frames of full forward stick cover 25 to 35 units, spend running energy and earn at
        // least 5 XP.
        Assert.InRange(player.position.z, 25, 35);
        Assert.True(pc.energyCurrent < 100);
        Assert.True(gm.playerInfo.XP >= 5);
        Assert.Equal(0.1f, Get<GUITexture>("SingleJoyBack").color.a);
        Assert.False(pc.inair);

        Do("joy 1 0", "frames 30");
        // Stick right turns the player to yaw 90 within 30 frames. The map arrow shows the negated
        // yaw, 360 − 90 = 270, and the marker follows at height 50.
        Assert.Equal(90, player.eulerAngles.y, 1);
        Assert.Equal(270, Find("MapArrow").transform.eulerAngles.y, 1);
        var marker = Find("PlayerMarker").transform.position;
        Assert.Equal((player.position.x, 50f, player.position.z), (marker.x, marker.y, marker.z));

        float x = player.position.x;
        int energy = pc.energyCurrent;
        Do("joy 0 -1", "frames 50");
        // Facing +x now, backing moves the player more than 2 units toward −x.
        Assert.True(player.position.x < x - 2);
        Do("joy 0 0", "frames 50");
        Assert.True(pc.energyCurrent > energy);
        // After release, energy regains past its earlier level and the joystick's back image fades
        // from 0.1 to 0.
        Assert.Equal(0, Get<GUITexture>("SingleJoyBack").color.a);
        player.position = new Vector3(0, 2000, 0);
        Do("frames 1");
        // Placed 2000 units up, the player counts as in the air after one frame.
        Assert.True(pc.inair);
    }

    [Fact]
    public void G5_AttacksAndSpellsCostAndHurtWithCooldownsOnTheButtons()
    {
        Game();
        var stag = Get<BotController>("BotStag");
        stag.transform.position = new Vector3(0, 0, 2);
        Do("frames 1", "click GameManager PlayerAttack");
        // With the stag 2 units ahead, one attack leaves it 30 health and costs 5 energy. After 45
        // frames the full attack takes 20 more.
        Assert.Equal(30, stag.healthCurrent);
        Assert.Equal(95, pc.energyCurrent);
        Do("frames 45", "click GameManager PlayerFullAttack");
        Assert.Equal(10, stag.healthCurrent);

        stag.transform.position = new Vector3(0, 0, -2);
        Do("frames 45", "click GameManager SpellBeckAttack");
        // The stag is now behind the player, where the back spell reaches; it costs 15 water, 100
        // to 85.
        Assert.Equal(-10, stag.healthCurrent);
        Assert.Equal(85, pc.waterCurrent);

        int health = pc.healthCurrent;
        Do("click GameManager PlayerAngry");
        // Angry trades 5 health for a Damage of 20.
        Assert.Equal((health - 5, 20), (pc.healthCurrent, pc.Damage));
        pc.healthCurrent = 20;
        pc.energyCurrent = 100;
        Do("click GameManager SpellHeal", "click GameManager SpellSwipe");
        // Heal and swipe together take health 20 to 70 and water 85 to 55, and leave energy at 20
        // from 100.
        Assert.Equal((70, 20, 55), (pc.healthCurrent, pc.energyCurrent, pc.waterCurrent));
        pc.energyCurrent = 100;
        Do("frames 45", "click GameManager SpellSwipe");
        Assert.Equal((55, 15), (pc.energyCurrent, pc.waterCurrent));

        Do("click cdAttack SetTimer 2", "frames 1");
        // The button stays off during the 2 s timer and is back after 101 more frames. It turns
        // off again at 0 energy, so both the cooldown and the energy gate it.
        Assert.False(Get<Button>("btnAttack").interactable);
        Do("frames 101");
        Assert.True(Get<Button>("btnAttack").interactable);
        pc.energyCurrent = 0;
        Do("frames 1");
        Assert.False(Get<Button>("btnAttack").interactable);
    }

    [Fact]
    public void G6_EatAndDrink()
    {
        Game();
        Do("joy 0 0.5", "frames 40", "joy 0 0", "frames 1");
        // Half-speed walking for 40 frames reaches a food source, so the food button shows once
        // the player stops.
        Assert.True(Find("btnFood").activeSelf);
        pc.foodCurrent = 50;
        Do("click GameManager PlayerFood", "frames 10");
        Assert.Null(GameObject.Find("Grain"));
        Assert.Equal(60, pc.foodCurrent);
        // Eating removes or hides the Grain and adds 10 food; XP stands at 20 after the walk and
        // the meal.
        Assert.Equal(20, gm.playerInfo.XP);

        player.position = new Vector3(5, 0, -2);
        pc.waterCurrent = 50;
        Do("frames 2", "click GameManager PlayerFood", "frames 10");
        // At (5, 0, −2) the player is by water, and the same button drinks instead.
        Assert.True(pc.waterCurrent > 60);
    }

    [Fact]
    public void G7_SurvivalClockAndLevelUp()
    {
        Game();
        Do("frames 201");
        // From full, 201 frames take food to 98 and water to 99, with health kept. With both at 0,
        // 200 frames cost 2 health.
        Assert.Equal((98, 99, 100), (pc.foodCurrent, pc.waterCurrent, pc.healthCurrent));
        pc.foodCurrent = 0;
        pc.waterCurrent = 0;
        Do("frames 200");
        Assert.Equal(98, pc.healthCurrent);

        gm.playerInfo.XP = 501;
        Do("frames 1");
        // XP 501 at level 1 levels up to 2 and resets XP to 0 rather than carrying 1 over. It also
        // saves one skill point.
        Assert.Equal((2, 0), (gm.playerInfo.PLEVEL, gm.playerInfo.XP));
        Assert.Equal(1, PlayerPrefs.GetInt("AvailableSkillPoints"));
    }
}
