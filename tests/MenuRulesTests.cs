/*
 * Checks three menu-side rules on a freshly reset engine. AndroidTool runs the callback for an
 * event type and then refuses that type once the callback is removed. Its single instance survives
 * reloading MainMenu. The static GameEvent queue pops first in, first out.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuRulesTests : Play
{
    [Fact]
    public void AndroidToolCallsTheCallbackOfItsTypeAndRefusesATypeWithNone()
    {
        int calls = 0;
        AndroidTool.AdCallBack back = () => calls++;
        AndroidTool.single.CallAdEvent(AndroidToolEnum.UnlockLevel, back);
        Assert.Equal(1, calls);
        // With its only callback removed, UnlockLevel is expected to throw, naming the type in the
        // message.
        AndroidTool.single.RemoveEvent(AndroidToolEnum.UnlockLevel, back);
        Exception e = Assert.Throws<Exception>(() => AndroidTool.single.CallAdEvent(AndroidToolEnum.UnlockLevel, null));
        Assert.Contains("UnlockLevel", e.Message);
    }

    [Fact]
    public void AndroidToolLivesOnAcrossSceneLoads()
    {
        Open();
        AndroidTool tool = AndroidTool.single;
        Open();
        Assert.Same(tool, AndroidTool.single);
    }

    [Fact]
    public void GameEventPopsInOrderReturnPutsTheLastPopBackAndClearEmptiesIt()
    {
        GameEvent.PushEvent("tips", "left from the last scene");
        GameEvent.Clear();
        Assert.Equal(0, GameEvent.count);
        GameEvent.PushEvent("tips", "a");
        GameEvent.PushEvent("tips", "b");
        Assert.Equal(2, GameEvent.count);
        Assert.Equal("a", GameEvent.PopEvent().context);
        // Puts the popped "a" back in front, so the count returns to 2 and "a" pops again before
        // "b".
        GameEvent.ReturnEvent();
        Assert.Equal(2, GameEvent.count);
        Assert.Equal("a", GameEvent.PopEvent().context);
        Assert.Equal("b", GameEvent.PopEvent().context);
        Assert.Null(GameEvent.PopEvent());
        Assert.Equal(0, GameEvent.count);
    }
}
