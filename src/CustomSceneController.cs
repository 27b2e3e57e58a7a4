/*
 * Singleton that records scene names from SceneManager events, setting CurrentSceneName on every
 * load and LastSceneName on every unload; SceneLoad uses these names to go back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomSceneController : MonoBehaviour
{

    public static CustomSceneController Instance;

    public string LastSceneName;
    public string CurrentSceneName;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);

            // Only the surviving instance subscribes the handlers, so each event is recorded once.
            SceneManager.sceneLoaded += SceneLoaded;
            SceneManager.sceneUnloaded += SceneUnloaded;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        CurrentSceneName = scene.name;
    }

    void SceneUnloaded(Scene scene)
    {
        LastSceneName = scene.name;
    }

    public void LoadScene(string sceneToLoad)
    {
        SceneManager.LoadScene(sceneToLoad);
    }

}
