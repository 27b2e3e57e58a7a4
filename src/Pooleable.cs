using System;
using UnityEngine;
using UnityEngine.Events;
using GameScripts.Utilities;

public class Pooleable : MonoBehaviour, IPooleable {

    public IPool Source;

    [HideInInspector]
    public GameObject Object { get { return gameObject; } }
	
    /// <summary>
    /// The object is deactivated before it is handed back to Source, which must be set.
    /// </summary>
    public void Reset()
    {
        gameObject.SetActive(false);
        Source.free(this);
    }
}
