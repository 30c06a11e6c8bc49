/*
 * Main menu tests. xUnit builds a new instance for each test, so the constructor's Open gives
 * every test a fresh main menu. They cover starting a task or a battle and which level gets
 * stored, the sound and music toggles, level select with its unlock dialog, the woman and player
 * shops, the recommend request, the menu woman's animation and turning limits, and the more-info
 * panel. Most checks read PlayerPrefs keys and the screen text; the last one reads the prefs file
 * named by the PLAYERPREFS_FILE variable.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
    public MainMenuTests()
    {
        Open();
    }

    [Fact]
    public void StartTaskStoresTheLastUnlockedLevelAfterTheFirstPlayCallback()
    {
        // Levels 1 and 3 are unlocked but not 2; StartTask stores 1 and marks the first play.
        PlayerPrefs.SetInt("UnlockLevel1", 1);
        PlayerPrefs.SetInt("UnlockLevel3", 1);
        Do("click StartTask");
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectLevel"));
        Assert.Contains("Loading", Commands.Show());
        Do("wait 2");
        Assert.Equal("TaskMode", Engine.scene);
    }

    [Fact]
    public void AfterTheLastLevelIsWonStartTaskStartsTheLastLevel()
    {
        // All seven flags from 0 to 6 are set and 6 is stored, yet StartTask stores and loads 5,
        // with Level5MainTask, so 5 is the last playable level.
        for (int i = 0; i < 7; i++)
        {
            PlayerPrefs.SetInt("UnlockLevel" + i, 1);
        }
        PlayerPrefs.SetInt("SelectLevel", 6);
        PlayerPrefs.SetInt("FirstPlay", 1);
        Do("click StartTask", "wait 3");
        Assert.Equal(5, PlayerPrefs.GetInt("SelectLevel"));
        Assert.Equal(5, GameManager.instance.level);
        Assert.IsType<Level5MainTask>(TaskManager.instance.mainTask);
        Assert.Contains("MainTaskText: " + TaskManager.instance.mainTask.taskTips, Commands.Show());
        // The log must mention neither Appconfigs nor an exception while the last level loads.
        Assert.DoesNotContain("Appconfigs", output.ToString());
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void StartBattleStoresLevelZeroAndLoadsBattleMode()
    {
        // StartBattle overwrites the stored 3 with 0.
        PlayerPrefs.SetInt("SelectLevel", 3);
        Do("click StartBattle", "wait 2");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectLevel"));
        Assert.Equal("BattleMode", Engine.scene);
    }

    [Fact]
    public void SoundAndMusicFlipStoreAndSwapTheirSprites()
    {
        Do("click Sound", "click Music");
        // GetInt's default of 1 makes a 0 prove a stored off. With music off, BGM stays listed but
        // paused.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Assert.Equal("SoundOff", SpriteOf("Sound").name);
        Assert.Contains("Music: BGM (paused)", Commands.Show());
        Do("click Music");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal("MusicOn", SpriteOf("Music").name);
        // The carriage returns are removed so the newline after BGM matches on any line ending;
        // the match proves BGM is listed without the paused note.
        Assert.Contains("Music: BGM\n", Commands.Show().Replace("\r", ""));
    }

    [Fact]
    public void MusicStoredOffIsNotPlayedAtStart()
    {
        PlayerPrefs.SetInt("Music", 0);
        // Opens the menu again so that the stored 0 is read at start.
        Open();
        Assert.DoesNotContain("Music: BGM", Commands.Show());
    }

    [Fact]
    public void ALockedLevelIsUnlockedThroughTheDialogAndThenStarts()
    {
        Do("click SelectLevel", "wait 1.2", "click Level3");
        // A locked level opens the unlock dialog, and Back closes it.
        Assert.True(OnScreen("Unlock"));
        Do("click Back");
        Assert.False(OnScreen("Unlock"));
        Do("click Level3", "click Unlock");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel3"));
        Assert.False(OnScreen("Unlock"));
        // Once the level is unlocked, the second child of the Level3 button is hidden, and a click
        // stores 3 and starts loading.
        Assert.False(Commands.Find("Level3").transform.GetChild(1).gameObject.activeSelf);
        Do("click Level3");
        Assert.Equal(3, PlayerPrefs.GetInt("SelectLevel"));
        Assert.Contains("Loading", Commands.Show());
    }

    [Fact]
    public void BackClosesLevelSelect()
    {
        Do("click SelectLevel", "wait 1.2", "click Back", "wait 1.2");
        Assert.False(OnScreen("Level0"));
        Assert.True(OnScreen("StartTask"));
    }

    [Fact]
    public void ALockedTopIsPreviewedRevertedOnBackAndKeptOnceUnlocked()
    {
        Do("click WomanShop", "wait 1.2", "click Top1");
        // A locked top is put on the woman as a preview while the stored top stays 0; Back puts
        // Top0 back on.
        Assert.Contains("Woman: Bottom0, Top1", Commands.Show());
        Assert.True(OnScreen("UnlockTop"));
        Assert.Equal(0, PlayerPrefs.GetInt("UpBodySkinSet"));
        Do("click Back", "wait 1.2");
        Assert.Contains("Woman: Top0, Bottom0", Commands.Show());
        Do("click WomanShop", "wait 1.2", "click Top1", "click UnlockTop");
        // Unlocking saves both the unlock flag and the choice.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockUpBodySkin1"));
        Assert.Equal(1, PlayerPrefs.GetInt("UpBodySkinSet"));
        Assert.False(OnScreen("UnlockTop"));
    }

    [Fact]
    public void AnUnlockedBottomIsSavedAndATopTakesTheMosaicOff()
    {
        // Bottom 2 is already unlocked, so the click saves it without a dialog.
        PlayerPrefs.SetInt("UnlockDownBodySkin2", 1);
        Do("click WomanShop", "wait 1.2", "click Bottom2");
        Assert.Equal(2, PlayerPrefs.GetInt("DownBodySkinSet"));
        Assert.False(OnScreen("UnlockBottom"));
        WomanShopUI shop = UnityEngine.Object.FindObjectsOfType<WomanShopUI>()[0];
        // The mosaic is switched on by hand, and choosing a top must take it off.
        shop.woman.GetComponent<Mosaic>().OpenMosaic();
        Do("click Top0");
        Assert.DoesNotContain("Mosaic", Commands.Show());
    }

    [Fact]
    public void PlayerShopWrapsShowsAttributesAndUnlocksASkin()
    {
        // Previous from the first skin wraps round to Tiger mosquito, which is locked and shows
        // its hp and feed attributes as 75% and 33% bars; Next wraps back to Common mosquito.
        Do("click PlayerShop", "wait 1.2", "click Previous");
        Assert.Contains("Name: Tiger mosquito", Commands.Show());
        Assert.Contains("HpBar 75%", Commands.Show());
        Assert.Contains("FeedBar 33%", Commands.Show());
        Assert.Equal("Unlock", SpriteOf("Select").name);
        Do("click Next");
        Assert.Contains("Name: Common mosquito", Commands.Show());
        // Select on the next skin unlocks it and puts it in use, and its button then shows InUse;
        // moving on and selecting again stores 0.
        Do("click Next", "click Select");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockPlayerSkin1"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSkinSet"));
        Assert.Equal("InUse", SpriteOf("Select").name);
        Do("click Next", "click Select");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerSkinSet"));
    }

    [Fact]
    public void TheRecommendPanelsRequestOpensThePlayerShop()
    {
        // The static request is set from outside the menu; the menu clears it and opens the player
        // shop within 1.2 s.
        RecommendState.goPlayerShop = true;
        Do("wait 1.2");
        Assert.False(RecommendState.goPlayerShop);
        Assert.True(OnScreen("Previous"));
    }

    [Fact]
    public void TheMenuWomanWavesWinksAndTurnsWithinLimits()
    {
        string seen = "";
        // Collects 6 s of screen text in 0.1 s steps, because the greeting and the wink happen at
        // some point rather than at a fixed moment.
        for (int i = 0; i < 60; i++)
        {
            Do("wait 0.1");
            seen += Commands.Show();
        }
        Assert.Contains("face Hello; pose Hello", seen);
        Assert.Contains("face Wink; pose Idel", seen);
        // The yaw limits are offsets from the start yaw, whatever the start pitch.
        GameObject pitched = new GameObject("Pitched");
        pitched.transform.eulerAngles = new Vector3(10, 0, 0);
        FBXTransformController turn = new GameObject("Turn").AddComponent<FBXTransformController>();
        turn.target = pitched;
        // The limits are private fields, so they are set through Build.Set. The 300 drag would
        // turn past 60, so xLimet's 60 caps the yaw.
        Build.Set(turn, "xLimet", new FBXTransformController.Limet { min = -60, max = 60 });
        Build.Set(turn, "yLimet", new FBXTransformController.Limet { min = -20, max = 20 });
        Do("wait 0.1", "drag 300 0");
        Assert.Contains("turned (0.00, 60.00, 0.00)", Commands.Show());
        Assert.Equal(60f, pitched.transform.eulerAngles.y, 1);
        // A second finger's drag of -100 turns it back to the start yaw.
        SecondFingerDrag(-100);
        Assert.Contains("turned (0.00, 0.00, 0.00)", Commands.Show());
    }

    [Fact]
    public void MoreInfoCallsTheServiceLineAndBattleModeIsUnlocked()
    {
        Do("click MoreInfo", "click UnlockBattle");
        // The service call shows in the log, and the battle unlock is written to the prefs file at
        // once.
        Assert.Contains("Kefu", output.ToString());
        Assert.Contains("UnlockBattleMode=1", System.IO.File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
    }
}
