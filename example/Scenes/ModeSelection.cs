using UnityEngine;
using static Kit;

public static partial class Scenes
{
    /// <summary>Endless or story: chosen at once when the remote configuration allows one mode, else by a tap.</summary>
    public static void ModeSelection()
    {
        MainCamera();
        GameObject canvas = Ui("Canvas");
        ModeSelectionUIController controller = Add<ModeSelectionUIController>(canvas);
        controller.SceneToLoad = "MainMenu";
        Btn("ButtonEndless", canvas, controller.btnEndless_click);
        Btn("ButtonStory", canvas, controller.btnStory_click);
    }
}
