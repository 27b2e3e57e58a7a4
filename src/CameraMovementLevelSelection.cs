/*
 * Moves the camera along z with a one-finger drag and lets it glide after the finger lifts,
 * scaling the last frame's drag by MovementCurve over time.
 */
using UnityEngine;

public class CameraMovementLevelSelection : MonoBehaviour
{
    Camera cam;

    public AnimationCurve MovementCurve;
    public float MovementTotalDuration;
    public float DeltaYMinToSwipe;

    float _timeSinceTouchUp;
    /// <summary>
    /// Vector2.zero means there was no touch last frame, so a touch at exactly (0,0) is treated as
    /// a fresh start.
    /// </summary>
    Vector2 _vecLastTouch = Vector2.zero;
    public Vector2 _vecDeltaTouch = Vector2.zero;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        if (Input.touchCount == 1) //Swipe!
        {
            if(_vecLastTouch != Vector2.zero)
            {
                // Last minus current, so a finger moving from y 500 to 480 gives 20 and moves the
                // camera by 20 per second of frame time.
                _vecDeltaTouch = _vecLastTouch - Input.touches[0].position;
                cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, cam.transform.position.z + (_vecDeltaTouch.y * Time.deltaTime));
            }

            _vecLastTouch = Input.touches[0].position;
            _timeSinceTouchUp = Time.timeSinceLevelLoad;
        }  
        else if(_vecLastTouch != Vector2.zero)
        {
            _vecLastTouch = Vector2.zero;
        }

        // While touching, _timeSinceTouchUp is refreshed every frame, so delta is 0 and there is
        // no glide; after release delta grows. For example, with a last drag of 20 and
        // DeltaYMinToSwipe of 10, the camera glides at MovementCurve(delta/MovementTotalDuration)
        // times 20 per second.
        float delta = Time.timeSinceLevelLoad - _timeSinceTouchUp;
        if (delta > 0 && Mathf.Abs(_vecDeltaTouch.y) > DeltaYMinToSwipe)
        {
            float actualVelocity = MovementCurve.Evaluate(delta / MovementTotalDuration) * _vecDeltaTouch.y * Time.deltaTime;
            cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, cam.transform.position.z + actualVelocity);
        }
    }
}
