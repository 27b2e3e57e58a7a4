/*
 * Builds the settings scene around a SceneController that holds the music, sound controller,
 * sample sound, click sound and two volume sliders. Every button is made through SettingsButton,
 * so the click sound is bound before the button's own action. The consent popup is built with
 * false and handed to the controller, whose open and close handlers are on the revoke and popup
 * buttons.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>Music and sound sliders, back, the privacy policy and the consent popup.</summary>
    public static void Settings()
    {
        SceneController controller = Add<SceneController>(Obj("SceneController"));
        GameObject sounds = Obj("SoundController");
        // The sound controller gets 3 audio source instances.
        Add<SoundController>(sounds, s => s.AudioSourceInstances = 3);
        AudioSource music = Audio(Obj("Music"), "SettingsMusic", 60f);
        music.loop = true;
        controller.Delay = 0.5f;
        controller.sound = Clip("SampleSound", 0.3f);
        controller.soundController = sounds;
        controller.musicVolume = music;
        controller.buttonVolume = Audio(Obj("ButtonSound"), "Click", 0.2f);
        controller.M = SettingsSlider("MusicSlider", controller.OnValueChangeMusic);
        controller.S = SettingsSlider("SoundSlider", controller.OnValueChangeSound);

        // Back runs OnGtfo first, then the SceneLoad's ChangeScene to the main menu, in the order
        // the listeners are added.
        Button backButton = SettingsButton("ButtonBack", null, controller, controller.OnGtfo);
        SceneLoad back = Add<SceneLoad>(backButton.gameObject, l => l.WhatSceneDoYouWantToGo = SceneNames.MainMenu);
        backButton.onClick.AddListener(back.ChangeScene);

        RevokeConsentUIController revoke = Add<RevokeConsentUIController>(Obj("RevokeConsentUI"));
        revoke.BtnPrivacyPolicy = SettingsButton("ButtonPrivacyPolicy", null, controller, controller.GoToPrivacyPolicy);
        revoke.BtnRevokeConsent = SettingsButton("ButtonRevokeConsent", null, controller, controller.btnOpenGDPRPopup_click);

        // The popup has a null parent and is created with false; GdpPopup holds it for the open
        // and close handlers.
        GameObject popup = Ui("GdprPopup", null, false);
        Txt("GdprPopupText", popup, "Revoking your consent closes the game; it will ask again on the next start.");
        SettingsButton("ButtonRevoke", popup, controller, controller.btnRevokeConsent_click);
        SettingsButton("ButtonClose", popup, controller, controller.btnCloseGDPRPopup_click);
        controller.GdpPopup = popup;
    }

    /// <summary>
    /// Makes a slider at value 1 whose change calls onChange.
    /// </summary>
    static Slider SettingsSlider(string name, UnityAction onChange)
    {
        Slider slider = Add<Slider>(Ui(name));
        slider.value = 1f;
        // The new value is dropped, so onChange gets no argument; the controller keeps the sliders
        // in M and S.
        slider.onValueChanged.AddListener(_ => onChange());
        return slider;
    }

    /// <summary>
    /// Makes a button that plays the controller's click sound and then runs onClick.
    /// </summary>
    static Button SettingsButton(string name, GameObject parent, SceneController controller, UnityAction onClick)
    {
        // controller must not be null, since its PlayButtonSound is read here.
        Button button = Btn(name, parent, controller.PlayButtonSound);
        button.onClick.AddListener(onClick);
        return button;
    }
}
