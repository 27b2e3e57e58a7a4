/*
 * Shows the combo count, hidden below 2. The first value of 2 or more sets the display state and
 * later ones trigger a bounce, with the text updated each time.
 */
using System;
using UnityEngine;


public class ComboScript : MonoBehaviour {

	public Animator  animator;
	public CounterMultiplexer ComboCounter;
	private bool isVisible;

	 void Start() 
	{
        GameController.Get().OnGameEnd += OnGameEnd;
	}

    void OnGameEnd(object sender, EventArgs e)
    {
        if (animator.isActiveAndEnabled)
        {
            animator.SetBool("display", false);
        }
        isVisible = false;
        gameObject.SetActive(false);
        GameController.Get().OnGameEnd -= OnGameEnd;
    }

    /// <summary>
    /// For combos 1, 2, 3 this hides, shows with text 2, then bounces with text 3.
    /// </summary>
    public void SetCombo(int combo) {
		if (combo<2) {
            // isVisible is updated even when the animator calls are skipped because the animator
            // is inactive.
            if (animator.isActiveAndEnabled) {
                animator.SetBool("display", false);
            }
			isVisible=false;
			} else if (isVisible) {
            if (animator.isActiveAndEnabled) {
                animator.SetTrigger("bounce");
            }
			ComboCounter.SetText(combo.ToString());
		} else {
            if (animator.isActiveAndEnabled) {
                animator.SetBool("display", true);
            }
			isVisible=true;
			ComboCounter.SetText(combo.ToString());
		}
	}

	public void onPlayerDeath(object source, EventArgs args){
		gameObject.SetActive (false);
	}
}
