/*
 * Turns UI button callbacks into C# events, raising each with a shared pressed or released
 * argument, or doing nothing with no handler attached. A pickup press is dropped while
 * UIController's pickup button is disabled. Pausing the app releases fire and movement.
 */
using System;
using UnityEngine;

public class UIButtonEvents: MonoBehaviour,IUIButtons
{
	public event EventHandler<ButtonEventArgs> OnLeftButtonPressed;
	public event EventHandler<ButtonEventArgs> OnRightButtonPressed;
	public event EventHandler<ButtonEventArgs> OnFireButtonPressed;
	public event EventHandler<ButtonEventArgs> OnPickupButtonPressed;
	public event EventHandler<ButtonEventArgs> OnAirStrikeButtonPressed;

	/// <summary>
	/// One object each is reused for every raise, so all handlers receive the same instances.
	/// </summary>
	private ButtonEventArgs Pressed = new ButtonEventArgs(true);
	private ButtonEventArgs UnPressed = new ButtonEventArgs(false);
	
	/// <summary>
	/// Air strike has a press only; no release is raised.
	/// </summary>
	public void AirStrikeButtonPressed()
	{
		if (OnAirStrikeButtonPressed != null)
			OnAirStrikeButtonPressed(this, Pressed);
	}

	public void LeftButtonPressed()
	{
		if(OnLeftButtonPressed != null)
			OnLeftButtonPressed(this,Pressed);
	}
	
	public void LeftButtonUnPressed()
	{
		if(OnLeftButtonPressed != null)
			OnLeftButtonPressed(this,UnPressed);
	}
	
	public void RightButtonPressed()
	{
		if(OnRightButtonPressed != null)
			OnRightButtonPressed(this,Pressed);
	}
	
	public void RightButtonUnPressed()
	{
		if(OnRightButtonPressed != null)
			OnRightButtonPressed(this,UnPressed);
	}
	
	public void FireButtonPressed()
	{
		if(OnFireButtonPressed != null)
			OnFireButtonPressed(this,Pressed);
	}

	public void FireButtonUnPressed()
	{
		if(OnFireButtonPressed != null)
			OnFireButtonPressed(this,UnPressed);
	}

	public void PickButtonPressed()
	{
		if (!UIController.Get().PickupButton.IsEnabled)
			return;

		if (OnPickupButtonPressed != null)
		{					
			OnPickupButtonPressed(this,Pressed);
		}
	}
	
	/// <summary>
	/// Releases are not gated by IsEnabled, so a held pickup can still be released.
	/// </summary>
	public void PickButtonUnPressed()
	{
		if(OnPickupButtonPressed != null)
			OnPickupButtonPressed(this,UnPressed);
	}

	private void OnApplicationPause(bool paused)
	{
		// Keeps fire, left and right from staying held after resume; pickup is not released.
		if (paused)
		{
			FireButtonUnPressed();
			LeftButtonUnPressed();
			RightButtonUnPressed();
		}
	}

}
