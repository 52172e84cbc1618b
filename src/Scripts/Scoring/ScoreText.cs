/*
 * Holds display and extra text for one score type and variant.
 */
using System;

[Serializable]
public class ScoreText
{
  public string type;
  public string variant;
  public string description;
  public string extra;
  public virtual void Main()
  {
  }
}
