/*
 * Each frame, places its camera at x 0, half a unit below the top of the orthographic bounds
 * captured at Start.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    Bounds bound;

    // Use this for initialization
    void Start()
    {
        bound = GetComponent<Camera>().OrthographicBounds();
    }

    void Update()
    {
        GetComponent<Camera>().transform.position = new Vector2(0, bound.max.y - 0.5f);
    }
}
