/*
 * Loads scenes asynchronously while showing a loading panel whose slider follows the load
 * progress. A static reference to the most recently enabled instance lets any script call
 * LoadLevel, so one must be active in the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour 
{
	public GameObject loadingPanel;
	public Slider LoadingBar;

	private string s;

	private static LevelLoader levelLoader;

	public void OnEnable ()
	{
		levelLoader = this;
	}
	
	public static void LoadLevel(string levelName)
	{
		levelLoader.s = levelName;
		levelLoader.StartCoroutine ("LevelCoroutine");
	}

	private void LevelLoad()
	{
		loadingPanel.SetActive (true);
		LoadingBar.gameObject.SetActive (false);
		Application.LoadLevel (s);
	}

	IEnumerator LevelCoroutine () {
		loadingPanel.SetActive (true);
		
		// AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by 0.9
		// scales the bar to reach 1.
		AsyncOperation async = Application.LoadLevelAsync(s);
		
		while (!async.isDone) 
		{
            LoadingBar.value=async.progress / 0.9f;

			yield return null;
		}
	}
}
