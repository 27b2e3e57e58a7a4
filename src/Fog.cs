/*
 * Scrolls the renderer's main texture sideways by spd offset units per second, stepped in
 * FixedUpdate, with repeat wrapping so that the shifted texture tiles.
 */
using UnityEngine;

public class Fog : MonoBehaviour
{
    public float spd = 0.02f;
    Vector2 offset;

    // Use this for initialization
    void Start ()
    {
        offset = GetComponent<Renderer> ().material.mainTextureOffset;
        GetComponent<Renderer>().material.mainTexture.wrapMode = TextureWrapMode.Repeat;
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        offset.x += Time.fixedDeltaTime*spd;
        
        if (offset.x > GetComponent<Renderer>().material.mainTexture.width)
        {
            // Subtracting the texture's pixel width once offset.x exceeds it keeps the value
            // bounded.
            offset.x = offset.x - GetComponent<Renderer>().material.mainTexture.width;
        }

        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
