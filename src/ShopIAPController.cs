using UnityEngine;
using UnityEngine.UI;

public class ShopIAPController : MonoBehaviour
{
    public ShopIAPController()
    {

    }

    /// <summary>
    /// Hides the ad banner as soon as the shop opens.
    /// </summary>
    void Awake()
    {
        ActivityHandler.HideBanner();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
