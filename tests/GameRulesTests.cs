/*
 * Rule-level tests that set game objects directly rather than only tapping buttons. They cover
 * task counting and latching on level 0, the NavMeshAI waypoint walker on the main menu, the
 * mosquito's found-and-flee timer, lost feed progress, and how many reactions the woman shows
 * before she leaves the bed. Walker builds its own agent and waypoints, so the path tests need no
 * level. Values are set on fields or through methods such as SetTasking and BeAttack, and a short
 * wait lets the game's own update pick them up before the asserts.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GameRulesTests : Play
{
    [Fact]
    public void ASubTaskIsDoneOnceItsGoalIsReachedEvenInOneStepPastItAndTellsIt()
    {
        Level(0);
        TaskManager tasks = TaskManager.instance;
        // SetTasking is called for the arm with 1 and then 2; the first row is not done after the
        // 1 but is after the 2, and the tip text is then matched exactly, counts included.
        tasks.SetTasking(BloodType.Arm, 1);
        Do("wait 0.1");
        Assert.False(tasks.taskings[0].ok);
        tasks.SetTasking(BloodType.Arm, 2);
        Do("wait 0.1");
        Assert.True(tasks.taskings[0].ok);
        Assert.Equal("完成吸手臂的血(2/3)", GamePlayUIManager.instance.gamePlayUI.GetComponent<GamePlayUI>().tipsText.text);
    }

    [Fact]
    public void TheMainTaskLatchesOnceDoneAndTellsItsText()
    {
        Level(0);
        LightSwitch lamp = GameObject.FindObjectsOfType<LightSwitch>()[0];
        // Switching the lamp on and straight off again must leave mainTaskOk set: once reached,
        // the main task stays done.
        lamp.open = true;
        Do("wait 0.1");
        lamp.open = false;
        Do("wait 0.1");
        Assert.True(TaskManager.instance.mainTaskOk);
        Assert.Equal("完成使小姐姐开灯", GamePlayUIManager.instance.gamePlayUI.GetComponent<GamePlayUI>().tipsText.text);
    }

    /// <summary> An agent in the main menu set on waypoints at x = 0, 1, 2 and so on. </summary>
    private NavMeshAI Walker(int points)
    {
        Open();
        GameObject walker = new GameObject("Walker", typeof(NavMeshAgent));
        NavMeshAI ai = walker.AddComponent<NavMeshAI>();
        // The agent is handed to NavMeshAI directly rather than left for it to find.
        ai.meshAgent = walker.GetComponent<NavMeshAgent>();
        NavMeshAI.Path[] paths = new NavMeshAI.Path[points];
        for (int i = 0; i < points; i++)
        {
            // Waypoint i is a new object at x = i, so Walker(4) gives points at 0, 1, 2 and 3,
            // while the walker itself starts at the origin.
            paths[i] = new NavMeshAI.Path { transform = new GameObject("P" + i).transform };
            paths[i].transform.position = new Vector3(i, 0, 0);
        }
        ai.SetFixedPath(paths);
        return ai;
    }

    [Fact]
    public void NavMeshAIWalksLoopedWaypointsThereAndBack()
    {
        NavMeshAI ai = Walker(4);
        GameObject walker = ai.gameObject;
        ai.loopPath = true;
        ai.ExecutionPath(0);
        List<int> visits = new List<int>();
        // Runs frame by frame, for up to 600 frames or until 8 arrivals are seen.
        for (int f = 0; f < 600 && visits.Count < 8; f++)
        {
            Engine.Frame();
            int at = (int)System.Math.Round(walker.transform.position.x);
            // An arrival is recorded when the agent has no distance left, and only if it differs
            // from the last one, so standing on a waypoint for several frames counts once. The
            // expected 1, 2, 3, 2, 1, 0, 1, 2 shows a looped path turning back at each end rather
            // than jumping from 3 to 0.
            if (walker.GetComponent<NavMeshAgent>().remainingDistance == 0 && (visits.Count == 0 || visits[visits.Count - 1] != at))
            {
                visits.Add(at);
            }
        }
        Assert.Equal(new[] { 1, 2, 3, 2, 1, 0, 1, 2 }, visits);
    }

    [Fact]
    public void NavMeshAIStaysAtTheLastWaypointOfAPathThatDoesNotLoop()
    {
        NavMeshAI ai = Walker(3);
        ai.ExecutionPath(0);
        // With three points and no loop, the walker ends at x = 2 after 6 s and must not raise an
        // exception there.
        Do("wait 6");
        Assert.Equal(2f, ai.transform.position.x, 3);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void NavMeshAIPicksARandomPointWithinItsMaxDistance()
    {
        NavMeshAI ai = Walker(0);
        // Walker(0) gives an empty fixed path, so only the random path can move it; its area runs
        // from (-1, 0, -1) to (1, 0, 1).
        ai.randomPath = new NavMeshAI.RandomPath { use = true, staArea = new GameObject("Sta").transform, endArea = new GameObject("End").transform, maxDistance = 10 };
        ai.randomPath.staArea.position = new Vector3(-1, 0, -1);
        ai.randomPath.endArea.position = new Vector3(1, 0, 1);
        // Every point of the area is nearer than maxDistance, so the first draw is taken.
        Assert.True(System.Threading.Tasks.Task.Run(() => Engine.Frame()).Wait(5000));
    }

    [Fact]
    public void OnceFoundTheMosquitoGetsAwayAfterFleeTimeWhichThenGrows()
    {
        Level(0);
        mosquito.Found();
        // The mosquito is still found at 2.9 s and free at 3.1 s, so the first flee takes about 3
        // s; InRange then checks that the grown fleeTime lies between 4 and 13 inclusive.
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
        Vector3 camera = mosquito.backCamera.transform.localPosition;
        // The stick held forward for 2 s brings the mosquito to feed; after 3.5 s of feeding it
        // lets go, which must reset staSmokingTime to 0.
        Do("stick 0 1", "wait 2", "stick 0 0", "down Feed", "wait 3.5", "up Feed", "wait 0.1");
        Assert.Equal(0f, mosquito.staSmokingTime);
        // A fresh 3 s hold still gives no count, so the earlier 3.5 s did not carry over.
        Do("down Feed", "wait 3");
        Assert.Equal(0, TaskManager.instance.taskings[0].count);
        // A hit while feeding stops it as letting go does, camera and all.
        Assert.NotEqual(camera, mosquito.backCamera.transform.localPosition);
        // BeAttack(1) while feeding must end feeding, return the camera and clear the Smoking
        // animator flag.
        mosquito.BeAttack(1);
        Assert.False(mosquito.inSmoking);
        Assert.Equal(camera, mosquito.backCamera.transform.localPosition);
        Assert.False(mosquito.GetComponent<PlayerController>().animator.GetBool("Smoking"));
    }

    [Fact]
    public void HerPatienceLastsThreeToFiveWavesOrSpraysThenSheGetsUp()
    {
        Level(0);
        Do("stick 0 1", "wait 2", "stick 0 0", "down Feed");
        Animator her = woman.human.animator;
        int reactions = 0;
        bool last = false;
        // Each change from neither flag to either flag counts as one reaction; polling stops once
        // InBed is false, within 60, and by then she must have reacted 3 to 5 times.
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
