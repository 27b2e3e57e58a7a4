/*
 * Scales and tints a health bar fill from the player's damage and heal events, reading health as a
 * percentage.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public PlayerBehaviour Player;
    public UnityEngine.CanvasRenderer Fill;
    Vector3 fillScale;
    Vector3 tempVec3 = new Vector3();

    private void Start()
    {
        Player.OnDamageTaken += ReduceHealthBar;
        Player.OnHealed += IncrementHealthBar;
        // Keeps the original scale, so each update scales from it rather than from the last shown
        // size.
        fillScale = Fill.transform.localScale;
    }

    void ReduceHealthBar(object source, HealthEventArgs args)
    {
        // At 30 health, the x scale is 0.3 of the original and the color is 70 percent of the way
        // from green to red; IncrementHealthBar gives the same color for the same health.
        Fill.SetColor(Color.Lerp(Color.green, Color.red, 1 - (args.health * 0.01f)));
        tempVec3.Set(fillScale.x * (args.health * 0.01f), 1, 1);
        Fill.transform.localScale = tempVec3;
    }

    void IncrementHealthBar(object source, HealthEventArgs args)
    {
        Fill.SetColor(Color.Lerp(Color.red, Color.green, args.health * 0.01f));
        tempVec3.Set(fillScale.x * (args.health * 0.01f), 1, 1);
        Fill.transform.localScale = tempVec3;
    }
}
