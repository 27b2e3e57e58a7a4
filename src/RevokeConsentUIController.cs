/*
 * Outside the EU, hides the revoke-consent button and moves the privacy-policy button into its
 * spot, so no gap is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevokeConsentUIController : MonoBehaviour {
	public Button BtnRevokeConsent;
	public Button BtnPrivacyPolicy;

	// Use this for initialization
	void Start () {
		if (!ActivityHandler.isInEU ()) {
			var rootRT = BtnPrivacyPolicy.GetComponent<RectTransform> ();
			rootRT.transform.localPosition = BtnRevokeConsent.GetComponent<RectTransform> ().transform.localPosition;

			BtnRevokeConsent.gameObject.SetActive (false);
		}
	}
}
