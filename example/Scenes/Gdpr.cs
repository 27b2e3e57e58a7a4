/*
 * Builds the consent scene: a main camera, a GdprController, and a popup whose text and two
 * buttons call the controller's accept and privacy-policy handlers; the controller then gets the
 * camera and the popup.
 */
using UnityEngine;
using static Kit;

public static partial class Scenes
{
    /// <summary>The consent popup: accept, or read the privacy policy.</summary>
    public static void Gdpr()
    {
        Camera cam = MainCamera();
        GdprController controller = Add<GdprController>(Obj("GdprController"));
        GameObject popup = Ui("GdprPopup");
        Txt("GdprText", popup, "We use your data to show you ads and improve the game. Do you accept?");
        Btn("ButtonAccept", popup, controller.btnAccept_click);
        Btn("ButtonPrivacyPolicy", popup, controller.btnPrivacyPolicy_click);
        controller.cam = cam;
        controller.popup = popup;
    }
}
