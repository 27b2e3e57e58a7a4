using UnityEngine;

/// <summary>
/// Scrolls a background texture slowly and against the player's movement, more strongly on y.
/// </summary>
public class Another : MonoBehaviour
{
    Vector3 shift;

    public Camera mainCamera;
    public GameObject Player;

    Vector3 lastPlayerPos;

    Vector2 offset;

    // Use this for initialization
    void Start()
    {
        lastPlayerPos = Player.transform.position;
        offset = GetComponent<Renderer>().material.mainTextureOffset;
    }

    // Update is called once per frame
    void Update()
    {
        // Constant drift independent of frame time, so its speed follows the frame rate.
        offset.x += 0.0002f;

        shift = Player.transform.position - lastPlayerPos;

        lastPlayerPos = Player.transform.position;

        // Move te background according to player displecemente
        offset.x += -shift.x * 0.02f;
        offset.y += -shift.y * 0.05f;

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
    }
}
