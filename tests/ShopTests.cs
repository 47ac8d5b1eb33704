/*
 * Drives the progression screens end to end: the upgrade shop, the skill-point window, recruiting
 * and breeding a fox, and skin purchases. Each test clicks through commands with Do and asserts on
 * gm.playerInfo, pc and UI texts. Several tests then call Game() again to show that purchases are
 * restored from saved data. Currency amounts are chosen so that the full set of purchases lands
 * exactly on zero, so any price that differs shows up in the balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests : Play
{
    [Fact]
    public void G14_UpgradesRaiseMaximaAndUnlockSkillsAndAreSaved()
    {
        Game();
        Do("click UpgradeShop SetActive true", "frames 1");
        Assert.Equal("250", Get<Text>("healthCountText").text);
        // 850 covers exactly the four first-level upgrades. Health costs 250, so the other three
        // cost 600 together. Every maximum doubles from 100 to 200, current health follows its
        // maximum, and the next health and water prices become 400 and 300.
        gm.playerInfo.xpCurrency = 850;
        Do("click GameManager UpgradeButton hp", "click GameManager UpgradeButton wt", "click GameManager UpgradeButton ag", "click GameManager UpgradeButton fd", "frames 1");
        Assert.Equal((200, 200, 200, 200), (pc.healthMax, pc.healthCurrent, pc.waterMax, pc.foodMax));
        Assert.Equal((200, 0), (pc.energyMax, gm.playerInfo.xpCurrency));
        Assert.Equal("400", Get<Text>("healthCountText").text);
        Assert.Equal("300", Get<Text>("waterCountText").text);
        // One agility level fills the upgrade bar to 0.1.
        Assert.Equal(0.1f, Get<Image>("barAgilityUpgrade").fillAmount);

        // Level 26 meets both the skill and horn thresholds, and 21000 is exactly the combined
        // price of the three skills and the horn, leaving zero.
        gm.playerInfo.PLEVEL = 26;
        gm.playerInfo.xpCurrency = 21000;
        Do("click GameManager UpgradeButton s1", "click GameManager UpgradeButton s2", "click GameManager UpgradeButton s3", "click GameManager UpgradeButton Horn");
        Assert.Equal(0, gm.playerInfo.xpCurrency);
        // Bought skills show their buttons and hide their price labels, and the horn doubles the
        // damage multiplier.
        Assert.True(Find("btnHeal").activeSelf && Find("btnSwipe").activeSelf && Find("btnBeckAttack").activeSelf);
        Assert.False(Find("healCost").activeSelf || Find("swipeCost").activeSelf || Find("searchCost").activeSelf);
        Assert.Equal(2f, pc.dmg_multiplier);

        // After a reload the maxima, the multiplier and the skill buttons must come back from
        // saved data, and a second horn purchase is refused, so 10000 stays.
        Game();
        Assert.Equal((200, 200, 2f), (pc.healthMax, pc.energyMax, pc.dmg_multiplier));
        Assert.True(Find("btnHeal").activeSelf);
        gm.playerInfo.xpCurrency = 10000;
        Do("click GameManager UpgradeButton Horn");
        Assert.Equal(10000, gm.playerInfo.xpCurrency);
    }

    [Fact]
    public void G15_SkillPointsUpgradeDamageSpeedAndHerd()
    {
        // Two skill points are stored before the game loads so that the skill window reads them at
        // startup.
        PlayerPrefs.SetInt("AvailableSkillPoints", 2);
        Game();
        Do("click SkillWindow SetActive true");
        Assert.Equal("Available Skill Points (SP): 2", Get<Text>("Text_AvailableSkillPoints").text);
        Assert.True(Get<Button>("Button_UpgradeDamage").interactable);
        // Index 0 is damage. It adds 0.1 to the multiplier, raises the next damage cost to 2 SP,
        // and spends one point. With one point left, the damage button disables while the speed
        // button stays enabled; index 1 then spends the last point on speed.
        Do("click SkillWindow BTN_UpgradeSkill 0");
        Assert.Equal(1.1f, pc.dmg_multiplier, 3);
        Assert.Equal("2 SP", Get<Text>("Text_SpNeedDamage").text);
        Assert.False(Get<Button>("Button_UpgradeDamage").interactable);
        Assert.True(Get<Button>("Button_UpgradeSpeed").interactable);
        Do("click SkillWindow BTN_UpgradeSkill 1");
        Assert.Equal(1.1f, pc.runSpeed_multiplier, 3);
        Assert.Equal(0, PlayerPrefs.GetInt("AvailableSkillPoints"));

        // Two experience purchases take 1000 of the 1500, leaving 500. LvlUP then yields skill
        // points, and index 3 spends on herd size, ending with one ally slot and one point left.
        gm.playerInfo.xpCurrency = 1500;
        Do("click SkillWindow BTN_BuyExp", "click SkillWindow BTN_BuyExp", "click SkillWindow LvlUP", "click SkillWindow BTN_UpgradeSkill 3");
        Assert.Equal(500, gm.playerInfo.xpCurrency);
        Assert.Equal((1, 1, 1), (gm.playerInfo.allyAmount, PlayerPrefs.GetInt("allyAmount"), PlayerPrefs.GetInt("AvailableSkillPoints")));
        Assert.Equal("1", Get<Text>("HerdMaxAmount").text);
        Assert.Equal(0.1f, Get<Image>("Bar_Herd").fillAmount);
        Assert.Equal(14, gm.SPCurrentScores);

        // A level restart must keep the SP score and herd size.
        Do("click GameManager LevelRestart", "frames 2", "click SkillWindow SetActive true");
        Assert.Equal((14, 1), (gm.SPCurrentScores, gm.playerInfo.allyAmount));
    }

    [Fact]
    public void G16_RecruitANeutralFoxThenBreedWithIt()
    {
        Game();
        var fox = Find("NeutralFox");
        var start = fox.transform.position;
        Do("frames 2000");
        Assert.NotEqual(start, fox.transform.position);
        // Meet moves the player far from the fox and back onto it, so each call makes a fresh
        // approach.
        void Meet()
        {
            Do("frames 20");
            player.position = new Vector3(40, 0, -40);
            Do("frames 20");
            player.position = fox.transform.position;
            Do("frames 1");
        }
        // With no herd points, meeting the fox only shows the prompt text and the ally canvas, not
        // the recruit button.
        Meet();
        Assert.Equal("Increase your herd points to recruit new fox", Get<Text>("textLvl").text);
        Assert.NotNull(GameObject.Find("allyConvas(Clone)"));
        Assert.False(Find("btnGetAlly").activeSelf);

        // One herd point allows recruiting: the fox becomes an ally, the point is spent, and one
        // child slot is granted.
        gm.playerInfo.allyAmount = 1;
        Meet();
        Assert.True(Find("btnGetAlly").activeSelf);
        Do("click Player GetOverHere");
        Assert.Equal("ally", fox.tag);
        Assert.True(fox.GetComponent<allyScript>().isAlly);
        Assert.Equal((1, 0, 1), (gm.playerInfo.MyAlly, gm.playerInfo.allyAmount, gm.playerInfo.childAmount));

        // After 30 frames the breed button appears. Using it spends the child slot and spawns a
        // child 2 to 3.5 units from the fox at 0.6 scale, tagged ally. The Child prefab itself
        // stays neutral, so the tag is set on the instance.
        Do("frames 30");
        Assert.True(Find("btnGetChild").activeSelf);
        Do("click Player GetOverHere", "frames 1");
        var child = GameObject.Find("Child(Clone)");
        Assert.Equal((1, 1, 0), (gm.playerInfo.MyAlly, gm.playerInfo.MyChildren, gm.playerInfo.childAmount));
        Assert.InRange(Vector3.Distance(child.transform.position, fox.transform.position), 2, 3.5f);
        Assert.True(child.GetComponent<allyScript>().isAlly && child.CompareTag("ally"));
        Assert.Equal(0.6f, child.transform.localScale.x);
        Assert.Equal("neutral", ((GameObject)Resources.Load("Child")).tag);

        // An ally follows the player: after the player jumps to z 40, the fox must close the gap
        // by more than 5 units within 50 frames.
        player.position = new Vector3(0, 0, 40);
        float distance = Vector3.Distance(fox.transform.position, player.position);
        Do("frames 50");
        Assert.True(Vector3.Distance(fox.transform.position, player.position) < distance - 5);

        player.position = fox.transform.position = new Vector3(-30, 0, -30);
        // A wolf spawned on top of the player and the fox must have lost health within 1000
        // frames.
        var wolf = ((GameObject)Object.Instantiate(Resources.Load("BotWolf"), player.position, Quaternion.identity)).GetComponent<BotController>();
        Do("frames 1000");
        Assert.True(wolf.healthCurrent < wolf.healthMax);
    }

    [Fact]
    public void G17_SkinsTextureOnceColourEachTime()
    {
        Game();
        // The texture costs 300 only once, so the second texture click is free and leaves 200.
        // Each colour purchase costs 100, so two of them bring the balance to zero.
        gm.playerInfo.xpCurrency = 500;
        Do("click SkinShop SetActive true", "frames 1", "click Skin0 buyTexture", "click Skin0 buyTexture");
        var tile = Get<viewBuy>("Skin0");
        Assert.Equal(200, gm.playerInfo.xpCurrency);
        Assert.Same(tile.textureArray[0], tile.horseView.mainTexture);
        Assert.False(Find("Skin0Coin").activeSelf);

        Get<Image>("ColorPreview").color = Color.red;
        Do("click Skin0 buyColor", "click Skin0 buyColor");
        Assert.Equal(0, gm.playerInfo.xpCurrency);
        Assert.Equal(Color.red, tile.horseView.color);
        Get<Image>("ColorPreview").color = Color.green;
        // resetColor returns both previews to the last bought colour, red, and discards the
        // unbought green.
        Do("click Skin0 resetColor");
        Assert.Equal(Color.red, Get<Image>("ColorPreview").color);
        Assert.Equal(Color.red, tile.cP.color);

        // After a reload the texture stays owned, its coin badge stays hidden, and the tile shows
        // the first sprite.
        Game();
        Do("click SkinShop SetActive true", "frames 1");
        Assert.False(Find("Skin0Coin").activeSelf);
        Assert.Same(Get<viewBuy>("Skin0").spArray[0], Get<Image>("Skin0").sprite);
    }
}
