/*
 * Shows its child loading panel, loads a scene by build index in the background, and writes the
 * progress percent to loadingNum each frame until loading completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadingScenes : MonoBehaviour
{
	AsyncOperation loading;
	int nextScene;
	public Text loadingNum;

	public static loadingScenes instance;

	void Start ()
	{
		// This is set in Start, so instance and getInstance return null until this object has
		// started.
		instance = this;
	}

	void LateUpdate ()
	{

	}

	public static loadingScenes getInstance()
	{
		return instance;
	}

	public void loadingScene(int num)
	{
		GoogleMobileAdsDemoScript.onClick();
		// -1 reloads the current scene and -2 loads the one just before it in build order, e.g.
		// from index 3 to index 2.
		if (num == -1)
		{
			nextScene = SceneManager.GetActiveScene().buildIndex;
		}
		else if (num == -2)
		{
			nextScene = SceneManager.GetActiveScene().buildIndex - 1;
		}
		else
		{
			nextScene = num;
		}
		
		Debug.Log(nextScene);
		foreach (Transform tran in transform)
		{
			tran.gameObject.SetActive(true);
		}
		StartCoroutine(loadingScene());
	}

	IEnumerator loadingScene()
	{
		loading = SceneManager.LoadSceneAsync(nextScene);
		while (!loading.isDone){
			
	        int loadingPercent = (int)(loading.progress * 100);
	        loadingNum.text = loadingPercent.ToString() + "%";
			yield return null;
		}
		
		foreach (Transform tran in transform)
		{
				tran.gameObject.SetActive(false);
		}
	}
}
