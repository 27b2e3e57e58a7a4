/*
 * Checks the main menu's FeaturedCharacter Spine skeleton: it takes skin 1 from the save, its eye
 * attachment cycles on its own, and the right carousel button changes the skin.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class SkeletonTests : GameTest
{
    [Fact]
    public void TheFeaturedCharacterTakesTheSavedSkinBlinksAndChangesSkinFromTheCarousel()
    {
        StartServices();
        SaveData.Instance.Data.skin = 1;
        Application.LoadLevel("MainMenu");
        Engine.Step();
        Engine.Step();
        Spine.Skeleton skeleton = Find<SkeletonAnimation>("FeaturedCharacter").skeleton;
        Assert.Equal("zombie", skeleton.skin.name);

        var eyes = new List<string>();
        // Only changes of the ojo attachment are recorded over 200 steps, so the first four
        // entries show one full blink however long each frame lasts.
        for (int i = 0; i < 200; i++)
        {
            Engine.Step();
            if (eyes.LastOrDefault() != skeleton.attachments["ojo"]) eyes.Add(skeleton.attachments["ojo"]);
        }
        Assert.Equal(new[] { "ojo abierto", "ojo medio", "ojo cerrado", "ojo abierto" }, eyes.Take(4));

        Tap("ButtonRight");
        Assert.Equal("momia", skeleton.skin.name);
    }
}
