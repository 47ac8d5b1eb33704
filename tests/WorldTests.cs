/*
 * Covers how the world runs: animals wandering, taking hits and despawning, spawning around the
 * player, radar dots, death and revival, winning, pausing, the day cycle and sleep, distance
 * culling, and startup plug-ins. Tests add animals through Spawn, advance time with frame
 * commands, and read state from the game manager, the player controller and scene objects. Some
 * tests check console output captured by Printed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : Play
{
    /// <summary>
    /// Places a Resources prefab on the ground at (x, 0, z) with no rotation. Callers keep the
    /// object so they can test it with == null, which Unity's equality reports as true once the
    /// object is destroyed.
    /// </summary>
    static GameObject Spawn(string prefab, float x, float z) =>
        (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, 0, z), Quaternion.identity);

    [Fact]
    public void G8_AnimalsWanderTurnAtABorderDieAndGo()
    {
        Game();
        var stag = Get<BotController>("BotStag");
        Do("frames 400");
        // After 400 frames the stag has turned at a border to face 270 degrees and is still within
        // x -5 to 4.
        Assert.Equal(270, stag.transform.eulerAngles.y, 1);
        Assert.InRange(stag.transform.position.x, -5, 4);

        stag.transform.position = new Vector3(0, 0, 2);
        // One attack removes a quarter of the stag's health, so the indicator scales to 0.75. The
        // indicator plane must face the camera: a squared error below 1e-4 means the unit
        // directions differ by less than 0.01.
        Do("frames 1", "click GameManager PlayerAttack", "frames 1");
        Assert.Equal(0.75f, stag.GetComponentsInChildren<HealthIndicator>()[0].ind.localScale.x);
        var plane = Find("plane").transform;
        var toCamera = Find("Camera").transform.position - plane.position;
        Assert.True((plane.forward - toCamera / Vector3.Distance(toCamera, Vector3.zero)).sqrMagnitude < 1e-4f);

        // At zero health the stag dies and awards 40 XP and 40 currency. It counts once for the
        // player and once for missions, and after 1500 frames the object is gone.
        stag.healthCurrent = 0;
        Do("frames 1");
        Assert.Equal((40, 40), (gm.playerInfo.XP, gm.playerInfo.xpCurrency));
        Assert.Equal((1, 1), (pc.currentStag, Get<MissionManager>("GameManager").killCurrent));
        Do("frames 1500");
        Assert.True(stag == null);

        // A wolf at x 130 is removed on the first frame, while the wolf at (-14, 16) survives that
        // frame and is removed within 150 frames.
        var far = Spawn("BotWolf", 130, 0);
        var trapped = Spawn("BotWolf", -14, 16);
        Do("frames 1");
        Assert.True(far == null);
        Assert.True(trapped != null);
        Do("frames 150");
        Assert.True(trapped == null);
    }

    [Fact]
    public void G9_SpawningFillsTheRadarFromResourcesInRange()
    {
        Game();
        var stag = Find("BotStag");
        Do("frames 10");
        var spawned = Engine.Objects.Where(g => g.transform.parent?.name == "_Bots" && g != stag || g.name.StartsWith("Food")).ToArray();
        Assert.NotEmpty(spawned);
        // Every spawn must land between 29 and 121 units from the player, and the count of
        // Animal-tagged objects must stay between 3 and 10.
        Assert.All(spawned, g => Assert.InRange(Vector3.Distance(g.transform.position, player.position), 29, 121));
        Assert.InRange(GameObject.FindGameObjectsWithTag("Animal").Length, 3, 10);
    }

    [Fact]
    public void G10_RadarDotsShowAnimalsByTheirTemper()
    {
        Game();
        // dot0 follows the stag: yellow while calm, red after one frame once it is aggressive.
        // dot1 is green.
        Assert.Equal(Color.yellow, Get<Image>("dot0").color);
        Assert.Equal(Color.green, Get<Image>("dot1").color);
        var dot = Find("dot0").transform.localPosition;
        Assert.Equal((0f, 16f), (dot.x, dot.y));
        Get<BotController>("BotStag").agressive = true;
        Do("frames 1");
        Assert.Equal(Color.red, Get<Image>("dot0").color);
    }

    [Fact]
    public void G11_DeathNewLifeRestartAndBackToTheMenu()
    {
        Game();
        pc.healthCurrent = 0;
        Do("frames 1");
        Assert.True(Find("screenLose").activeSelf);
        Assert.False(Find("screenGame").activeSelf);
        // On death the lose screen replaces the game screen and the win sound is muted;
        // LevelRestart then restores full health and hides the lose screen.
        Assert.True(Get<AudioSource>("soundWin").mute);
        Do("click GameManager LevelRestart", "frames 1");
        Assert.Equal(100, pc.healthCurrent);
        Assert.False(Find("screenLose").activeSelf);

        // Hunger kills in level mode; the fox keeps its Animation through a new life.
        pc.healthCurrent = 1;
        pc.foodCurrent = 1;
        Do("frames 210");
        Assert.True(Find("screenLose").activeSelf);
        // 500 matches the revival price, so NewLife succeeds, and the player's Animation must
        // still be enabled 40 frames later.
        gm.playerInfo.xpCurrency = 500;
        Do("click GameManager NewLife", "frames 40");
        Assert.True(pc.anim != null && pc.anim.enabled);

        // In survival mode with 600 currency, a revival costs 500 and leaves 100. It must print no
        // exception, return the player to the origin at full health, and end the death fade within
        // 200 frames.
        PlayerPrefs.SetInt("GAMEMODE", 1);
        PlayerPrefs.SetInt("xpCurrency", 600);
        Game();
        player.position = new Vector3(9, 0, 9);
        pc.healthCurrent = 0;
        Assert.DoesNotContain("Exception", Printed("frames 1", "click GameManager NewLife", "frames 40"));
        Assert.Equal(100, gm.playerInfo.xpCurrency);
        Assert.Equal(100, pc.healthCurrent);
        Assert.Equal(Vector3.zero, player.position);
        Assert.False(Find("screenLose").activeSelf);
        Do("frames 200");
        Assert.False(Get<Image>("FadeDeath").enabled);

        // LoadMenu 1 opens the level list, and LoadMenu 0 opens the mode list.
        Do("click GameManager LoadMenu 1", "frames 2");
        Assert.True(Find("lvls").activeSelf);
        Do("click Menu LoadSurvival", "frames 1", "click GameManager LoadMenu 0", "frames 2");
        Assert.True(Find("modes").activeSelf);
    }

    [Fact]
    public void G12_WinSavesTheLevelAsEnded()
    {
        // Starts from the menu and saves the tutorial flag before play, so the level is reached
        // along the menu path.
        Engine.Load("menu");
        Do("click Menu LoadLevel 1", "frames 1", "click GameManager SaveTutor", "click GameManager ChangeState Play");
        // Winning shows the win screen and stores LevelEnded as 1 at once, but timeScale reaches 0
        // only after a frame; LevelNext sets it back to 1.
        Do("click GameManager WINWIN");
        Assert.True(Find("screenWin").activeSelf);
        Assert.False(Find("GameMenu").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelEnded"));
        Do("frames 1");
        Assert.Equal(0, Time.timeScale);
        Do("click GameManager LevelNext", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("screenWin").activeSelf);
    }

    [Fact]
    public void G13_PauseStopsAndResumesTheGame()
    {
        Game();
        // While paused, timeScale is 0, so the joystick input leaves z at 0; after resuming, the
        // same input pushes z past 1.
        Do("click GameManager IsPauseTrue", "click GameManager ChangeState Pause", "joy 0 1", "frames 20");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, player.position.z);
        Do("click GameManager IsPauseFalse", "click GameManager ChangeState Play", "frames 20");
        Assert.True(player.position.z > 1);

        // An unknown state name prints the error and leaves the state at Play.
        Assert.Contains("STATE NOT FOUND!", Printed("click GameManager ChangeState Sleep"));
        Assert.Equal(GameManager.GameState.Play, gm.gameState);
    }

    [Fact]
    public void G18_DayNightAndSleep()
    {
        Game();
        var day = Get<DayAndNight>("DayAndNight");
        Do("frames 2");
        Assert.Equal(1f, day.exposure, 2);
        Assert.False(Find("btnSleep").activeSelf);
        // Setting t to 300 moves the cycle into night, which lowers exposure to 0.3 or below and
        // shows the sleep button.
        day.t = 300;
        Do("frames 2");
        Assert.True(day.exposure <= 0.3f);
        Assert.True(Find("btnSleep").activeSelf);

        pc.healthCurrent = 10;
        // Sleeping sets health to 100 and food and water to 80, and moves t back near zero; the
        // sleep screen closes within 160 frames.
        Do("click GameManager Sleep", "frames 1");
        Assert.True(Find("screenSleep").activeSelf);
        Assert.Equal((100, 80, 80), (pc.healthCurrent, pc.foodCurrent, pc.waterCurrent));
        Assert.True(day.t < 1);
        Do("frames 160");
        Assert.False(Find("screenSleep").activeSelf);
    }

    [Fact]
    public void G19_OptimizerHidesFarObjects()
    {
        Game();
        Do("frames 2");
        // At the start TreeFar is hidden and TreeNear is shown; moving the player 120 units along
        // x swaps them.
        Assert.False(Find("TreeFar").activeSelf);
        Assert.True(Find("TreeNear").activeSelf);
        player.position = new Vector3(120, 0, 0);
        Do("frames 2");
        Assert.True(Find("TreeFar").activeSelf);
        Assert.False(Find("TreeNear").activeSelf);
    }

    [Fact]
    public void G20_G21_InitMakesThePlugInsAndNewLifeIsForSurvivalOnly()
    {
        // Startup creates both plug-in objects, and the lose screen shows the new-life button only
        // when GAMEMODE is 1.
        Game();
        Assert.NotNull(Object.FindObjectOfType<LANRIDORFlurry>());
        Assert.NotNull(Object.FindObjectOfType<GBNHZshow>());
        Do("click screenLose SetActive true", "frames 1");
        Assert.False(Find("btnNewLife").activeSelf);
        PlayerPrefs.SetInt("GAMEMODE", 1);
        Game();
        Do("click screenLose SetActive true", "frames 1");
        Assert.True(Find("btnNewLife").activeSelf);
    }
}
