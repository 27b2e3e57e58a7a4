/*
 * Tracks a refresh timestamp in Update and offers a coroutine that waits for a renderer's colour
 * to reach a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorExtension : MonoBehaviour {

    float lastColorUpdate;
    float updateTime;

	// Update is called once per frame
	void Update () {


        // updateTime keeps its default of 0 here, so the timestamp refreshes on every frame in
        // which time advances.
        if (Time.timeSinceLevelLoad - lastColorUpdate > updateTime)
        {
            lastColorUpdate = Time.timeSinceLevelLoad;

        }
        
    }

    /// <summary>
    /// Only waits: it yields one frame at a time until the first material's colour equals
    /// targetColor, then calls OnComplete, and it sets no colour itself.
    /// </summary>
    public static IEnumerator ActionOnComplete(Renderer renderer, Color targetColor, float amountPerchange, float updateTime, System.Action OnComplete)
    {
        while (renderer.materials[0].color  != targetColor)
        {
            yield return null;
        }
        OnComplete();
    }
}
