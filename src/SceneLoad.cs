/*
 * Scene navigation for UI buttons. ChangeScene records the current level name, passes the target
 * index to SceneManagerCodedByTheWorstProgrammerInTheWorld and loads the Loading scene, while
 * GoToLastScene goes back using the names recorded by CustomSceneController.
 */
using UnityEngine;

public class SceneLoad : MonoBehaviour
{

    public SceneNames WhatSceneDoYouWantToGo;

    public void ChangeScene()
    {
        ScenesOrder.previousScene = Application.loadedLevelName;

        SceneManagerCodedByTheWorstProgrammerInTheWorld.GoNextScene((int)WhatSceneDoYouWantToGo);

        Application.LoadLevel(SceneNames.Loading.ToString());
    }

    /// <summary>
    /// With no recorded previous scene it falls back to ChangeScene. Leaving ShopIAP after arriving
    /// from GameScene loads MainMenu instead of returning to the game, and any other case loads the
    /// last unloaded scene.
    /// </summary>
    public void GoToLastScene()
    {
        if (string.IsNullOrEmpty(CustomSceneController.Instance.LastSceneName))
        {
            ChangeScene();
        }
        else if ((CustomSceneController.Instance.CurrentSceneName == SceneNames.ShopIAP.ToString() && CustomSceneController.Instance.LastSceneName == SceneNames.GameScene.ToString()))
        {
            //From in session shop to main menu
            Application.LoadLevel(SceneNames.MainMenu.ToString());
            return;
        }
        else
        {
            //Go to previous
            Application.LoadLevel(CustomSceneController.Instance.LastSceneName);
        }
    }
}
