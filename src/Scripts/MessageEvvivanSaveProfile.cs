/*
 * Carries the profile on the evvivan channel to handlers named _EvvivanSaveProfile.
 */
using UnityEngine;

[System.Serializable]
public class MessageEvvivanSaveProfile : Message
{
	public  EvvivanProfile profile;
	public MessageEvvivanSaveProfile(EvvivanProfile profile) : base("evvivan")
	{
		this.profile = profile;
	}
}
