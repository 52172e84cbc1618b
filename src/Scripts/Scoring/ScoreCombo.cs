/*
 * Holds the state and tuning of one combo: how long its chain stays open and how much it
 * multiplies points, both its own and others'. Reset clears the count, the timer and the kept
 * events.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ScoreCombo
{
  public string type = string.Empty;
  public string name = string.Empty;
  public int currentCombo = 0;
  public float currentTime = 0;
  public float timeFirst = 2;
  public float timeIncrease = 1;
  public float timeMax = 5;
  public float magnifierSame = 0.1f;
  public float magnifierToOthers = 0.05f;
  public float magnifierFromOthers = 1;
  public float magnifierPow = 1;
  public float influenceOthers = 0.5f;
  public float influencedByOthers = 1;
  private ArrayList events = new ArrayList();

  public float GetTimeIncrease()
  {
    // Counts of 0 and 1 give timeFirst; later counts give timeIncrease.
    return currentCombo <= 1 ? timeFirst : timeIncrease;
  }

  public void AddTime(float seconds)
  {
    // The timer is capped: with timeMax 6, 5 plus 3 gives 6.
    currentTime = Mathf.Min(currentTime + seconds, timeMax);
  }

  public float GetMagnifierSame()
  {
    // Combo 5 with 0.1 gives 1.4; counts of 0 and 1 give 1.
    return 1 + Math.Max(0, currentCombo - 1) * magnifierSame;
  }

  public float GetMagnifierToOthers()
  {
    // Combo 4 with 0.05 gives 0.2.
    return currentCombo * magnifierToOthers;
  }

  public float GetMagnifierFromOthers()
  {
    return magnifierFromOthers;
  }

  public void AddEvent(DataScoreEvent scoreEvent)
  {
    if (events == null) events = new ArrayList();
    events.Add(scoreEvent);
  }

  public void Reset()
  {
    currentCombo = 0;
    currentTime = 0;
    events = new ArrayList();
  }

  public void ShowDebug()
  {
    DebugWatch.Add(name + " Combo", currentCombo);
    DebugWatch.Add(name + " Time", currentTime);
  }
}
