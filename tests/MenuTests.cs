/*
 * Loads the menu scene with chosen PlayerPrefs and checks which panels and level locks it shows.
 * Typed clicks on the menu's buttons must store the level and game mode that the game scene's
 * GameManager then reads. Link buttons must print the address they open.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void M1_MenuOpensWithSavedProgress()
    {
        // With MaxOpenLevel 3, the locks on levels 1 and 2 are hidden and lock 3 still shows.
        PlayerPrefs.SetInt("MaxOpenLevel", 3);
        Engine.Load("menu");
        Do("frames 1");
        Assert.True(Find("modes").activeSelf);
        Assert.False(Find("lvls").activeSelf);
        Assert.False(Find("lock1").activeSelf);
        Assert.False(Find("lock2").activeSelf);
        Assert.True(Find("lock3").activeSelf);

        // On a second load, lvls 1 opens the level panel directly and LevelCurrent 4 raises
        // MaxOpenLevel to 4, so lock 3 hides. The lvls flag is read once and reset to 0.
        PlayerPrefs.SetInt("lvls", 1);
        PlayerPrefs.SetInt("LevelCurrent", 4);
        Engine.Load("menu");
        Do("frames 1");
        Assert.False(Find("modes").activeSelf);
        Assert.True(Find("lvls").activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("MaxOpenLevel"));
        Assert.False(Find("lock3").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("lvls"));
    }

    [Fact]
    public void M2_PlayAnOpenLevelButNotALockedOne()
    {
        Engine.Load("menu");
        // A non-numeric argument is not run: the answer quotes it instead, for a click as for
        // frames.
        var answer = Do("click Menu LoadLevel abc", "frames x");
        Assert.Contains("'abc'", answer);
        Assert.Contains("'x'", answer);
        // With empty prefs level 2 is locked, so the click stores no LevelCurrent and shows no
        // loading text.
        Do("click Menu LoadLevel 2", "frames 1");
        Assert.False(PlayerPrefs.HasKey("LevelCurrent"));
        Assert.False(Find("textLoading").activeSelf);

        Do("click Menu LoadLevel 1");
        Assert.True(Find("textLoading").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal(0, PlayerPrefs.GetInt("GAMEMODE"));
        Do("frames 1");
        Assert.Equal(1, gm.playerInfo.LevelCurrent);
        Assert.Equal(0, gm.playerInfo.GameMode);
    }

    [Fact]
    public void M3_Survival()
    {
        Engine.Load("menu");
        Do("click Menu LoadSurvival", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("GAMEMODE"));
        Assert.Equal(1, gm.playerInfo.GameMode);
    }

    [Fact]
    public void M4_LinksOpenTheirAddress()
    {
        Engine.Load("menu");
        // Printed captures the console, where OpenURL writes each address. The YouTube button
        // takes no argument and opens a channel address of its own.
        var output = Printed("click Menu OpenGameURL https://example.com/a", "click Menu OpenUrlYouTube");
        Game();
        output += Printed("click GameManager OpenGameURL https://example.com/b");
        Assert.Contains("OpenURL: https://example.com/a", output);
        Assert.Contains("OpenURL: https://www.youtube.com/channel/", output);
        Assert.Contains("OpenURL: https://example.com/b", output);
    }
}
