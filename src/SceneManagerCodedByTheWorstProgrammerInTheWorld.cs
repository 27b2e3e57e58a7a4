/*
 * Changes scenes in two steps through the Loading scene. ChangeScene stores the current scene name
 * and the target index in PlayerPrefs, then loads Loading. In that scene, Start reads the index
 * and loads the target.
 */
using UnityEngine;
using System;

public class SceneManagerCodedByTheWorstProgrammerInTheWorld : MonoBehaviour {

	private const string LastSceneKey = "LastScene";
	private const string LoadTargetScene = "LoadTargetScene";

	void Start()
	{
		Application.LoadLevel(ObtainNextScene());
	}

	public static void GoNextScene(int sceneIndex)
	{
		string sceneName = GetCurrentScene();
		PlayerPrefs.SetString(LastSceneKey, sceneName);
		PlayerPrefs.SetInt(LoadTargetScene, sceneIndex);
	}
	
	public static string ObtainNextScene()
	{
		return GetSceneNameByIndex(PlayerPrefs.GetInt(LoadTargetScene));
	}


	public static string ObtainLastScene()
	{
		string lastScene = PlayerPrefs.GetString(LastSceneKey);
		// With nothing stored, falls back to the current scene.
		if (lastScene == String.Empty)
		{
			return GetCurrentScene();
		}
		
		return lastScene;
	}

	
	public static void ChangeScene(SceneNames Name){
		GoNextScene((int)Name);	
		Application.LoadLevel (SceneNames.Loading.ToString());
	}
	
	static string GetSceneNameByIndex(int index)
	{
		// Picks by position among values sorted ascending, so (int)Name matches only for enum
		// values running 0, 1, 2.
		return Enum.GetValues(typeof(SceneNames)).GetValue(index).ToString();
	}
	
	static string GetCurrentScene()
	{
		return Application.loadedLevelName.Replace("Assets/Scenes/", String.Empty);
	}
}
