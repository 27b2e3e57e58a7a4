using UnityEngine;
using static Kit;

public static partial class Scenes
{
    /// <summary>The intro animation with its theme; its end (animationEnded, or LoadNextLevel) moves on.</summary>
    public static void Intro()
    {
        MainCamera();
        IntroManager manager = Add<IntroManager>(Obj("IntroManager"));
        manager.introGO = Obj("Intro", null, false);
        manager.introTheme = Audio(Obj("IntroTheme"), "IntroTheme", 20f);
        manager.goPanelAds = Ui("PanelAds", null, false);
        Txt("PanelAdsText", manager.goPanelAds, "Loading...");
    }
}
