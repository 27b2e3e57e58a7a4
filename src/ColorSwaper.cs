/*
 * Fades a Renderer's first material or a SpriteRenderer through the Colors list. While fadding is
 * set, Update takes one step every updateTime seconds and prefers the material whenever rend is
 * assigned. Each step lerps the saved colour toward Colors[index] by timePerSwap and moves on to
 * the next entry once it arrives. After the last entry the list restarts if loop is set; otherwise
 * Off runs, OnColorChangeFinished fires and fading stops.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class ColorSwaper : MonoBehaviour
{
    Color offColor = new Color(1, 0, 1, 0);

    public Renderer rend;
    public SpriteRenderer spriteRend;
    public SkeletonAnimation skeleton;

    public List<Color> Colors = new List<Color>();
    public bool loop;
    public bool fadding;
    bool autoFree;
    public float updateTime;
    public float timePerSwap;
    public delegate void colorChangeEnd();
    /// <summary>
    /// Raised once for each completed non-looping run, from either colour path.
    /// </summary>
    public event colorChangeEnd OnColorChangeFinished;

    float actualTime;
    float lastColorUpdate;
    int index;
    public Color savedColor;

    Color Alpha0 = new Color(1, 1, 1, 0);

    float amountPerSwap;

    // Update is called once per frame
    void Update()
    {
        if (rend != null && fadding)
        {
            actualTime = Time.timeSinceLevelLoad;

            if (actualTime - lastColorUpdate > updateTime)
            {
                lastColorUpdate = Time.timeSinceLevelLoad;
                DoAMaterialColorChange();
            }
        }
        else if (spriteRend != null && fadding)
        {
            actualTime = Time.timeSinceLevelLoad;

            if (actualTime - lastColorUpdate > updateTime)
            {
                lastColorUpdate = Time.timeSinceLevelLoad;
                DoASpriteRendererColorChange();
            }

        }
    }

    public void DoAMaterialColorChange()
    {

        // The current colour is read back on each step, so a change made elsewhere between steps
        // becomes the new starting point.
        if (rend.materials[0].HasProperty("_TintColor"))
        {

            savedColor = rend.materials[0].GetColor("_TintColor");
        }
        else if (rend.materials[0].HasProperty("_Color"))
        {
            savedColor = rend.materials[0].color;
        }

        // Each step covers a fixed fraction of the remaining gap: going from black toward white
        // with timePerSwap 0.5, a channel reads 0.5, 0.75, then 0.875. Unity's Color equality
        // allows a tiny tolerance, so this approach eventually counts as arrived; timePerSwap 1
        // arrives in one step and 0 never does.
        savedColor = Color.Lerp(savedColor, Colors[index], timePerSwap);

        if (rend.materials[0].HasProperty("_TintColor"))
        {
            rend.materials[0].SetColor("_TintColor", savedColor);
        }
        else if (rend.materials[0].HasProperty("_Color"))
        {
            rend.materials[0].color = savedColor;

            // color en missile, causa:  _TintColor, no existe en el shader del missile, por eso se instala otro, arriba.
        }

        // _TintColor is written on every step as well, whichever property was updated above.
        rend.materials[0].SetColor("_TintColor", savedColor);

        if (savedColor == Colors[index])
        {
            index++;
        }

        if (index == Colors.Count && loop)
        {
            index = 0;
        }
        else if (index == Colors.Count && !loop)
        {
            Off();
            if (OnColorChangeFinished != null)
            {
                OnColorChangeFinished();
            }
            fadding = false;
        }

    }

    public void StartSpriteSwap()
    {
        // The sprite's colour at this moment becomes both the start of the fade and offColor.
        savedColor = spriteRend.color;
        offColor = spriteRend.color;
        fadding = true;
    }

    private void DoASpriteRendererColorChange()
    {

        savedColor = Color.Lerp(savedColor, Colors[index], timePerSwap);
        spriteRend.color = savedColor;

        if (savedColor == Colors[index])
        {
            index++;
        }

        if (index == Colors.Count && loop)
        {
            index = 0;
        }
        else if (index == Colors.Count && !loop)
        {
            Off();
            if (OnColorChangeFinished != null)
            {
                OnColorChangeFinished();
            }
            fadding = false;
        }
    }

    /// <summary>
    /// Material only: requires rend and a non-empty Colors list.
    /// </summary>
    public void Reset()
    {
        rend.materials[0].SetColor("_TintColor", Colors[0]);
        savedColor = rend.materials[0].GetColor("_TintColor");
        index = 0;
        fadding = false;
    }

    public void Off()
    {

        if (rend != null)
        {

            rend.materials[0].SetColor("_TintColor", offColor);
            savedColor = rend.materials[0].GetColor("_TintColor");
            index = 0;
        }
        else if (spriteRend != null)
        {
            // For a sprite only the index rewinds; its colour stays where the fade left it.
            index = 0;
        }
    }
}
