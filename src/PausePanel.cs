/*
 * A pause popup that adds no members to SimplePopup.
 */
using Quasadex.Framework.Popups;
using UnityEngine;
using UnityEngine.UI;
using GameScripts.Utilities;

public class PausePanel : SimplePopup
{
}
