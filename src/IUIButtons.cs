/*
 * Four button-press events (left, right, fire and air strike), each passing ButtonEventArgs to
 * subscribers.
 */
using System;

public interface IUIButtons
{
    event EventHandler<ButtonEventArgs> OnLeftButtonPressed;
    event EventHandler<ButtonEventArgs> OnRightButtonPressed;
    event EventHandler<ButtonEventArgs> OnFireButtonPressed;
    event EventHandler<ButtonEventArgs> OnAirStrikeButtonPressed;
}
