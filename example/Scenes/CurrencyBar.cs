using UnityEngine;
using static Kit;

public static partial class Scenes
{
    /// <summary>The currency bar of every scene that shows it: brains and diamonds, their effects, the in-app shop button.</summary>
    static CurrencyBar CurrencyBarObject(GameObject parent)
    {
        GameObject go = Ui("CurrencyBar", parent);
        return Add<CurrencyBar>(go, bar =>
        {
            bar.txtCoins = Txt("TxtBrains", go);
            bar.txtDiamonds = Txt("TxtDiamonds", go);
            bar.sndCoins = Clip("Coins");
            bar.ParticleCoins = Add<ParticleSystem>(Obj("ParticleBrains", go));
            bar.ParticleDiamonds = Add<ParticleSystem>(Obj("ParticleDiamonds", go));
            bar.animatorCoins = Add<Animator>(bar.txtCoins.gameObject);
            bar.btnShop = Btn("ButtonShopIAP", go, bar.BtnShop_Click);
        });
    }
}
