/*
 * Each frame, loads sceneToLoad once its streamed data is available and shows the stream progress
 * as a percentage; for example, 0.42 displays "Loading... 42%".
 */
using System;
using UnityEngine;

[System.Serializable]
public class LoadingSceneManager : MonoBehaviour
{
	public TextMesh loadingText;
	public  string sceneToLoad;
	public void Update()
	{
		if (Application.CanStreamedLevelBeLoaded(sceneToLoad))
		{
			Application.LoadLevel(sceneToLoad);
		}
		loadingText.text = System.String.Format("Loading... {0}%", Application.GetStreamProgressForLevel(sceneToLoad) * 100);
	}
}
