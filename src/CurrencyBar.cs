/*
 * Displays the player's brains and diamonds from SaveData and reacts when they change. Start seeds
 * the cached values and texts, and hides the shop button on the ShopIAP and GameScene scenes
 * unless ForceShowBtnShopIAP is set. FixedUpdate polls SaveData on every tick; when a value
 * differs from its cached copy, it updates the text and plays the coin or diamond effects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CurrencyBar : MonoBehaviour
{
    public Text txtCoins;
    public Text txtDiamonds;
    public AudioClip sndCoins;
    public ParticleSystem ParticleCoins;
    public ParticleSystem ParticleDiamonds;
    public Animator animatorCoins;
    public bool ForceShowBtnShopIAP;
    public Button btnShop;
    private int _lastCoins;
    private int _lastDiamonds;

    // Use this for initialization
    void Start()
    {
        // Caching the starting balances here keeps the first FixedUpdate from treating them as a
        // change and playing the effects.
        _lastCoins = SaveData.Instance.Data.brains;
        _lastDiamonds = SaveData.Instance.Data.diamonds;
        txtCoins.text = SaveData.Instance.Data.brains.ToString();
        txtDiamonds.text = SaveData.Instance.Data.diamonds.ToString();
        var list = new ArrayList();
        list.Add("ShopIAP");
        list.Add("GameScene");
        var show = !list.Contains(CustomSceneController.Instance.CurrentSceneName) || ForceShowBtnShopIAP;
        btnShop.gameObject.SetActive(show);
    }

    void FixedUpdate()
    {
        if (SaveData.Instance != null)
        {
            if (txtCoins != null && SaveData.Instance.Data.brains != _lastCoins)
            {
                _lastCoins = SaveData.Instance.Data.brains;
                // Calling Stop before Play restarts the coin burst from the beginning when a new
                // change arrives while the previous burst is still playing.
                ParticleCoins.Stop();
                ParticleCoins.Play();
                animatorCoins.SetTrigger("Animate");
                txtCoins.text = SaveData.Instance.Data.brains.ToString();
            }
            if (txtDiamonds != null && SaveData.Instance.Data.diamonds != _lastDiamonds)
            {
                _lastDiamonds = SaveData.Instance.Data.diamonds;
                ParticleDiamonds.Play();
                txtDiamonds.text = SaveData.Instance.Data.diamonds.ToString();
            }
        }
    }

    public void ShowBtnShopIAP(bool show)
    {
        btnShop.gameObject.SetActive(show);
    }

    public void BtnShop_Click()
    {
        SceneManager.LoadScene("ShopIAP");
    }
}
