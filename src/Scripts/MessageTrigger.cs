/*
 * Message holding the SwitchTriggerStay that fired, tagged "gameplay".
 */
using UnityEngine;

[System.Serializable]
public class MessageTrigger : Message
{
	public  SwitchTriggerStay trigger;
	public MessageTrigger(SwitchTriggerStay trigger) : base("gameplay")
	{
		this.trigger = trigger;
	}
}
