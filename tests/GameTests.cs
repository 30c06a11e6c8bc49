/*
 * Gameplay tests on task-mode levels 0 and 1. They cover the level start from stored choices, the
 * task panel and its ad tip, steering by stick and drag, feeding on the arm, tapping switches and
 * carried things, the woman's chase, and the TV and light sequence. Most tests call Level and
 * steer the mosquito through steps handed to Do, or place it by position and yaw before a tap on
 * Feed. Results are read from the mosquito, woman and TaskManager objects and from the screen text
 * that Commands.Show returns.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void TheLevelStartsWithItsTaskRowsTheStoredSkinAndClothes()
    {
        // The stored choices are skin 1, top -1, bottom 2 and level 0, all set before the scene
        // opens so the level reads them at start.
        PlayerPrefs.SetInt("PlayerSkinSet", 1);
        PlayerPrefs.SetInt("UpBodySkinSet", -1);
        PlayerPrefs.SetInt("DownBodySkinSet", 2);
        PlayerPrefs.SetInt("SelectLevel", 0);
        Open("TaskMode");
        Do("wait 1");
        string screen = Commands.Show();
        Assert.Contains("TaskPanel", screen);
        Assert.Contains("Label: 吸手臂的血", screen);
        Assert.Contains("Count: (0/2)", screen);
        Assert.Contains("MainTaskText: 使小姐姐开灯", screen);
        // Hp 150 and attack 3 are what the level gives with skin 1.
        Assert.Equal(150, mosquito.hp);
        Assert.Equal(3, mosquito.attack);
        // Skin 1 shows the mosquito's child 1 and hides child 0.
        Assert.True(mosquito.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(mosquito.transform.GetChild(0).gameObject.activeSelf);
        // With top -1 the woman wears no top, and her first mosaic object is on.
        Assert.Equal(-1, woman.GetComponent<ChangingClothes>().clothesIndex);
        Assert.True(woman.GetComponent<Mosaic>().mosaic[0].activeSelf);
        Assert.Equal(2, woman.GetComponent<ChangingClothes>().trousersIndex);
    }

    [Fact]
    public void TaskPanelHidesShowsAndGivesTheTipAfterTheAd()
    {
        Level(0);
        // The task panel starts hidden. The first Tip click only requests the ad, named
        // UnlockMainTaskTip in the log output; the second shows the tip text.
        Assert.DoesNotContain("TaskPanel", Commands.Show());
        Do("click Tasks", "wait 1", "click Tip");
        Assert.Contains("UnlockMainTaskTip", output.ToString());
        Do("click Tip");
        Assert.Contains("TipText: 飞到电视上点开关， / 她就会去开灯", Commands.Show());
    }

    [Fact]
    public void TheStickFliesTheDragTurnsAndTheSliderSetsTheTurnSpeed()
    {
        Level(0);
        Vector3 start = mosquito.transform.position;
        // The stick at (0, -1) for 1 s moves the mosquito more than 0.1 toward -z without changing
        // x.
        Do("stick 0 -1", "wait 1", "stick 0 0");
        Assert.True(mosquito.transform.position.z < start.z - 0.1f);
        Assert.Equal(start.x, mosquito.transform.position.x, 2);
        Do("stick 1 0", "wait 0.5", "stick 0 0");
        Assert.True(mosquito.transform.position.x > 0.4f);
        Do("drag -100 0");
        // A drag of -100 turns the yaw from 0 to 320, that is -40, so 0.4 degree per unit at the
        // default speed.
        Assert.Equal(320f, mosquito.transform.eulerAngles.y, 1);
        Do("click Pause", "slide CameraSpeed 1", "click Close", "drag 100 0");
        // After the CameraSpeed slider is set to 1, the same 100 drag turns +60 (320 to 20), and a
        // second finger's drag turns another 60 (20 to 80).
        Assert.Equal(20f, mosquito.transform.eulerAngles.y, 1);
        SecondFingerDrag(100);
        Assert.Equal(80f, mosquito.transform.eulerAngles.y, 1);
        // A view that starts pitched slightly up still pitches with a drag.
        GameObject view = new GameObject("View");
        view.transform.eulerAngles = new Vector3(-5, 0, 0);
        new GameObject("ViewInput").AddComponent<MobileVisionInput>().target = view.transform;
        Do("wait 0.1", "drag 0 100");
        // The view starts at -5, stored as 355, and a drag of 100 pitches it to 335; the angle
        // comes back in the 0 to 360 range.
        Assert.Equal(335f, view.transform.eulerAngles.x, 1);
    }

    [Fact]
    public void FeedingOnTheArmCountsTheSubTaskAndHealsUntilItIsDone()
    {
        Level(0);
        mosquito.hp = 50;
        Do("stick 0 1", "wait 2", "stick 0 0", "down Feed", "wait 2");
        Assert.Contains("FeedBar", Commands.Show());
        WaitFor(() => TaskManager.instance.taskings[0].count == 1, 3);
        // From hp 50 the first count heals to 55, so each counted feed gives 5 hp.
        Assert.Equal(55, mosquito.hp);
        WaitFor(() => TaskManager.instance.taskings[0].ok, 4);
        Do("wait 0.1");
        // Once the row is done, the tip reads (2/2).
        Assert.Contains("Tip: 完成吸手臂的血(2/2)", Commands.Show());
        Do("up Feed", "click Tasks", "wait 1");
        // After letting go, the row is ticked in the task panel and feeding has stopped.
        Assert.Contains("Row(Clone) [x]", Commands.Show());
        Assert.False(mosquito.inSmoking);
    }

    [Fact]
    public void ATapFlipsTheSwitchAimedAt()
    {
        Level(0);
        // At x = -1.43 facing -x (yaw -90), a tap on Feed flips the TV switch.
        mosquito.transform.position = new Vector3(-1.43f, 1f, -0.3f);
        mosquito.transform.rotation = Quaternion.Euler(0, -90, 0);
        Do("wait 0.1", "click Feed");
        Assert.Contains("TV on", Commands.Show());
    }

    [Fact]
    public void ATapPicksUpTheThingAimedAtAndTheNextDropsIt()
    {
        Level(1);
        mosquito.transform.position = new Vector3(-0.39f, 1f, -1f);
        mosquito.transform.rotation = Quaternion.Euler(0, -90, 0);
        // Picked up at the same spot and yaw the level 1 match test uses, then flown forward with
        // it for 1 s.
        Do("wait 1.5", "click Feed", "stick 0 1", "wait 1", "stick 0 0", "wait 1.5");
        Assert.Contains("holding Match", Commands.Show());
        Transform hold = Array.Find(mosquito.GetComponentsInChildren<Transform>(), t => t.name == "Hold");
        Transform other = new GameObject("Other").transform;
        // Other is put under Hold keeping its local values; dropping must release only the held
        // thing and leave Other in place.
        other.SetParent(hold, false);
        Do("click Feed", "stick 0 -1", "wait 1", "stick 0 0");
        Assert.DoesNotContain("holding Match", Commands.Show());
        Assert.Equal(hold, other.parent);
    }

    [Fact]
    public void FedOnSheWavesGetsUpChasesAndGoesBackToBedOnceItGetsAway()
    {
        Level(0);
        Do("stick 0 1", "wait 2", "stick 0 0", "down Feed");
        bool waved = false;
        // waved stays true once any state ending in Wave has been seen, so the wait ends when she
        // has waved and is now chasing, within 60.
        WaitFor(() => (waved |= woman.human.animator.GetCurrentAnimatorStateInfo(0).name.EndsWith("Wave")) && woman.state == Woman.State.GoPlayer, 60);
        Assert.Contains("FoundBar", Commands.Show());
        int hp = mosquito.hp;
        // hp keeps the lowest value seen; the >= 0 test folds that update into the condition,
        // which ends once she is back in bed and asleep, within 30. A lowest hp below maxHp shows
        // the chase hurt the mosquito.
        WaitFor(() => (hp = System.Math.Min(hp, mosquito.hp)) >= 0 && woman.state == Woman.State.InBed && woman.human.sleep, 30);
        Assert.True(hp < mosquito.maxHp);
        Assert.DoesNotContain("FoundBar", Commands.Show());
    }

    [Fact]
    public void TheTVOnSendsHerToSwitchTheLightOnThenToTheTV()
    {
        Level(0);
        // Switching the TV on must send her to switch the light on within 15, which is level 0's
        // main task; she then turns the TV off and stands within 0.1 of toCloseTVPath.
        GameObject.FindObjectsOfType<TVSwitch>()[0].Switch();
        WaitFor(() => GameObject.FindObjectsOfType<LightSwitch>()[0].open, 15);
        Do("wait 0.1");
        Assert.True(TaskManager.instance.mainTaskOk);
        Do("click Tasks", "wait 1");
        Assert.Contains("MainTask [x]", Commands.Show());
        WaitFor(() => !GameObject.FindObjectsOfType<TVSwitch>()[0].open, 15);
        Assert.True((woman.transform.position - GameManager.instance.toCloseTVPath.position).magnitude < 0.1f);
    }
}
