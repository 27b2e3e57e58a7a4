/*
 * Binds a slider to the sound controller. Start loads the current sfx or music volume, depending
 * on isASoundSlider, and the two handlers push the slider value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderValueSender : MonoBehaviour
{
    public Slider slide;
    public bool isASoundSlider;
    void Start()
    {
       
        if (isASoundSlider)
        {
            slide.value = GameController.Get().SoundController.SfxVolume;

        }
        else
        {
            slide.value = GameController.Get().SoundController.MusicVolume;
            
        }
    }

    public void AdjustSound()
    {
        // Values under 0.1 snap to zero, so 0.05 sends 0, while 0.1 is sent unchanged.
        if (slide.value < 0.1)
        {
            slide.value = 0;
        }
        GameController.Get().SoundController.AdjustSound(slide.value);
    }


    public void AdjustMusic()
    {
        if (slide.value < 0.1)
        {
            slide.value = 0;
        }
        GameController.Get().SoundController.AdjustMusic(slide.value);
    }
}
