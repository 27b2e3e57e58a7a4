/*
 * Consent gate scene. While ActivityHandler reports EU and no stored consent, the popup stays up;
 * otherwise, or after Accept, FirstLoadingServices is loaded.
 */
using UnityEngine;

public class GdprController : MonoBehaviour {

    public Camera cam;

    public GameObject popup;
    void Start () {

        if (ActivityHandler.isInEU() && !ActivityHandler.IsConsentAccepted()) {
            //consent not set yet
        } else {
            //go to next scene
            popup.SetActive(false);
            cam.backgroundColor = Color.white;
            Application.LoadLevel ("FirstLoadingServices");
        }
       
    }

    public void btnAccept_click() {
        ActivityHandler.AcceptConcent ();
        Application.LoadLevel ("FirstLoadingServices");
    }

    public void btnPrivacyPolicy_click() {
        // Opens the privacy policy page in the device browser.
        Application.OpenURL ("http://studio.example/privacy/privacy-policy.html");
    }
}
