using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent singleton that captures the screen to a PNG, keeps the texture for a preview panel
/// and reports success through callbacks.
/// </summary>
public class ScreenShootManager : MonoBehaviour
{
	public Text textMessageDebug;
	public GameObject panelToShowScreenshot;

	public Image imgInPanelScreenshot;

	public delegate void OnPostScreenshotTaked (bool screenshotTaked);
	public delegate void OnPreScreenshotTake();

	public static ScreenShootManager Instance;

	private string lastScreenshootPath;
	private Texture2D screenshotTexture;

	public String screenshootNamePrefix = "screenshot";

	public event OnPostScreenshotTaked onScreenshotTaked;
	public event OnPreScreenshotTake onPreScreenshotTake;

	public void Awake ()
	{
		if (panelToShowScreenshot != null) {
			panelToShowScreenshot.SetActive (false);
		}

		// Singleton creation and manteinacne
		if (Instance == null)
		{
			// The first instance survives scene loads; later copies destroy themselves in Awake.
			DontDestroyOnLoad(gameObject);
			Instance = this;

		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	public string GetLastScreenshotPath(){
		return lastScreenshootPath;
	}

	/**
	 * Public function to trigger by a button to take a screenshot of the actual view.
	 */
	public void TakeScreenShootButtonClicked (OnPreScreenshotTake onPreScreenshotTake, OnPostScreenshotTaked onScreenshotTaked)
	{
		// Just to inform the screen..
		if (textMessageDebug != null) {
			// Appends without a separator, so repeated clicks keep growing the debug text.
			textMessageDebug.text += "Screenshot Button Clicked!!";
		} else {
			Debug.LogError("LOG: textMessage is null!");
		}

		// Call & agregation of callbacks to be invocked in child coroutines
		this.onScreenshotTaked = onScreenshotTaked;
		// Assigning replaces any earlier subscribers, so only the callbacks of the latest click
		// fire.
		this.onPreScreenshotTake = onPreScreenshotTake;

		// Invoke the callback before take a screenshot
		if (onPreScreenshotTake != null){
			onPreScreenshotTake();
		}

		// Execution of the screenshot process..
		StartCoroutine(takeScreenshootHardWay());

	}


	/// <summary>
	/// Runs as a coroutine; callers get the result through onScreenshotTaked, not the return.
	/// </summary>
	public IEnumerator takeScreenshootHardWay () {

		// ReadPixels must run after rendering finishes, otherwise the frame buffer is incomplete.
		yield return new WaitForEndOfFrame();

		// Destruction of last pic taked.
		if (screenshotTexture != null) {
			// Destroying old texture.
			Destroy(screenshotTexture);
		}

		// Getting the folder of the current platform (android/ios)
		string folder = Dorvodor.GetFolderToWrite ();

		// Check if the path to write the screenshot isnt empty
		if (folder != string.Empty) {

			// Getting the zone to take the pic.
			Rect screenPart = new Rect (0, 0, Screen.width, Screen.height);

			// Convert the screenshot Camera texture in a Texture 2D
			screenshotTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			// Copies the whole screen from the bottom-left origin; the texture is sized to match,
			// so its size changes with the screen.
			screenshotTexture.ReadPixels (screenPart, 0, 0, false);
			// Apply uploads the pixels to the GPU so the preview sprite shows them.
			screenshotTexture.Apply ();

			// Converting the Texture to PNG..
			byte[] screenShotToBytes = screenshotTexture.EncodeToPNG ();

			// Preparing the names..
			string fileName = screenshootNamePrefix +".png";
			// The file name is fixed, so each capture overwrites the previous file.
			string pathToScreenShot = folder + "/" + fileName;
			lastScreenshootPath = pathToScreenShot;

			// Writting the png file to the android after containig the png stream in a byte array..
			File.WriteAllBytes (pathToScreenShot, screenShotToBytes);
			Debug.Log (String.Format ("Took screenshot to: {0}", pathToScreenShot));

			// Giving the texture to the sprite.
			if (panelToShowScreenshot != null) {
				panelToShowScreenshot.SetActive(true);
			}
			// The sprite wraps the same texture, so destroying it on the next capture also blanks
			// this sprite.
			Sprite screenShootSprite = Sprite.Create (screenshotTexture, new Rect (0, 0, Screen.width, Screen.height), new Vector2 (0, 0));
			if (imgInPanelScreenshot != null){
				imgInPanelScreenshot.sprite = screenShootSprite;
			}

			if (onScreenshotTaked != null) {
				onScreenshotTaked(true);
			}
		} else if (onScreenshotTaked != null) {
			// Failure is reported only when the folder is empty.
			onScreenshotTaked(false);
		}

	}
		

	public Texture2D getScreenshotTaked ()
	{
		return screenshotTexture;
	}

	private void setScreenshotTaked (Texture2D txture)
	{
		screenshotTexture = txture;
	}

	void OnDestroy ()
	{
		//Destroying old texture.
		Destroy (screenshotTexture);
		Debug.Log ("ScreenshotManager.OnDestroy()");
	}

}
