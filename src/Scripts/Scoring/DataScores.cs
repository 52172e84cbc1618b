/*
 * Accumulates scoring events for one scope together with their total.
 */
using System.Collections;

public class DataScores
{
  public int total = 0;
  public float time = 0;
  public ArrayList scoreEvents = new ArrayList();
  private ScoreKeeper keeper;

  public DataScores(ScoreKeeper keeper)
  {
    this.keeper = keeper;
  }

  public void AddEvent(DataScoreEvent scoreEvent)
  {
    scoreEvents.Add(scoreEvent);
    // total is summed as events arrive and is not recomputed if an event's points change later.
    total += scoreEvent.points;
  }

  public void ShowDebug(string group)
  {
    DebugWatch.Begin(group);
    DebugWatch.Add("Total", total);
    DebugWatch.Add("Time", time);
    DebugWatch.Add("Events", scoreEvents.Count);
    DebugWatch.End();
  }
}
