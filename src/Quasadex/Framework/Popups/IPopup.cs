/*
 * Minimal popup contract, made up only of the Show and Hide methods.
 */
namespace Quasadex.Framework.Popups
{
	public interface IPopup 
	{

		void Show();

		void Hide();
	}
}
