/*
 * Popup shown and hidden by toggling its GameObject, with an optional action fired after each
 * change; IsVisible reads the object's own active flag.
 */
using UnityEngine;
using System;

using Quasadex.Framework.Popups;

namespace Quasadex.Framework.Popups
{
    public class SimplePopup : MonoBehaviour, IPopup
    {
        public System.Action onPopupClosed;
        public System.Action onPopupShowed;

        public bool IsVisible
        {
            get
            {
                return this.gameObject.activeSelf;
            }
        }

        public void Hide()
        {
            // The object is deactivated before onPopupClosed runs, so that handler already sees
            // IsVisible as false.
            this.gameObject.SetActive(false);

            if(onPopupClosed != null)
            {
                onPopupClosed();
            }
        }

        public void Show()
        {
            this.gameObject.SetActive(true);

            if (onPopupShowed != null)
            {
                onPopupShowed();
            }

        }

        public void Show(bool show)
        {
            if (show)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}
