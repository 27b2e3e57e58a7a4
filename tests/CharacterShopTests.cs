/*
 * Drives the main menu's character shop by taps and checks the character cards against the save.
 * OpenCharacterTab starts the services, lets a test edit the player's data, then loads the menu
 * and opens the tab, so the cards are built from the edited values. One test checks that only the
 * card's own serial unlocks its character, in any letter case, and that the unlock survives a
 * restart. The other checks the lock shown on each card and how its stat boxes fill.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 13: the character cards, and unlocking a character with its code.</summary>
public class CharacterShopTests : GameTest
{
    /// <summary>The shop's character tab, opened as the main menu opens it, after the player's data is set.</summary>
    BuyCharacter[] OpenCharacterTab(Action setup = null)
    {
        StartServices();
        // The setup runs between StartServices and the scene load, so anything it changes in the
        // save is already in place when the cards are built.
        setup?.Invoke();
        Application.LoadLevel("MainMenu");
        Engine.Step();
        Tap("ButtonShopCharacters");
        Wait(1.1f);
        return Find("CharacterContent").GetComponentsInChildren<BuyCharacter>();
    }

    void EnterCode(string code)
    {
        Find<InputField>("CodeInput").text = code;
        Tap("ButtonEnter");
    }

    [Fact]
    public void AWrongCodeIsRefusedAndTheCardsOwnSerialInAnyCaseUnlocksIt()
    {
        // Index 1 is the card the test checks through unlockedCharacters[1] and expects to be
        // named Zombie.
        BuyCharacter zombie = OpenCharacterTab()[1];
        Tap("PurchaseButton");
        Assert.True(Find("CodePanelPopUp").activeSelf);
        AudioSource music = MenuLoader.Get().music;

        // The code "zombie" must not match the card's serial, because the test expects it to raise
        // the error popup and leave index 1 locked.
        EnterCode("zombie");
        Assert.True(Find("ErrorPopUp").activeSelf);
        Assert.False(SaveData.Instance.Data.unlockedCharacters[1]);
        Assert.True(zombie.LockGo.activeSelf);
        Tap("ButtonErrorOk");

        // The upper-cased serial checks that codes are compared without regard to letter case.
        EnterCode(zombie.cStats.serial.ToUpper());
        Assert.True(SaveData.Instance.Data.unlockedCharacters[1]);
        Assert.False(zombie.LockGo.activeSelf || zombie.purchaseButton.activeSelf);
        Assert.Equal(("Zombie", "zombie"), (Find<Text>("UnlockedName").text, Find<SkeletonAnimation>("Character").skeleton.skin.name));
        Assert.Equal("Code", Find<Text>("CodeText").text);
        // The menu music is expected to stop while the unlock plays and to be back after 3.1
        // seconds of game time.
        Assert.False(music.isPlaying);
        Wait(3.1f);
        Assert.True(music.isPlaying);

        Key(KeyCode.Escape);
        Assert.False(MenuLoader.Get().congratulationPopup.activeSelf);
        // The unlock is checked again after Restart and a fresh StartServices, so it must have
        // been saved and not only held in memory.
        Restart();
        StartServices();
        Assert.True(SaveData.Instance.Data.unlockedCharacters[1]);
    }

    [Fact]
    public void CardsShowTheSavedLockAndStatBoxesCappedAtFive()
    {
        BuyCharacter[] cards = OpenCharacterTab(() =>
        {
            // Character 2 is unlocked in the save, and character 1's attack is set to 9, well
            // above the five boxes a card shows.
            SaveData.Instance.Data.unlockedCharacters[2] = true;
            CharacterController.Instance.GetStats(1).attack = 9;
        });
        // Counts the Rectangles under the panel, at any depth, whose filled flag is set.
        static int Filled(GameObject panel) => panel.GetComponentsInChildren<Rectangles>().Count(r => r.filled);

        // Card 0 is open from the start, card 1 is locked, and card 2 is open because the setup
        // unlocked it.
        Assert.Equal(new[] { false, true, false }, cards.Take(3).Select(c => c.LockGo.activeSelf || c.purchaseButton.activeSelf));
        Assert.Equal(Color.grey, cards[1].GetComponent<Image>().color);
        Assert.Equal(Color.white, cards[2].GetComponent<Image>().color);
        // Attack 9 fills all five boxes and no more; speed 2 and resistance 3 are character 1's
        // stats, which the setup leaves unchanged.
        Assert.Equal((5, 2, 3), (Filled(cards[1].CubesPanelAttack), Filled(cards[1].CubesPanelSpeed), Filled(cards[1].CubesPanelResistance)));
        Assert.Equal(5, cards[1].CubesPanelAttack.transform.childCount);
        Assert.Equal("momia", cards[2].skeleton.skeleton.skin.name);
    }
}
