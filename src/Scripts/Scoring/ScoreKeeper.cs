/*
 * Keeps score for the game and the current level as a single persistent instance. Awake builds
 * hashtable lookups for combos, descriptions and bonuses; each bonus is also registered as a
 * "bonus-<name>" description. ScoreEvent raises the scoring combo's count and timer and lends time
 * to other active combos. It scales points by a combo magnifier, then rounds and caps them and
 * records the event in the game log, the level log and the combo. Update advances both clocks and
 * counts down combo timers. When a timer reaches zero, it tells the manager and resets that combo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/Scoring/Score Keeper")]
public class ScoreKeeper : MonoBehaviour
{
  public bool debug;
  /// <summary>
  /// ScoreEvent rounds points down to a multiple of this; zero turns off both the rounding and the
  /// cap above 18000.
  /// </summary>
  public int normalize;
  public ScoreDisplayFormat defaultFormat;
  public ScoreCombo[] combos;
  public ScoreText[] descriptions;
  /// <summary>
  /// Keyed "type-variant". A lookup with no variant uses "type-" with a trailing dash.
  /// </summary>
  private Hashtable descriptionsLookup;
  public DataScoreBonus[] bonuses;
  private Hashtable bonusesLookup;
  [HideInInspector]
  public DataScores scoresGame;
  [HideInInspector]
  public DataScores scoresLevel;
  private Hashtable comboLookup;
  [HideInInspector]
  public GameObject manager;
  [HideInInspector]
  public string levelID;
  public static ScoreKeeper instance;
  public ScoreKeeper()
  {
    this.debug = false;
    this.normalize = 50;
    this.defaultFormat = ScoreDisplayFormat.Default;
    this.combos = new ScoreCombo[] { new ScoreCombo() };
    this.descriptionsLookup = new Hashtable();
    this.bonusesLookup = new Hashtable();
    this.comboLookup = new Hashtable();
    this.levelID = string.Empty;
  }
  public virtual void Awake()
  {
    // The first ScoreKeeper to wake becomes the instance, and any later one destroys its own
    // GameObject.
    if ((bool)ScoreKeeper.instance)
    {
      UnityEngine.Object.Destroy(this.gameObject);
    }
    else
    {
      UnityEngine.Object.DontDestroyOnLoad(this);
      ScoreKeeper.instance = this;
      foreach (ScoreCombo combo in this.combos)
        this.comboLookup[combo.type] = combo;
      foreach (ScoreText description in this.descriptions)
        this.descriptionsLookup[description.type + "-" + description.variant] = description;
      foreach (DataScoreBonus bonus in this.bonuses)
      {
        this.bonusesLookup[bonus.name] = bonus;
        ScoreText scoreText = new ScoreText();
        scoreText.type = "bonus";
        scoreText.variant = bonus.name;
        scoreText.description = bonus.display;
        scoreText.extra = bonus.description;
        this.descriptionsLookup["bonus-" + bonus.name] = scoreText;
      }
      // NewGame must run after the lookups are built, because it creates the score records and
      // resets combos.
      this.NewGame();
    }
  }

  public virtual void Start()
  {
    Messenger.use.Listen("game", this);
  }

  public virtual void NewGame()
  {
    this.scoresGame = new DataScores(this);
    this.NewLevel();
  }

  public virtual void NewLevel()
  {
    // Only the level record is replaced; game totals carry over. Combo counts and timers go back
    // to zero.
    this.scoresLevel = new DataScores(this);
    foreach (ScoreCombo combo in this.combos)
    {
      combo.currentCombo = 0;
      combo.currentTime = 0.0f;
    }
  }

  /// <summary>
  /// Returns null for an unknown type, since a Hashtable gives null for a missing key.
  /// </summary>
  public virtual object GetCombo(string type)
  {
    return this.comboLookup[type];
  }

  public virtual string GetDescription(string type)
  {
    return this.GetDescription(type, string.Empty);
  }

  public virtual string GetDescription(string type, string variant)
  {
    ScoreText scoreText = (ScoreText) this.descriptionsLookup[type + "-" + variant];
    if (scoreText != null)
      return scoreText.description;
    // With no stored text it falls back to the capitalized variant, or to the type when the
    // variant is empty.
    return Helpers.Capitalize(!(variant == string.Empty) ? variant : type);
  }

  public virtual string GetExtraText(string type)
  {
    return this.GetExtraText(type, string.Empty);
  }

  public virtual string GetExtraText(string type, string variant)
  {
    ScoreText scoreText = (ScoreText) this.descriptionsLookup[type + "-" + variant];
    if (scoreText != null)
      return scoreText.extra;
    return string.Empty;
  }

  public virtual DataScoreEvent ScoreEvent(string type, string variant, int points)
  {
    return this.ScoreEvent(type, variant, points, Vector3.zero);
  }

  public virtual DataScoreEvent ScoreEvent(string type, string variant, int points, Vector3 position)
  {
    ScoreCombo scoreCombo = null;
    // Types without a combo are scored at face value. "bonus" is exempt from the warning because
    // Bonus scores under that type.
    if (this.comboLookup[type] != null)
    {
      scoreCombo = (ScoreCombo) this.comboLookup[type];
      scoreCombo.currentCombo = checked (scoreCombo.currentCombo + 1);
      float timeIncrease = scoreCombo.GetTimeIncrease();
      scoreCombo.AddTime(timeIncrease);
      // The time this combo gains, scaled by its influenceOthers and by each other active combo's
      // influencedByOthers, extends those combos.
      float timeToOthers = timeIncrease * scoreCombo.influenceOthers;
      foreach (ScoreCombo other in this.combos)
      {
        if (other != scoreCombo && other.currentCombo > 0)
          other.AddTime(timeToOthers * other.influencedByOthers);
      }
      // Each other combo that is running adds its GetMagnifierToOthers times this combo's
      // GetMagnifierFromOthers. The sum is raised to magnifierPow.
      float magnifier = scoreCombo.GetMagnifierSame();
      foreach (ScoreCombo other in this.combos)
      {
        if (other != scoreCombo && other.currentCombo > 0)
          magnifier += other.GetMagnifierToOthers() * scoreCombo.GetMagnifierFromOthers();
      }
      float multiplier = Mathf.Pow(magnifier, scoreCombo.magnifierPow);
      // Checked conversion throws OverflowException if the scaled points exceed the int range.
      points = checked ((int) (points * multiplier));
    }
    else if (type != "bonus")
      Debug.LogWarning(string.Format("Tried to score an unknown combo type: '{0}'", type));
    if (this.normalize != 0)
    {
      // Integer division truncates, so with 50, 1234 becomes 24 * 50 = 1200.
      points /= this.normalize;
      points = checked (points * this.normalize);
      // Points over 18000 only count one fifth of the excess: 20000 becomes 18000 + 2000 * 0.2 =
      // 18400.
      if (points > 18000)
        points = checked ((int) (18000f + (points - 18000) * 0.2f));
    }
    // Events with no combo record a combo count of 0. Each event is stamped with the current level
    // and game times and the level ID.
    DataScoreEvent dataScoreEvent = new DataScoreEvent(type, variant, points, scoreCombo == null ? 0 : scoreCombo.currentCombo, position, this.scoresLevel.time, this.scoresGame.time, this.levelID);
    this.scoresGame.AddEvent(dataScoreEvent);
    this.scoresLevel.AddEvent(dataScoreEvent);
    if (scoreCombo != null)
      scoreCombo.AddEvent(dataScoreEvent);
    return dataScoreEvent;
  }

  public virtual DataScoreEvent Bonus(string name)
  {
    if (Global.instance.debug)
      Debug.Log("Scoring Bonus: " + name);
    DataScoreBonus dataScoreBonus = (DataScoreBonus) this.bonusesLookup[name];
    if (dataScoreBonus == null)
    {
      Debug.LogWarning("No bonus found: " + name);
      return null;
    }
    // Returns null without scoring when the name is not a configured bonus.
    return this.Bonus(name, dataScoreBonus.points);
  }

  public virtual DataScoreEvent Bonus(string name, int points)
  {
    // An unknown name is still scored with the given points, after a warning.
    if (this.bonusesLookup[name] == null)
      Debug.LogWarning("Scoring an unknown bonus: " + name);
    return this.ScoreEvent("bonus", name, points, Vector3.zero);
  }

  public virtual void Update()
  {
    this.scoresLevel.time = this.scoresLevel.time + Time.deltaTime;
    this.scoresGame.time = this.scoresGame.time + Time.deltaTime;
    foreach (ScoreCombo combo in this.combos)
    {
      float previousTime = combo.currentTime;
      combo.currentTime = combo.currentTime - Time.deltaTime;
      if (combo.currentTime < 0.0f)
        combo.currentTime = 0.0f;
      // Fires only on the frame the timer first reaches zero. A combo that was already idle does
      // not report again.
      if (!Mathf.Approximately(previousTime, 0.0f) && Mathf.Approximately(combo.currentTime, 0.0f))
      {
        if ((bool) this.manager)
          this.manager.SendMessage("Score_ComboDone", combo, SendMessageOptions.DontRequireReceiver);
        combo.Reset();
      }
    }
    if (!this.debug)
      return;
    this.ShowDebug();
  }

  public virtual void SendLevelLog()
  {
    string text = string.Empty;
    // Each event is followed by "|", including the last.
    foreach (DataScoreEvent current in this.scoresLevel.scoreEvents)
      text += current.ToString() + "|";
    EvvivanForm form = Evvivan.GetForm();
    form.AddField("gamelogid", Evvivan.instance.gameLogID);
    form.AddField("scorelog", text);
    form.Submit("player_game_log");
  }

  public virtual void ShowDebug()
  {
    // Output needs both this component's debug flag and the global one.
    if (!Global.instance.debug)
      return;
    DebugWatch.Begin("ScoreKeeper");
    DebugWatch.Add("Score Game", this.scoresGame.total);
    DebugWatch.Add("Score Level", this.scoresLevel.total);
    foreach (ScoreCombo combo in this.combos)
      combo.ShowDebug();
    DebugWatch.End();
    this.scoresGame.ShowDebug("ScoreKeeper Game");
    this.scoresLevel.ShowDebug("ScoreKeeper Level");
  }

  public virtual void _NewGame(MessageNewGame msg)
  {
    this.NewGame();
  }

  public virtual void _NewLevel(MessageNewLevel msg)
  {
    this.NewLevel();
  }

  public virtual void Main()
  {
  }
}
