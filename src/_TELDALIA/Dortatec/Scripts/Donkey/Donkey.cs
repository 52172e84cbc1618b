/*
 * Holds references to the donkey's input, controls, actions and related components, exposed to
 * other scripts through the static use field set in Awake. On each physics step it records the
 * highest y reached. While not launched, it starts the achievement coroutine for id 192 whenever y
 * exceeds 20 and for id 193 whenever y exceeds 41.
 */
using UnityEngine;

[System.Serializable]
public class Donkey : MonoBehaviour
{
	public static Donkey use;
	
	public DonkeyInput input;
	public DonkeyControls controls;
	public DonkeyActions actions;
	public DonkeyAnimations animations;
	public DonkeyEffects effects;
	
	public Transform follow;
    public CharacterController controller;
	public PlaybackRecorder recorder;

	[HideInInspector]
	public Transform transformC;
	[HideInInspector]
	public float highestPoint = 0;
	
	/*****************/
	/* UNITY METHODS */
	/*****************/
	
	public void Awake()
	{
		transformC = transform;
		use = this;
	}

    public void FixedUpdate() 
    {
        if (!controls.isLaunched) if (transformC.position.y > 20) EvvivanAchievements.instance.StartCoroutine_Auto(EvvivanAchievements.instance.Did(192));
        if (!controls.isLaunched) if (transformC.position.y > 41) EvvivanAchievements.instance.StartCoroutine_Auto(EvvivanAchievements.instance.Did(193));
        highestPoint = Mathf.Max(highestPoint, transformC.position.y);
    }
}
