using System;
using UnityEngine;
using UnityEngine.Events;
using GameScripts.Utilities;

public class Pooleable : MonoBehaviour, IPooleable {

    public IPool Source;

    [HideInInspector]
    public GameObject Object { get { return gameObject; } }
	
    /// <summary>
    /// The object is deactivated before it is handed back to Source. The editor also calls Reset
    /// when the component is added, with Source unset; that call leaves the object as it is.
    /// </summary>
    public void Reset()
    {
        if (Source == null)
            return;
        gameObject.SetActive(false);
        Source.free(this);
    }
}
