/*
 * Repeats pressAction while a pointer rests on this UI element. Hold time accumulates each frame,
 * and once it reaches delayTime the event fires on every frame until the pointer lifts or leaves,
 * which zeroes the timer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonPressAcumulator : MonoBehaviour, IPointerEnterHandler, IPointerUpHandler, IPointerExitHandler
{
    bool isTouched;
    public float delayTime;
    public UnityEvent pressAction;

    float touchedTime;
    public void OnPointerEnter(PointerEventData data)
    {
        // The hold starts on entering, not on pressing, so a hovering mouse counts too.
        isTouched = true;
    }
    public void OnPointerUp(PointerEventData data)
    {
        isTouched = false;
    }
    public void OnPointerExit(PointerEventData data)
    {
        isTouched = false;
    }
    void Update()
    {
        if (!isTouched)
        {
            touchedTime = 0;
            return;
        }
        touchedTime += Time.deltaTime;
        if (touchedTime >= delayTime)
        {
            pressAction.Invoke();
        }
    }
}
