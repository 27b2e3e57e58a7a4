/*
 * Per-session choices shared between scenes through a static Instance: the game mode and the
 * selected story level, area and progress. Instance is null until Awake runs.
 */
using UnityEngine;

public class SessionData : MonoBehaviour {

    #region Singleton
    private static SessionData instance;
    
    public static SessionData Instance {
        get {
            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            // A duplicate removes both itself and its GameObject, so the first instance is kept.
            Destroy(this);
            Destroy(gameObject);        
        }
    }    
    #endregion


    public enum GameTypes { Endless, Story, Arena}
    public GameTypes gameType;

    public int ActualStoryLevel;
    public int ActualArea;
    public float ActualLevelTotalProgress;

}
