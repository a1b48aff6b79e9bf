/*
 * Toggles the pause state on Escape or on request, and keeps the pause menu, controls, power-ups,
 * audio, banner ad and level label in step with it. isGamePaused records the current state, and
 * PlayOrPause flips it by reading that flag and running the pause or resume branch. Time.timeScale
 * carries the actual freeze. isOverlayDisplayed, set through OverlayIsOpen, makes Escape do
 * nothing while another overlay is open.
 */
using UnityEngine;

[System.Serializable]
public class GUIPlayPause : MonoBehaviour
{
	public bool isGamePaused = false;
	public Texture playButton;
	public Texture pauseButton;
	public bool isOverlayDisplayed = false;
	
	public void Start()
	{
		isGamePaused = false;
	}
	
	public void Pause()
	{
		// Only pauses a running game: clearing the flag makes PlayOrPause take its pause branch,
		// and a game already at time scale 0 is left alone.
		if (Time.timeScale != 0) {
			isGamePaused = false;
			PlayOrPause();
		}
	}
	
	public void OverlayIsOpen(bool open)
	{
		if (open) isOverlayDisplayed = true;
		else isOverlayDisplayed = false;
	}
	
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape is ignored while an overlay is open, so it cannot pause or resume behind it.
			if (isOverlayDisplayed) return;
			PlayOrPause();
		}
	}

	public void PlayOrPause()
	{
		UISlicedSprite pauseIcon = GameObject.Find("PauseIcon").GetComponent("UISlicedSprite") as UISlicedSprite;

		if (isGamePaused == false)
		{
			// The jump joystick may be absent, so it is looked up and checked first; the other
			// objects found here are used without a check.
			if (GameObject.Find("Joysticks/Jump") != null) GameObject.Find("Joysticks/Jump").SendMessage("DisableControls");
			GameObject.Find("GUINotification").SendMessage("ClearAllNotifications");
			GameObject.Find("PauseGUI").transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("Powerups").SendMessage("IsGamePaused", true);
			// A banner is only created when the stored preference is missing or still "false".
			if (PlayerPrefs.GetString("HasRemovedAds", "false") == "false")
			{
				AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
				AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter);
			}
			pauseIcon.spriteName = "Play_button";
			UILabel levelLabel = GameObject.Find("Pause_LevelName").GetComponent("UILabel") as UILabel;
			// Strips "Level" from the scene name and parses the rest, so a scene named "Level30"
			// gives 30.
			string lvlName = Application.loadedLevelName.Replace("Level", "");
			float lvlFloat = float.Parse(lvlName);
			float displayLvlname = lvlFloat;
			if (lvlFloat < 13) levelLabel.text = "Read Between the Lions\n" + Application.loadedLevelName.Replace("Level", "Level ");
			// Levels run in blocks of 12, each with its own title, and the shown number is
			// relative to the block. For example, 30 falls in 25 to 36, so it displays 30 - 24 = 6
			// under the third title.
			if (lvlFloat > 12 && lvlFloat < 25)
			{
				displayLvlname = lvlFloat - 12;
				levelLabel.text = "A Walk in the Shark\n Level " + displayLvlname;
			}
			if (lvlFloat > 24 && lvlFloat < 37)
			{
				displayLvlname = lvlFloat - 24;
				levelLabel.text = "Car and Feathered\n Level " + displayLvlname;
			}
			if (lvlFloat > 36)
			{
				displayLvlname = lvlFloat - 36;
				levelLabel.text = "Any Fin is Possible\n Level " + displayLvlname;
			}
			// Freezing time scale here also stalls any WaitForSeconds coroutines until resume sets
			// it back to 1.
			Time.timeScale = 0;
			isGamePaused = true;
			AudioListener.pause = true;
		}
		else
		{
			if (GameObject.Find("Joysticks/Jump") != null) GameObject.Find("Joysticks/Jump").SendMessage("EnableControls");
			GameObject.Find("Powerups").SendMessage("IsGamePaused", false);
			Time.timeScale = 1;
			isGamePaused = false;
			AudioListener.pause = false;
			pauseIcon.spriteName = "Pause_button";
			// Moves the pause menu far below the view instead of disabling it.
			GameObject.Find("PauseGUI").transform.localPosition = new Vector3(0, -4000, 0);
			GameObject.Find("Powerups").collider.enabled = true;
			AdMobAndroid.destroyBanner();
		}
	}
}
