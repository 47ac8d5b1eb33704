/*
 * Checks the rules that refuse or limit actions: capped and unaffordable upgrades, level-gated
 * skills, where spawns land, when animals attack, eating and drinking, and paid revival. Each test
 * seeds PlayerPrefs or sets gm.playerInfo fields, starts a scene with Game(), sends command
 * strings through Do, and asserts on gm, pc and scene objects. In most tests the assertion is that
 * a refused action leaves currency and stats unchanged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void UpgradesStopAtTenAndNeedTheirPrice()
    {
        // Level 10 is the cap, so the health price text reads "bought", while water at level 3
        // shows a price of 500.
        PlayerPrefs.SetInt("healthLvl", 10);
        PlayerPrefs.SetInt("waterLvl", 3);
        Game();
        Do("click UpgradeShop SetActive true", "frames 1");
        Assert.Equal("bought", Get<Text>("healthCountText").text);
        Assert.Equal("500", Get<Text>("waterCountText").text);
        // 499 is one short of the 500 water price, health is already capped and "xx" names no
        // upgrade, so none of the three clicks changes currency, healthMax or waterMax.
        gm.playerInfo.xpCurrency = 499;
        Do("click GameManager UpgradeButton hp", "click GameManager UpgradeButton wt", "click GameManager UpgradeButton xx");
        Assert.Equal((499, 1100, 400), (gm.playerInfo.xpCurrency, pc.healthMax, pc.waterMax));
    }

    [Fact]
    public void SkillsNeedLevelFiveAndTheHornTwentySix()
    {
        Game();
        // Level 4 is one below the skill threshold of five and level 25 one below the horn's 26,
        // so every purchase is refused even with 10000 currency.
        gm.playerInfo.PLEVEL = 4;
        gm.playerInfo.xpCurrency = 10000;
        Do("click GameManager UpgradeButton s1", "click GameManager UpgradeButton s3");
        gm.playerInfo.PLEVEL = 25;
        Do("click GameManager UpgradeButton Horn");
        Assert.Equal(10000, gm.playerInfo.xpCurrency);
        Assert.False(Find("btnHeal").activeSelf);
        Assert.Equal(1f, pc.dmg_multiplier);
    }

    [Fact]
    public void VillagePointsSpawnVillageBotsAndForestPointsForestOnes()
    {
        Game();
        var stag = Find("BotStag");
        Do("frames 30");
        var village = Find("VillageCenter").transform.position;
        // Counts as spawned every object under the _Bots parent other than the scene's own stag,
        // plus any object whose name starts with Food.
        var spawned = Engine.Objects.Where(g => g.transform.parent?.name == "_Bots" && g != stag || g.name.StartsWith("Food")).ToArray();
        // 1600 is 40 squared, so these checks require spawns both within and beyond 40 units of
        // the village centre; the loop then ties each name to its zone.
        Assert.Contains(spawned, g => (g.transform.position - village).sqrMagnitude < 1600);
        Assert.Contains(spawned, g => (g.transform.position - village).sqrMagnitude > 1600);
        foreach (var g in spawned)
            Assert.Contains(g.name, (g.transform.position - village).sqrMagnitude < 1600 ? "BotBoar FoodGrain FoodLos" : "BotWolf BotStag");
    }

    [Fact]
    public void OnlyAggressiveOrHurtAnimalsAttack()
    {
        Game();
        var stag = Get<BotController>("BotStag");
        // Places the stag two units in front of the player's start; while calm it must deal no
        // damage over 200 frames.
        stag.transform.position = new Vector3(0, 0, 2);
        Do("frames 200");
        Assert.Equal(100, pc.healthCurrent);
        // A single point of damage is enough to make the stag aggressive.
        stag.healthCurrent -= 1;
        Do("frames 200");
        Assert.True(stag.agressive);
        Assert.True(pc.healthCurrent < 100);
    }

    [Fact]
    public void Food1NeedsASecondBiteAndFullWaterIsNotDrunk()
    {
        Game();
        // At x -5 the berries are in front of the player: the first PlayerFood click leaves them
        // in place and the second removes them.
        player.position = new Vector3(-5, 0, -2);
        Do("frames 2", "click GameManager PlayerFood", "frames 20");
        Assert.NotNull(GameObject.Find("Berries"));
        Do("click GameManager PlayerFood", "frames 20");
        Assert.Null(GameObject.Find("Berries"));

        // At x +5 the water is in front, but water is already 100, so drinking leaves the value
        // unchanged and the front trigger's colobj ends up null.
        player.position = new Vector3(5, 0, -2);
        Do("frames 2", "click GameManager PlayerFood", "frames 1");
        Assert.Equal(100, pc.waterCurrent);
        Assert.Null(Get<PlayerTriggerCollider>("TriggerFront").colobj);
    }

    [Fact]
    public void NewLifeNeedsEnoughCurrency()
    {
        // Survival mode with 499 currency, one short of the 500 revival price, so NewLife is
        // refused and the lose screen and Lose state remain.
        PlayerPrefs.SetInt("GAMEMODE", 1);
        PlayerPrefs.SetInt("xpCurrency", 499);
        Game();
        pc.healthCurrent = 0;
        Do("frames 1", "click GameManager NewLife", "frames 100");
        Assert.Equal(499, gm.playerInfo.xpCurrency);
        Assert.True(Find("screenLose").activeSelf);
        Assert.Equal(GameManager.GameState.Lose, gm.gameState);
    }
}
