/*
 * Drives the game from a lost run to the share popup and checks what tapping share does. With
 * write permission, a PNG of the screen is written under DataPath. Its path is then passed to
 * SimpleShare, logged and shown as a preview. With permission refused, nothing is written or
 * shared. Both tests go through OpenShareAfterARun, whose steps must run in order because each tap
 * needs the panel that the step before it opened.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 23: a screenshot of the run's end shared through the phone.</summary>
public class ShareTests : GameTest
{
    string Screenshot => Path.Combine(DataPath, "screenshot.png");

    /// <summary>A run lost at once, its results shown, and the share popup opened from them.</summary>
    void OpenShareAfterARun()
    {
        StartAt("GameScene");
        // A 1000-point hit ends the run at once, and one Engine.Step lets the continue offer
        // appear so it can be cancelled.
        GameController.Get().Player.TakeDamage(Vector2.zero, 1000, WeaponTypes.ZombieAttack);
        Engine.Step();
        Tap("ButtonContinueCancel");
        // The 3.5 seconds of game time let the results screen come up before its share button is
        // tapped.
        Wait(3.5f);
        Tap("ButtonResultShare");
        Assert.True(Find("SharePanelPlayer").activeSelf);
    }

    [Fact]
    public void SharingAfterARunWritesAPngOfTheScreenAndSharesItsPath()
    {
        OpenShareAfterARun();
        Tap("ButtonShare");

        string path = ScreenShootManager.Instance.GetLastScreenshotPath();
        Assert.Equal(Path.GetFullPath(Screenshot), Path.GetFullPath(path));
        byte[] png = File.ReadAllBytes(path);
        // The file's first 16 bytes must equal this fixed table exactly.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }, png[..16]);
        // The two big-endian 32-bit values at offsets 16 and 20 must equal Screen.width and
        // Screen.height, so the image has the screen's size.
        Assert.Equal((Screen.width, Screen.height), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
        Assert.Equal(new[] { path }, SimpleShare.Shares);
        Assert.Contains("Took screenshot to: " + path, Engine.Log);
        Assert.True(Find("ButtonShare").activeSelf && Find("ButtonShareBack").activeSelf);
        Assert.True(Find("PanelScreenshot").activeSelf);
        Assert.Equal(ScreenShootManager.Instance.getScreenshotTaked(), Find<Image>("ScreenshotPreview").sprite.texture);
    }

    [Fact]
    public void ARefusedPermissionTakesAndSharesNothing()
    {
        OpenShareAfterARun();
        // The refusal is set only after the popup is open, so only the share tap meets it. The
        // extra step lets the permission answer come back before the checks.
        Utils.RefuseWritePermission = true;
        Tap("ButtonShare");
        Engine.Step();

        Assert.False(File.Exists(Screenshot));
        Assert.Empty(SimpleShare.Shares);
        Assert.Contains("Permission Using Fragment", Engine.Log);
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error")); // the answer reached the game
        Assert.True(Find("ButtonShare").activeSelf);
    }
}
