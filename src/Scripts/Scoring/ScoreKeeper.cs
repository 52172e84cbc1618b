using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Library/Scoring/Score Keeper")]
public class ScoreKeeper : MonoBehaviour
{
  public bool debug;
  public int normalize;
  public ScoreDisplayFormat defaultFormat;
  public ScoreCombo[] combos;
  public ScoreText[] descriptions;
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
    ScoreKeeper scoreKeeper = this;
    if ((bool)ScoreKeeper.instance)
    {
      UnityEngine.Object.Destroy(this.gameObject);
    }
    else
    {
      UnityEngine.Object.DontDestroyOnLoad(this);
      ScoreKeeper.instance = this;
      ScoreCombo[] combos1 = this.combos;
      int num2 = (int) combos1.Length;
      int index1 = 0;
      for (; index1 < num2; index1 = checked (index1 + 1))
        this.comboLookup[(object) combos1[index1].type] = (object) combos1[index1];
      ScoreText[] descriptions1 = this.descriptions;
      int num4 = (int) descriptions1.Length;
      int index2 = 0;
      for (; index2 < num4; index2 = checked (index2 + 1))
        this.descriptionsLookup[(object) RuntimeServices.op_Addition(RuntimeServices.op_Addition(descriptions1[index2].type, "-"), descriptions1[index2].variant)] = (object) descriptions1[index2];
      DataScoreBonus[] bonuses1 = this.bonuses;
      int length = bonuses1.Length;
      int index3 = 0;
      for (; index3 < length; index3 = checked (index3 + 1))
      {
        this.bonusesLookup[(object) bonuses1[index3].name] = (object) bonuses1[index3];
        ScoreText scoreText = new ScoreText();
        scoreText.type = "bonus";
        scoreText.variant = bonuses1[index3].name;
        scoreText.description = bonuses1[index3].display;
        scoreText.extra = bonuses1[index3].description;
        this.descriptionsLookup[(object) RuntimeServices.op_Addition("bonus-", bonuses1[index3].name)] = (object) scoreText;
      }
      scoreKeeper.NewGame();
    }
  }

  public virtual void Start()
  {
    Messenger.use.Listen("game", (Component) this);
  }

  public virtual void NewGame()
  {
    ScoreKeeper scoreKeeper = this;
    this.scoresGame = new DataScores(this);
    scoreKeeper.NewLevel();
  }

  public virtual void NewLevel()
  {
    this.scoresLevel = new DataScores(this);
    ScoreCombo[] combos1 = this.combos;
    int length = combos1.Length;
    int index = 0;
    for (; index < length; index = checked (index + 1))
    {
      combos1[index].currentCombo = 0;
      combos1[index].currentTime = 0.0f;
    }
  }

  public virtual object GetCombo(string type)
  {
    return this.comboLookup[(object) type];
  }

  public virtual string GetDescription(string type)
  {
    ScoreKeeper scoreKeeper = this;
    return scoreKeeper.GetDescription(type, string.Empty);
  }

  public virtual string GetDescription(string type, string variant)
  {
    ScoreText scoreText = (ScoreText) RuntimeServices.Coerce(this.descriptionsLookup[(object) RuntimeServices.op_Addition(RuntimeServices.op_Addition(type, "-"), variant)], typeof (ScoreText));
    if (scoreText != null)
      return scoreText.description;
    return Helpers.Capitalize(!(variant == string.Empty) ? variant : type);
  }

  public virtual string GetExtraText(string type)
  {
    ScoreKeeper scoreKeeper = this;
    return scoreKeeper.GetExtraText(type, string.Empty);
  }

  public virtual string GetExtraText(string type, string variant)
  {
    ScoreText scoreText = (ScoreText) RuntimeServices.Coerce(this.descriptionsLookup[(object) RuntimeServices.op_Addition(RuntimeServices.op_Addition(type, "-"), variant)], typeof (ScoreText));
    if (scoreText != null)
      return scoreText.extra;
    return string.Empty;
  }

  public virtual DataScoreEvent ScoreEvent(string type, string variant, int points)
  {
    ScoreKeeper scoreKeeper = this;
    return scoreKeeper.ScoreEvent(type, variant, points, Vector3.zero);
  }

  public virtual DataScoreEvent ScoreEvent(string type, string variant, int points, Vector3 position)
  {
    ScoreCombo scoreCombo = (ScoreCombo) null;
    if (RuntimeServices.ToBool(this.comboLookup[(object) type]))
    {
      scoreCombo = (ScoreCombo) RuntimeServices.Coerce(this.comboLookup[(object) type], typeof (ScoreCombo));
      scoreCombo.currentCombo = checked (scoreCombo.currentCombo + 1);
      float score1 = scoreCombo.GetTimeIncrease();
      scoreCombo.AddTime(score1);
      float score2 = score1 * scoreCombo.influenceOthers;
      ScoreCombo[] scoreComboArray1 = this.combos;
      int index1 = 0;
      for (; index1 < scoreComboArray1.Length; index1 = checked (index1 + 1))
      {
        if (!RuntimeServices.EqualityOperator((object) scoreComboArray1[index1], (object) scoreCombo) && scoreComboArray1[index1].currentCombo > 0)
          scoreComboArray1[index1].AddTime(score2 * scoreComboArray1[index1].influencedByOthers);
      }
      float num2 = scoreCombo.GetMagnifierSame();
      ScoreCombo[] scoreComboArray2 = this.combos;
      int index2 = 0;
      for (; index2 < scoreComboArray2.Length; index2 = checked (index2 + 1))
      {
        if (!RuntimeServices.EqualityOperator((object) scoreComboArray2[index2], (object) scoreCombo) && scoreComboArray2[index2].currentCombo > 0)
          num2 += scoreComboArray2[index2].GetMagnifierToOthers() * scoreCombo.GetMagnifierFromOthers();
      }
      float num4 = Mathf.Pow(num2, (float) scoreCombo.magnifierPow);
      points = checked ((int) ((float) points * num4));
    }
    else if (type != "bonus")
      Debug.LogWarning((object) string.Format("Tried to score an unknown combo type: '{0}'", (object) type));
    if (this.normalize != 0)
    {
      points /= this.normalize;
      points = checked (points * this.normalize);
      if (points > 18000)
        points = checked ((int) (18000f + (float) points * 0.2f));
    }
    DataScoreEvent dataScoreEvent = new DataScoreEvent(type, variant, points, scoreCombo == null ? 0 : scoreCombo.currentCombo, position, this.scoresLevel.time, this.scoresGame.time, this.levelID);
    this.scoresGame.AddEvent(dataScoreEvent);
    this.scoresLevel.AddEvent(dataScoreEvent);
    if (scoreCombo != null)
      scoreCombo.AddEvent(dataScoreEvent);
    return dataScoreEvent;
  }

  public virtual DataScoreEvent Bonus(string name)
  {
    ScoreKeeper scoreKeeper = this;
    if (Global.instance.debug)
      Debug.Log((object) RuntimeServices.op_Addition("Scoring Bonus: ", name));
    DataScoreBonus dataScoreBonus = (DataScoreBonus) RuntimeServices.Coerce(this.bonusesLookup[(object) name], typeof (DataScoreBonus));
    if (dataScoreBonus == null)
    {
      Debug.LogWarning((object) RuntimeServices.op_Addition("No bonus found: ", name));
      return (DataScoreEvent) null;
    }
    scoreKeeper.Bonus(name, dataScoreBonus.points);
    return (DataScoreEvent) null;
  }

  public virtual DataScoreEvent Bonus(string name, int points)
  {
    ScoreKeeper scoreKeeper = this;
    if (!RuntimeServices.ToBool(this.bonusesLookup[(object) name]))
      Debug.LogWarning((object) RuntimeServices.op_Addition("Scoring an unknown bonus: ", name));
    scoreKeeper.ScoreEvent("bonus", name, points, Vector3.zero);
    return (DataScoreEvent) null;
  }

  public virtual void Update()
  {
    ScoreKeeper scoreKeeper = this;
    this.scoresLevel.time = this.scoresLevel.time + Time.deltaTime;
    this.scoresGame.time = this.scoresGame.time + Time.deltaTime;
    ScoreCombo[] combos = this.combos;
    int length = combos.Length;
    int index = 0;
    for (; index < length; index = checked (index + 1))
    {
      float a = combos[index].currentTime;
      combos[index].currentTime = combos[index].currentTime - Time.deltaTime;
      if ((double) combos[index].currentTime < 0.0)
        combos[index].currentTime = 0.0f;
      if (!Mathf.Approximately(a, 0.0f) && Mathf.Approximately(combos[index].currentTime, 0.0f))
      {
        if ((bool) this.manager)
          this.manager.SendMessage("Score_ComboDone", (object) combos[index], SendMessageOptions.DontRequireReceiver);
        combos[index].Reset();
      }
    }
    if (!this.debug)
      return;
    scoreKeeper.ShowDebug();
  }

  public virtual void SendLevelLog()
  {
    string text = string.Empty;
    IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object)this.scoresLevel.scoreEvents);
    while (true)
    {
      if (enumerator.MoveNext())
      {
        DataScoreEvent current = (DataScoreEvent) RuntimeServices.Coerce(enumerator.Current, typeof (DataScoreEvent));
        text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(current.ToString(), "|"));
        UnityRuntimeServices.Update(enumerator, (object) current);
      }
      else
        break;
    }
    EvvivanForm form = Evvivan.GetForm();
    form.AddField("gamelogid", Evvivan.instance.gameLogID);
    form.AddField("scorelog", text);
    form.Submit("player_game_log");
  }

  public virtual void ShowDebug()
  {
    if (!Global.instance.debug)
      return;
    DebugWatch.Begin("ScoreKeeper");
    DebugWatch.Add("Score Game", this.scoresGame.total);
    DebugWatch.Add("Score Level", this.scoresLevel.total);
    ScoreCombo[] combos = this.combos;
    int length = combos.Length;
    int index = 0;
    for (; index < length; index = checked (index + 1))
      combos[index].ShowDebug();
    DebugWatch.End();
    this.scoresGame.ShowDebug("ScoreKeeper Game");
    this.scoresLevel.ShowDebug("ScoreKeeper Level");
  }

  public virtual void _NewGame(MessageNewGame msg)
  {
    ScoreKeeper scoreKeeper = this;
    scoreKeeper.NewGame();
  }

  public virtual void _NewLevel(MessageNewLevel msg)
  {
    ScoreKeeper scoreKeeper = this;
    scoreKeeper.NewLevel();
  }

  public virtual void Main()
  {
  }
}
