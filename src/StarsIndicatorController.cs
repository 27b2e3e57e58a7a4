using UnityEngine;

/// <summary>
/// Shows the first cantStars of its stars and hides the rest.
/// </summary>
public class StarsIndicatorController : MonoBehaviour
{
    public GameObject[] stars;

    public void SetCantStars(int cantStars)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < cantStars);
        }
    }
}
