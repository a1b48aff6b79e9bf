/*
 * Starts an analytics session and the quality step at startup; GoToMenu loads "Main_Menu", and
 * SetQualityLevel applies a level including expensive changes.
 */
using UnityEngine;

public class PreloadScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);   
		DecideQuality();
	}

	public void GoToMenu()
	{
		Application.LoadLevel("Main_Menu");
	}
	
	public void DecideQuality()
	{
	}

	public void SetQualityLevel (int quality)
	{
		QualitySettings.SetQualityLevel (quality, true);
	}
}
