/*
 * Keeps a first-in, first-out queue of tagged events with a one-step undo. Each PopEvent snapshots
 * the queue before removing its head, and ReturnEvent restores that snapshot, which brings back
 * the last popped event. The list is created on first use, and Clear drops both the queue and the
 * snapshot.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameEvent
{
    /// <summary>
    /// Changed by PushEvent, PopEvent and ReturnEvent; Clear resets it.
    /// </summary>
    public static int count = 0;
    private static List<Event> events;
    private static List<Event> lastEvents;
    public static void PushEvent(string eventTag,string context)
    {
        if (events == null)
            events = new List<Event>();
        events.Add(new Event() { eventTag = eventTag, context = context });
        count++;
    }

    public static Event PopEvent()
    {
        if (events == null)
            events = new List<Event>();
        if (events.Count > 0)
        {
            count--;
            lastEvents = new List<Event>(events.ToArray());
            Event e = events[0];
            events.RemoveAt(0);
            return e;
        }
        // Popping from an empty queue leaves the snapshot and count unchanged and returns null.
        return null;
    }

    public static void ReturnEvent()
    {
        if (lastEvents != null)
        {
            events = new List<Event>(lastEvents.ToArray());
            count = events.Count;
        }
    }
    public static void Clear()
    {
        events = null;
        lastEvents = null;
        count = 0;
    }
    public class Event
    {
        public string eventTag;
        public string context;
    }

}
