/*
 * Checks the first-launch consent screen: the game stays on Gdpr until the player accepts, the
 * privacy link only opens one URL, and after a restart the game skips straight to the services
 * scene.
 */
using UnityEngine;
using Xunit;

public class ConsentTests : GameTest
{
    [Fact]
    public void ConsentIsAskedUntilAcceptedThenSkipped()
    {
        Start();
        Wait(1);
        Assert.Equal("Gdpr", Scene);
        Assert.True(Find("GdprPopup").activeSelf);

        Tap("ButtonPrivacyPolicy");
        Assert.Single(Application.OpenedUrls);
        Assert.Equal("Gdpr", Scene);

        Tap("ButtonAccept");
        Assert.Equal("FirstLoadingServices", Scene);
        Assert.True(ActivityHandler.IsConsentAccepted());

        Restart();
        Start();
        Engine.Step();
        Assert.Equal("FirstLoadingServices", Scene);
    }
}
