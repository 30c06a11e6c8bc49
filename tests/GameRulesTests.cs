using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GameRulesTests : Play
{
    [Fact]
    public void ASubTaskIsDoneOnlyAtItsExactGoalAndTellsIt()
    {
        Level(0);
        TaskManager tasks = TaskManager.instance;
        tasks.SetTasking(BloodType.Arm, 3);
        Do("wait 0.1");
        Assert.False(tasks.taskings[0].ok);
        tasks.SetTasking(BloodType.Arm, -1);
        Do("wait 0.1");
        Assert.True(tasks.taskings[0].ok);
        Assert.Equal("完成吸手臂的血(2/2)", GamePlayUIManager.instance.gamePlayUI.GetComponent<GamePlayUI>().tipsText.text);
    }

    [Fact]
    public void TheMainTaskLatchesOnceDoneAndTellsItsText()
    {
        Level(0);
        LightSwitch lamp = GameObject.FindObjectsOfType<LightSwitch>()[0];
        lamp.open = true;
        Do("wait 0.1");
        lamp.open = false;
        Do("wait 0.1");
        Assert.True(TaskManager.instance.mainTaskOk);
        Assert.Equal("完成使小姐姐开灯", GamePlayUIManager.instance.gamePlayUI.GetComponent<GamePlayUI>().tipsText.text);
    }

    [Fact]
    public void NavMeshAIWalksLoopedWaypointsThereAndBack()
    {
        Open();
        GameObject walker = new GameObject("Walker", typeof(NavMeshAgent));
        NavMeshAI ai = walker.AddComponent<NavMeshAI>();
        ai.meshAgent = walker.GetComponent<NavMeshAgent>();
        ai.loopPath = true;
        NavMeshAI.Path[] paths = new NavMeshAI.Path[4];
        for (int i = 0; i < 4; i++)
        {
            paths[i] = new NavMeshAI.Path { transform = new GameObject("P" + i).transform };
            paths[i].transform.position = new Vector3(i, 0, 0);
        }
        ai.SetFixedPath(paths);
        ai.ExecutionPath(0);
        List<int> visits = new List<int>();
        for (int f = 0; f < 600 && visits.Count < 8; f++)
        {
            Engine.Frame();
            int at = (int)System.Math.Round(walker.transform.position.x);
            if (walker.GetComponent<NavMeshAgent>().remainingDistance == 0 && (visits.Count == 0 || visits[visits.Count - 1] != at))
            {
                visits.Add(at);
            }
        }
        Assert.Equal(new[] { 1, 2, 3, 2, 1, 0, 1, 2 }, visits);
    }

    [Fact]
    public void OnceFoundTheMosquitoGetsAwayAfterFleeTimeWhichThenGrows()
    {
        Level(0);
        mosquito.Found();
        Do("wait 2.9");
        Assert.True(mosquito.beFind);
        Do("wait 0.2");
        Assert.False(mosquito.beFind);
        Assert.InRange(mosquito.fleeTime, 4, 13);
    }

    [Fact]
    public void FeedingProgressIsLostWhenFeedingStops()
    {
        Level(0);
        Do("stick 0 1", "wait 2", "stick 0 0", "down Feed", "wait 3.5", "up Feed", "wait 0.1");
        Assert.Equal(0f, mosquito.staSmokingTime);
        Do("down Feed", "wait 3");
        Assert.Equal(0, TaskManager.instance.taskings[0].count);
    }

    [Fact]
    public void HerPatienceLastsThreeToFiveWavesOrSpraysThenSheGetsUp()
    {
        Level(0);
        Do("stick 0 1", "wait 2", "stick 0 0", "down Feed");
        Animator her = woman.human.animator;
        int reactions = 0;
        bool last = false;
        WaitFor(() =>
        {
            bool now = her.GetBool("ToWave") || her.GetBool("SleepAttack");
            reactions += now && !last ? 1 : 0;
            last = now;
            return !her.GetBool("InBed");
        }, 60);
        Assert.InRange(reactions, 3, 5);
    }
}
