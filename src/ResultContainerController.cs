/*
 * Base for end-of-level result panels. The Continue and Share buttons call whatever actions other
 * code assigns, and do nothing while those actions are null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class ResultContainerController : MonoBehaviour
{
    public ExperienceBarController ExperienceBar;
    public Text txtKills;

    public Action OnBtnContinueClicked;
    public Action OnBtnShare;

    public void btnContinue_clicked()
    {
        if(OnBtnContinueClicked != null)
        {
            OnBtnContinueClicked.Invoke();
        }
    }
    public void btnShare_clicked()
    {
        if (OnBtnShare != null)
        {
            OnBtnShare.Invoke();
        }
    }
}
