/*
 * End-to-end flow tests that each load level 0 through Level(0) and then drive it with scripted
 * steps passed to Do. They read back PlayerPrefs, Time.timeScale, Engine.scene and the screen text
 * from Commands.Show or OnScreen. They cover winning and moving on to the next level, the pause
 * menu, running out of the 90-second clock, dying and being revived, the lose screen, and the
 * loading screen. Several tests pass through that loading screen, so a scene change is only
 * asserted after a Confirm click and a short wait.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

public class GameFlowTests : Play
{
    [Fact]
    public void WinningUnlocksTheNextLevelAndNextLoadsIt()
    {
        Level(0);
        // A count of 2 is the arm sub-task's goal on level 0 (its row starts as (0/2)), and
        // turning the first LightSwitch on meets the main task, so together they make a win
        // without playing.
        TaskManager.instance.taskings[0].count = 2;
        GameObject.FindObjectsOfType<LightSwitch>()[0].open = true;
        Do("wait 0.2");
        // A win both unlocks level 1 and stores it as the level to select next.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel1"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectLevel"));
        Assert.Contains("Win", Commands.Show());
        Assert.Contains("Music: GameWin", Commands.Show());
        // The clock stops with the win, so time-up never comes over the win panel.
        Build.Set(GameManager.instance, "mTime", 2f);
        // Three seconds is past the 2 s left on mTime, so a clock still running would raise the
        // WatchAd panel and set timeScale to 0, as the ninety-second test shows.
        Do("wait 3");
        Assert.False(OnScreen("WatchAd"));
        Assert.Equal(1f, Time.timeScale);
        // Next goes through the loading screen, so level 1 is loaded, with its own main-task text,
        // only after Confirm.
        Do("click Next", "wait 2", "click Confirm", "wait 1");
        Assert.Equal(1, GameManager.instance.level);
        Assert.Contains("MainTaskText: 使小姐姐开风扇", Commands.Show());
    }

    [Fact]
    public void PauseStopsTimeCloseResumesAndItsButtonsWork()
    {
        Level(0);
        Do("click Pause", "wait 1.2");
        Assert.Equal(0f, Time.timeScale);
        Do("click Sound", "click Music");
        // The default of 1 makes the 0 prove a stored off rather than a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.Equal("MusicOff", SpriteOf("Music").name);
        Do("click Close");
        Assert.Equal(1f, Time.timeScale);
        // Close brings the game back to full speed with the Feed button showing again.
        Assert.True(OnScreen("Feed"));
        // Restart was clicked while timeScale was 0, yet the reloaded TaskMode runs at 1.
        Do("click Pause", "wait 1.2", "click Restart", "wait 2", "click Confirm", "wait 1.2");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("TaskMode", Engine.scene);
        Do("click Close", "wait 1", "click Pause", "wait 1.2", "click MainMenu", "wait 2", "click Confirm", "wait 0.1");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void AfterNinetySecondsTheTimePanelPausesAndWatchAdGivesMore()
    {
        Level(0);
        Do("wait 89");
        // After 89 of the 90 s the clock reads 00:00 to 00:02; the Replace calls fold those three
        // readings into one so frame timing cannot break the check.
        Assert.Contains("Time: 00:00", Commands.Show().Replace("00:01", "00:00").Replace("00:02", "00:00"));
        Do("wait 2");
        // Two more seconds run the clock out: the time panel pauses the game and offers WatchAd.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(OnScreen("WatchAd"));
        Do("click WatchAd", "wait 1.1");
        Assert.Equal(1f, Time.timeScale);
        // The ad is checked twice: the clock runs again from 01:29, and the log output names
        // TimeVideo.
        Assert.Contains("Time: 01:29", Commands.Show());
        Assert.Contains("TimeVideo", output.ToString());
    }

    [Fact]
    public void AtHpZeroTheDeathPanelPausesRebornRestoresCancelLeaves()
    {
        Level(0);
        mosquito.hp = 0;
        // A zero hp set by hand is enough; one 0.1 s step raises the death panel and pauses.
        Do("wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Do("click Reborn");
        // Reborn sets hp to 100, resumes and removes its button.
        Assert.Equal(100, mosquito.hp);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(OnScreen("Reborn"));
        mosquito.hp = 0;
        // The second death takes the Cancel route, which leaves through the loading screen to the
        // main menu.
        Do("wait 0.1", "click Cancel", "wait 2", "click Confirm", "wait 0.1");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void DeadShowsTheLoseScreenThenTheRecommendedPlayerShop()
    {
        Level(0);
        PlayerController controller = PlayerController.instance;
        // Dead is called on every poll until the lose screen's Restart button shows, within
        // WaitFor's limit of 3; the Unity-style bool test on controller skips the call once the
        // object is gone.
        WaitFor(() =>
        {
            if (controller)
            {
                controller.Dead();
            }
            return OnScreen("Restart");
        }, 3);
        // Death disables the mosquito component.
        Assert.False(mosquito.enabled);
        Do("wait 1.2");
        // 1.2 s later the Recommend panel is up; its PlayerShop button leads through loading to
        // the main menu with the player shop open, which the Previous button shows.
        Assert.Contains("Recommend", Commands.Show());
        Do("click PlayerShop", "wait 2", "click Confirm", "wait 1.2");
        Assert.Equal("MainMenu", Engine.scene);
        Assert.True(OnScreen("Previous"));
    }

    [Fact]
    public void TheGamesLoadingScreenWaitsForConfirm()
    {
        Level(0);
        // Restart is clicked without waiting out the pause panel; 3 s later Confirm is still
        // shown, so the loading screen does not move on by itself.
        Do("click Pause", "click Restart", "wait 3");
        Assert.True(OnScreen("Confirm"));
        Do("click Confirm", "wait 0.1");
        Assert.False(OnScreen("Confirm"));
    }
}
