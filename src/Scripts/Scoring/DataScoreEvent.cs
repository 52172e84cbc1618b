/*
 * Records one scored event: what happened, its points and combo, where it happened, and when
 * within the level and the game.
 */
using System;
using System.Globalization;
using UnityEngine;

public class DataScoreEvent
{
  public string type;
  public string variant;
  public int points;
  public int combo;
  public Vector3 position;
  public float levelTime;
  public float gameTime;
  public string levelID;

  public DataScoreEvent(string type, string variant, int points, int combo, Vector3 position, float levelTime, float gameTime, string levelID)
  {
    this.type = type;
    this.variant = variant;
    this.points = points;
    this.combo = combo;
    this.position = position;
    this.levelTime = levelTime;
    this.gameTime = gameTime;
    this.levelID = levelID;
  }

  public override string ToString()
  {
    // Uses invariant culture, with floats to at most two decimals: collect, taco, 100 points,
    // combo 3 at (1.5, 2, 0), times 12.25 and 60 in L1 give
    // collect,taco,100,3,1.5,2,0,12.25,60,L1.
    return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4:0.##},{5:0.##},{6:0.##},{7:0.##},{8:0.##},{9}",
      type, variant, points, combo, position.x, position.y, position.z, levelTime, gameTime, levelID);
  }
}
