/*
 * Posted on the quality channel by QualityManager.SetQualitySetting and handled as
 * _QualityUpdated.
 */
using UnityEngine;

[System.Serializable]
public class MessageQualityUpdated : Message
{
	public MessageQualityUpdated() : base("quality")
	{
	}
}
