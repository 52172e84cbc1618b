/*
 * Draws the playback timeline. A needle tracks playback across the auto-reset span, a culler
 * tracks the timer, and the background pulses red near reset. Each collect or destroy event,
 * received through the Messenger, places an icon where the needle stood. timelineIcons stays
 * sorted by playback time. nextIconIndex marks the first icon playback hasn't reached, so on a
 * replay, icons that no fresh event recreates are destroyed as playback passes them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Timeline : MonoBehaviour
{
    /// <summary>
    /// Fraction from 0 to 1 of the auto-reset span played so far; NewIcon also uses it to place
    /// icons at the needle.
    /// </summary>
    private float currentAmount = 0;
    private float playbackAmount = 0;
    private float timerAmount = 0;
    public Transform timelineNeedle;
    public Transform needleStart;
    public Transform needleEnd;
    public Transform culler;
    public Transform cullerStart;
    public Transform cullerEnd;
    public TimelineIconSpawner[] icons;
    /// <summary>
    /// Maps spawner name to spawner, filled in Start.
    /// </summary>
    private Hashtable iconsLookup = new Hashtable();
    /// <summary>
    /// Kept sorted by playbackTime through TimelineIcon.CompareTo.
    /// </summary>
    private ArrayList timelineIcons = new ArrayList();
    /// <summary>
    /// Index of the first icon whose time playback has not yet passed.
    /// </summary>
    private int nextIconIndex = 0;
    public Transform background;

    public void Start()
    {
        Messenger.instance.Listen("time", this);
        Messenger.instance.Listen("gameplay", this);
        foreach (TimelineIconSpawner icon in icons)
        {
            // Hashtable.Add throws on a duplicate key, so every spawner needs a distinct name.
            iconsLookup.Add(icon.name, icon);
        }
    }

    public void Update()
    {
     // With a 60 s reset span and 15 s played, the needle sits a quarter of the way along.
     currentAmount = Mathf.InverseLerp(0, PlaybackManager.use.autoResetTimer, PlaybackManager.use.playbackTime);   
     timelineNeedle.position = Vector3.Lerp(needleStart.position, needleEnd.position, currentAmount);

     timerAmount = Mathf.InverseLerp(0, Timer.use.timeLimit, Timer.use.currentTime);
     // In sandbox mode the culler is pinned at its end position.
     culler.position = Vector3.Lerp(cullerStart.position, cullerEnd.position, (Global.use.isSandbox) ? 1 : timerAmount);

     float timeToReset = PlaybackManager.use.autoResetTimer - PlaybackManager.use.playbackTime;

        // The tint stays in place until _TimeReset sets the background back to white.
        if (timeToReset < 8.5f)
        {
            // (sin + 1) / 3 ranges from 0 to 2/3, so the background never turns fully red. It
            // completes one pulse every 0.8 s.
            float quarterSin = (Mathf.Sin((timeToReset * Mathf.PI * 2.5f)) + 1) / 3;
            background.gameObject.renderer.material.color = Color.Lerp(Color.white, Color.red, quarterSin);
        }

        if (nextIconIndex < timelineIcons.Count)
        {
            TimelineIcon timelineIcon = (TimelineIcon)timelineIcons[nextIconIndex];
            ArrayList markedForDeletion = new ArrayList();
            // Collects every icon from nextIconIndex onward whose time is now behind playback,
            // stopping at the first one still ahead.
            while (timelineIcon.playbackTime < PlaybackManager.use.playbackTime)
            {
                markedForDeletion.Add(timelineIcon);
                nextIconIndex += 1;
                if (nextIconIndex < timelineIcons.Count)
                {
                    timelineIcon = (TimelineIcon)timelineIcons[nextIconIndex];
                }
                else
                {
                    break;
                }
            }
            foreach (TimelineIcon tIcon in markedForDeletion)
            {
                timelineIcons.Remove(tIcon);
                // Each removal shifts later entries down by one, so stepping back once per removal
                // returns the index to where the scan began.
                nextIconIndex -= 1;
                GameObject.Destroy(tIcon.transform.gameObject);
            }
        }
    }

    public void _TimeReset(MessageTimeReset msg)
    {
        // Only the scan restarts; existing icons are kept so that a replay can check them again.
        nextIconIndex = 0;
        background.gameObject.renderer.material.color = Color.white;
    }

    public void _Collect(MessageCollect msg)
    {
        // The spawner is chosen by name, so collectType must equal the name of one spawner in
        // icons.
        TimelineIconSpawner icon = (TimelineIconSpawner)iconsLookup[msg.collectable.collectType];
        NewIcon(icon, msg.collectable.originalID);
    }

    public void _Destroy(MessageDestroy msg)
    {
        TimelineIconSpawner icon = (TimelineIconSpawner)iconsLookup[msg.destroyable.destroyType];
        NewIcon(icon, msg.destroyable.originalID);
    }

    /// <summary>
    /// Spawns the icon at the locator's position but at the needle's x, and stamps it with the
    /// current playback time. An icon with the same id is replaced, so a replayed event does not
    /// stack a second one.
    /// </summary>
    private void NewIcon(TimelineIconSpawner icon, int id)
    {
        Vector3 spawnPos = icon.locator.position;
        spawnPos.x = Mathf.Lerp(needleStart.position.x, needleEnd.position.x, currentAmount);
        Transform spawn = (Transform)Instantiate(icon.prefab, spawnPos, Quaternion.identity);
        TimelineIcon tlIcon = new TimelineIcon(id, PlaybackManager.use.playbackTime, spawn);
        TimelineIcon toRemove = null;
        foreach (TimelineIcon remainingIcon in timelineIcons)
        {
            if (remainingIcon.uniqueID == id)
            {
                toRemove = remainingIcon;
                break;
            }
        }
        if (toRemove != null)
        {
            timelineIcons.Remove(toRemove);
            GameObject.Destroy(toRemove.transform.gameObject);
        }
        timelineIcons.Add(tlIcon);
        // ArrayList.Sort is not stable, so icons with equal times may change order.
        timelineIcons.Sort();
        // Icons after the new one count as not yet passed, so Update starts its scan just past it.
        nextIconIndex = timelineIcons.IndexOf(tlIcon) + 1;

        // sort draw layers
        int drawLayer = timelineIcons.Count;
        foreach (TimelineIcon ticon in timelineIcons)
        {
            ticon.iconSprite.SetDrawLayer(drawLayer--);
        }
        TimelineSpriteManager.use.SortDrawingOrder();
    }

    public void Main()
    {
    }
}
