/*
 * One timeline icon: the event id, the playback time it occurred at and its spawned transform,
 * with its sprite fetched at construction. CompareTo orders icons by playbackTime for sorting.
 */
using System;
using UnityEngine;

[Serializable]
public class TimelineIcon : IComparable
{
    public int uniqueID;
    public float playbackTime;
    public Transform transform;
    public TimelineIconSprite iconSprite;

    public TimelineIcon(int uniqueID, float playbackTime, Transform transform)
    {
        this.uniqueID = uniqueID;
        this.playbackTime = playbackTime;
        this.transform = transform;
        iconSprite = (TimelineIconSprite)transform.GetComponent(typeof(TimelineIconSprite));
    }

    public virtual int CompareTo(object obj)
    {
        // The cast throws InvalidCastException if obj is not a TimelineIcon.
        TimelineIcon timelineIcon = (TimelineIcon)obj;
        return playbackTime.CompareTo(timelineIcon.playbackTime);
    }

    public void Main()
    {
    }
}
