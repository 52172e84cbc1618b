/*
 * On the Reset button, detaches the main camera's children and reloads the current level.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ResetScene : MonoBehaviour
{
	public void Awake()
	{
	}
	public void Update()
	{
		if (Input.GetButtonDown("Reset"))
		{
			Camera.main.transform.DetachChildren();
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
