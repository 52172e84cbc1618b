/*
 * Shows the ScoreKeeper's current combos as text on three text meshes: the "Eat" combo on
 * comboTextEat, the "Destroy" combo on comboTextKick and the "Kill" combo on comboTextKill. Awake
 * keeps one static instance. Start caches the keeper, disables itself if no keeper exists, and
 * then blanks all three texts. Update rewrites them every frame.
 */
using UnityEngine;

public class TimeDonkeyComboDebug : MonoBehaviour {
	
	public TextMesh comboTextEat;
	public TextMesh comboTextKick;
	public TextMesh comboTextKill;
	
	ScoreKeeper keeper;
	public string blank;
	
	public static TimeDonkeyComboDebug instance;
	public void Awake()
	{
		// A second copy destroys its whole GameObject, so the first one stays in the static field.
		if(instance)
			Destroy(gameObject);
		else
			instance=this;
	}
	public void Start () 
	{
		keeper=ScoreKeeper.instance;
		if(!keeper)
		{
			Debug.LogError("TimeDonkeyComboDebug couldn't find the ScoreKeeper!",this);
			enabled=false;
		}
		
		// Any value set in the inspector is replaced here with a single space.
		blank=" ";
		
		comboTextEat.text=blank;
		comboTextKick.text=blank;
		comboTextKill.text=blank;
	}
	
	public void Update () 
	{
		string n;
		string s;
		foreach(ScoreCombo scoreC in keeper.combos)
		{
			n= scoreC.name;
			if(n=="Eat")
			{
				if(scoreC.currentCombo>0)
				{
					// For example, a currentCombo of 3 on "Eat" gives "3X Eat Combo". A count of
					// zero or less shows blank instead.
					s=string.Format("{0}X {1} Combo",scoreC.currentCombo,scoreC.name);
					comboTextEat.text=s;				
				}
				else
					comboTextEat.text=blank;
			}
			else if(n=="Destroy")
			{
				if(scoreC.currentCombo>0)
				{
					s=string.Format("{0}X {1} Combo",scoreC.currentCombo,scoreC.name);
					comboTextKick.text=s;				
				}
				else
					comboTextKick.text=blank;			
			}
			else if(n=="Kill")
			{
				if(scoreC.currentCombo>0)
				{
					s=string.Format("{0}X {1} Combo",scoreC.currentCombo,scoreC.name);
					comboTextKill.text=s;				
				}
				else
					comboTextKill.text=blank;
				
			}
		}
			
			
	}
}
