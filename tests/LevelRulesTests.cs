/*
 * Tests the main-task rules of levels 2, 3 and 5 by calling MainTask directly on a disabled task.
 * Before each call, the woman's state, position or animation, or an area's inArea flag, is set by
 * hand, and afterwards the task's counters and flags and the woman's state are asserted.
 */
using UnityEngine;
using Xunit;

public class LevelRulesTests : Play
{
    [Fact]
    public void Level2CountsEachGettingUpAndIsDoneAtTheTargetOnceSheIsUp()
    {
        Level(2);
        Level2MainTask task = Object.FindObjectsOfType<Level2MainTask>()[0];
        // Disabled so that only the test's own MainTask calls drive it, not its per-frame update.
        task.enabled = false;
        // One past the target of 10 still counts once she is up.
        for (int i = 0; i < 11; i++)
        {
            woman.human.sleep = true;
            task.MainTask();
            woman.human.sleep = false;
            task.MainTask();
        }
        Assert.Equal(11, task.outBedCount);
        // While SleepUp plays she is not yet up and the task stays open; with Move playing it is
        // done.
        woman.human.animator.Play("SleepUp", 0, 0);
        task.MainTask();
        Assert.False(task.ok);
        woman.human.animator.Play("Move", 0, 0);
        task.MainTask();
        Assert.True(task.ok);
    }

    [Fact]
    public void Level3CountsOnlyTheChasingWalkAndSendsHerToTheDoorOnce()
    {
        Level(3);
        Level3MainTask task = Object.FindObjectsOfType<Level3MainTask>()[0];
        task.enabled = false;
        // The sub-task is marked done first. The walk counts only while she chases, so 3 while
        // InBed adds nothing and 5 while GoPlayer adds 5.
        TaskManager.instance.taskings[0].ok = true;
        task.MainTask();
        woman.state = Woman.State.InBed;
        woman.transform.position += new Vector3(3, 0, 0);
        task.MainTask();
        Assert.Equal(0f, task.currentWalkDistance);
        woman.state = Woman.State.GoPlayer;
        woman.transform.position += new Vector3(5, 0, 0);
        task.MainTask();
        Assert.Equal(5f, task.currentWalkDistance, 3);
        // Reaching the walk target sets toOk and sends her to Interactive. With toOk already set,
        // a later call leaves a GoPlayer state alone, so she is sent only once.
        Assert.True(task.toOk);
        Assert.Equal(Woman.State.Interactive, woman.state);
        woman.state = Woman.State.GoPlayer;
        task.currentWalkDistance = 0;
        task.MainTask();
        Assert.True(task.toOk);
        Assert.Equal(Woman.State.GoPlayer, woman.state);
    }

    [Fact]
    public void Level5BringsTheSoapOnlyOnceEveryPieceOfClothesIsInTheWater()
    {
        Level(5);
        Level5MainTask task = Object.FindObjectsOfType<Level5MainTask>()[0];
        task.enabled = false;
        // With only the first clothes area filled no soap shows; the second brings it and sets her
        // to ToDigOut.
        task.clothesInWaterArea[0].inArea = true;
        task.MainTask();
        Assert.False(task.soap.activeSelf);
        task.clothesInWaterArea[1].inArea = true;
        task.MainTask();
        Assert.True(task.soap.activeSelf);
        Assert.Equal(Woman.State.ToDigOut, woman.state);
    }
}
