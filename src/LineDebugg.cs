using UnityEngine;

/// <summary>
/// Draws a red debug line from _start to the top-right corner of _end's sprite bounds.
/// </summary>
public class LineDebugg : MonoBehaviour
{
    public GameObject _start;
    public GameObject _end;

    SpriteRenderer spr;

    // Use this for initialization
    void Start()
    {
        spr = _end.GetComponent<SpriteRenderer>();


    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawLine(_start.transform.position, spr.bounds.max, Color.red);
    }
}
