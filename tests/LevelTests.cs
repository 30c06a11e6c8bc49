/*
 * Plays the main task of each task-mode level from 1 to 5 through, then checks the win screens and
 * battle mode. Fly places the mosquito by position and yaw and waits 1.5 s, Find takes the first
 * object of a type, and Win sets the first sub-task count to 2 and waits for the win screen. Most
 * things are approached from 0.11 toward -z, facing +z (yaw 0), so the tap on Feed lands on the
 * thing ahead.
 */
using Example;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary> Puts the mosquito at a point, facing along a direction, and waits out the aim animation. </summary>
    private static void Fly(Vector3 to, float yaw)
    {
        mosquito.transform.position = to;
        mosquito.transform.rotation = Quaternion.Euler(0, yaw, 0);
        Do("wait 1.5");
    }

    private static T Find<T>() where T : Object
    {
        // Throws IndexOutOfRangeException when no object of the type exists, rather than returning
        // null.
        return Object.FindObjectsOfType<T>()[0];
    }

    private static void Win()
    {
        TaskManager.instance.taskings[0].count = 2;
        // Waits up to 2 for Win to show on screen.
        WaitFor(() => Commands.Show().Contains("Win"), 2);
        Do("wait 0.1");
    }

    [Fact]
    public void Level1TheMatchCarriedToTheFirePointLightsItAndSheSwitchesTheFanOn()
    {
        Level(1);
        // Same spot and yaw as the pick-up test in GameTests.
        Fly(new Vector3(-0.39f, 1f, -1f), -90);
        Do("click Feed");
        Assert.Contains("holding Match", Commands.Show());
        // Flying the match to the fire point lights the FireSwitch at once; she then switches the
        // fan on within 15.
        Fly(new Vector3(-0.5f, 1f, -1.75f), 180);
        Assert.True(Find<FireSwitch>().open);
        WaitFor(() => Find<FanSwitch>().open, 15);
        Do("wait 0.1");
        Assert.True(TaskManager.instance.mainTaskOk);
    }

    [Fact]
    public void Level2HerGettingUpTheSetNumberOfTimesIsDone()
    {
        Level(2);
        // The target is lowered to 1, so a single getting up, caused by feeding on the arm,
        // finishes the main task.
        Find<Level2MainTask>().taskTargetOutBedCount = 1;
        Do("stick 0 1", "wait 2", "stick 0 0", "down Feed");
        WaitFor(() => TaskManager.instance.mainTaskOk, 60);
        Assert.Equal(1, Find<Level2MainTask>().outBedCount);
    }

    [Fact]
    public void Level3AfterTheWalkSheOpensTheShowerDoorAndTheMosquitoInTheBathroomWins()
    {
        Level(3);
        TaskManager.instance.taskings[0].count = 2;
        // The sub-task count and walk distance are preset, so the test skips feeding and chasing
        // and goes straight to the door.
        Find<Level3MainTask>().currentWalkDistance = 5;
        WaitFor(() => Find<Door>().open, 20);
        WaitFor(() => Find<Level3MainTask>().checkWomanInArea.inArea, 20);
        Assert.Equal(Woman.State.Interactive, woman.state);
        // Once she is in the area, the mosquito is flown into the bathroom at x = 4, facing +x.
        Fly(new Vector3(4f, 1f, 0.5f), 90);
        Do("wait 0.2");
        Assert.Contains("Win", Commands.Show());
    }

    [Fact]
    public void Level4TheShampooSpraysHerFaceThenTheTapSendsHerToTheShower()
    {
        Level(4);
        Level4MainTask task = Find<Level4MainTask>();
        // Placed 0.11 toward -z of the bottle facing +z and picked up, then carried the same way
        // to the area.
        Fly(task.shampooBottle.transform.position - new Vector3(0, 0, 0.11f), 0);
        Do("click Feed");
        Fly(task.shampooBottleInArea.transform.position - new Vector3(0, 0, 0.11f), 0);
        Do("click Feed", "wait 1");
        Assert.Equal(Woman.State.WipeFace, woman.state);
        Assert.Equal("WipeFace", woman.human.animator.GetCurrentAnimatorStateInfo(0).name);
        // One cloud a second from the nozzle, each gone desTime (3 s) later.
        SprayBottle bottle = task.shampooBottle.GetComponent<SprayBottle>();
        // newest is the last Spray found, or null when none exist.
        System.Func<Spray> newest = () => System.Linq.Enumerable.LastOrDefault(Object.FindObjectsOfType<Spray>());
        Spray last = newest();
        // Waits up to 1.1 s for a cloud newer than the one seen, so the timing below starts from
        // that cloud's birth.
        WaitFor(() => newest() != last, 1.1f);
        Spray cloud = newest();
        Assert.True((cloud.transform.position - bottle.spoutPos.position).magnitude < 0.05f);
        // 0.9 s later it is still the newest, and 0.2 s after that a newer one exists: one cloud
        // per second.
        Do("wait 0.9");
        Assert.Same(cloud, newest());
        Do("wait 0.2");
        Assert.NotSame(cloud, newest());
        // Alive at 2.9 s and gone at 3.1 s, which fits a desTime of 3 s; the bool checks use
        // Unity's destroyed-object test.
        Do("wait 1.8");
        Assert.True(cloud);
        Do("wait 0.2");
        Assert.False(cloud);
        Assert.DoesNotContain("Exception", output.ToString());
        // The tap is approached from 0.06 toward -x, facing +x.
        Fly(task.bathubSwitch.transform.position - new Vector3(0.06f, 0, 0), 90);
        Do("click Feed");
        WaitFor(() => task.ok, 20);
        Assert.True(task.showerEffect.activeSelf);
    }

    [Fact]
    public void Level5ClothesInTheWaterBringTheSoapAndTheSoapOnHerHeadMakesHerFaint()
    {
        Level(5);
        Level5MainTask task = Find<Level5MainTask>();
        Assert.False(task.soap.activeSelf);
        foreach (CheckTargetInArea water in task.clothesInWaterArea)
        {
            // Reads CheckTargetInArea's private target field by reflection to learn which cloth
            // belongs in that water area, then carries the cloth there.
            GameObject cloth = (GameObject)typeof(CheckTargetInArea).GetField("target", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(water);
            Fly(cloth.transform.position - new Vector3(0, 0, 0.11f), 0);
            Do("click Feed");
            Fly(water.transform.position - new Vector3(0, 0, 0.11f), 0);
            Do("click Feed");
        }
        Do("wait 0.1");
        Assert.True(task.soap.activeSelf, Commands.Show());
        Assert.Equal(Woman.State.ToDigOut, woman.state);
        Fly(task.soap.transform.position - new Vector3(0, 0, 0.11f), 0);
        Do("click Feed");
        // Carrying the soap onto her head area finishes the task within 3 s and leaves her Dead.
        Fly(task.soapInHeadArea.transform.position - new Vector3(0, 0, 0.11f), 0);
        WaitFor(() => task.ok, 3);
        Assert.Equal(Woman.State.Dead, woman.state);
    }

    [Fact]
    public void NextShowsAfterLevel4ButNotAfterTheLastLevel()
    {
        Level(4);
        // Setting womanInShowerArea on level 4 and the Dead state on level 5 meets what their main
        // tasks check in the tests above, and Win adds the sub-task.
        Find<Level4MainTask>().womanInShowerArea.inArea = true;
        Win();
        Assert.True(OnScreen("Next"));
        Level(5);
        woman.state = Woman.State.Dead;
        Win();
        Assert.False(OnScreen("Next"));
        Assert.True(OnScreen("MainMenu"));
    }

    [Fact]
    public void BattleSheChasesTheFeedButtonHurtsHerAndHerDeathWins()
    {
        PlayerPrefs.SetInt("SelectLevel", 0);
        Open("BattleMode");
        // After 1 s the opening panel is closed; the battle starts with her chasing and the
        // mosquito already found.
        Do("wait 1", "click Close", "wait 1");
        Assert.Equal(Woman.State.GoPlayer, woman.state);
        Assert.True(mosquito.beFind);
        // Up to 15 taps, each made from 0.36 behind the first HumanSkin along its forward, facing
        // the same way. Her hp stays under 10, and the bar shows hp times 10 percent, so hp 7
        // reads WomanHpBar 70%.
        for (int i = 0; i < 15 && woman.state != Woman.State.Dead; i++)
        {
            Transform arm = woman.GetComponentsInChildren<HumanSkin>()[0].transform;
            mosquito.transform.position = arm.position - arm.forward * 0.36f;
            mosquito.transform.rotation = arm.rotation;
            Do("click Feed", "wait 1");
            Assert.True(woman.hp < 10);
            Assert.True(woman.state == Woman.State.Dead || Commands.Show().Contains("WomanHpBar " + woman.hp * 10 + "%"));
        }
        // Her death wins: the win screen of the last level shows MainMenu but not Next, and she
        // plays the Dead animation and the Faint face.
        WaitFor(() => OnScreen("MainMenu"), 2);
        Assert.False(OnScreen("Next"));
        Do("wait 0.1");
        Assert.True(woman.human.animator.GetBool("Dead"));
        Assert.True(woman.GetComponent<ChangingFace>().IsPlaying("Faint"));
    }
}
