using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>The pause menu's music and sound sliders: each moves the game's SoundController through its SliderValueSender.</summary>
    static void GsPauseSliders(GameObject pause)
    {
        foreach (bool sound in new[] { false, true })
        {
            Slider slider = Add<Slider>(Ui(sound ? "SoundSlider" : "MusicSlider", pause));
            SliderValueSender sender = Add<SliderValueSender>(slider.gameObject, s => { s.slide = slider; s.isASoundSlider = sound; });
            slider.onValueChanged.AddListener(_ => { if (sound) sender.AdjustSound(); else sender.AdjustMusic(); });
        }
    }
}
