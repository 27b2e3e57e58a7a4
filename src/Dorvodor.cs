/*
 * Bridges to Android Java helpers for a writable folder, native image sharing and the external
 * write permission. Each call looks up the current Unity activity through UnityPlayer and passes
 * it to a static Java method or constructor. RequestWritePermission parks its callbacks in two
 * static Action fields before it hands off to a Java permission requester.
 */
using System;
using UnityEngine;

/// <summary>
/// Static wrapper over Java helper classes reached through Unity's Android bridge; every call
/// except the non-Android branch of GetFolderToWrite needs an Android runtime.
/// </summary>
public class Dorvodor
{
	private static string instagramClassName = "com.rentevio.dorvodor.share.InstagramShare";
	private static string utilsClassName = "com.rentevio.dorvodor.share.Utils";
	private static string simpleShareClassName = "com.rentevio.dorvodor.share.SimpleShare";

	/// <summary>
	/// These hold the latest callbacks passed to RequestWritePermission; nothing in this class
	/// invokes them.
	/// </summary>
	public static Action onPermissionGranted;
	public static Action onPermissionRejected;

	public static string GetFolderToWrite ()
	{
		// Every platform but Android gets the persistent data path; only Android takes the Java
		// branch.
		if (Application.platform != RuntimePlatform.Android) {
			return Application.persistentDataPath;
		} else {
			AndroidJavaClass utils = new AndroidJavaClass (utilsClassName);
			// The Java side receives the current activity, chooses the folder, and its answer is
			// returned as is.
			string folder = utils.CallStatic<string> ("GetFolderToWrite", GetAndroidActivity());
			return folder;

		}
	}
		
	public static void SimpleShareDataImageNative (string pathToScreenshot, string tittle, string text)
	{
		AndroidJavaClass simpleShare = new AndroidJavaClass (simpleShareClassName);
		simpleShare.CallStatic ("SimpleShareDataImageNative",pathToScreenshot,tittle,text,GetAndroidActivity());
	}

	public static bool RequestWritePermission (Action onGranted, Action onRejected)
	{
		
		if(HasWritePermission() == false)
		{
			Debug.Log("Permission Using Fragment");
			// A later request overwrites these, so only the latest pair is kept.
			onPermissionGranted = onGranted;
			onPermissionRejected = onRejected;

			AndroidJavaObject activity = GetAndroidActivity();
			// The requester is built on the Android UI thread, and this method returns before the
			// user answers.
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				AndroidJavaObject permissionRequester = new AndroidJavaObject("com.zombieinfection.utilities.permission.PermissionRequester", new object[] { activity });
			}));
		}
		else
		{
			Debug.Log("Permission Using Function");
			// With permission already held, the callback runs at once; a null onGranted would
			// throw here.
			onGranted();
		}
		// False is returned on both paths, so the result says nothing about the permission.
		return false;
	}

	public static bool HasWritePermission()
	{
		AndroidJavaClass utils = new AndroidJavaClass ("com.zombieinfection.utilities.Utils");
		return utils.CallStatic<bool> ("HasWriteExternalPermission", GetAndroidActivity());
	}

	private static AndroidJavaObject GetAndroidActivity ()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		return currentActivity;
	}
}
