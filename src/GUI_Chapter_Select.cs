/*
 * Handles a chapter button on the title screen. Start rescales its GUITexture from an 870x490
 * layout to the current screen. A mouse press or a touch starting on it runs DoAction, which hides
 * every chapter button, flies the camera, plays the outcut transition, fades out the menu music
 * and then loads scene 3.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

[System.Serializable]
public class GUI_Chapter_Select : MonoBehaviour
{
	public Texture normalButton;
	public Texture pressedButton;
	public int chapter = 1;
	public int distanceFromRight = 100;
	public int distanceFromBottom = 100;
	
	public void OnMouseDown()
	{
		StartCoroutine(DoAction());
	}

	public void OnMouseUp()
	{}
	
	public void Start()
	{
		// Layout was designed for 870x490: on a 1740x980 screen both factors are 2, so a 100 pixel
		// wide inset becomes 200.
		float refx = Screen.width / 870f;
		float refy = Screen.height / 490f;
		
		float xValue = gameObject.guiTexture.pixelInset.width * refx;
		Rect inset = gameObject.guiTexture.pixelInset;
		inset.width = xValue;
		gameObject.guiTexture.pixelInset = inset;
		
		float yValue = gameObject.guiTexture.pixelInset.height * refy;
		inset = gameObject.guiTexture.pixelInset;
		inset.height = yValue;
		gameObject.guiTexture.pixelInset = inset;
		
		float xValue2 = gameObject.guiTexture.pixelInset.x * refx;
		inset = gameObject.guiTexture.pixelInset;
		inset.x = xValue2;
		gameObject.guiTexture.pixelInset = inset;
		
		float yValue2 = gameObject.guiTexture.pixelInset.y * refy;
		inset = gameObject.guiTexture.pixelInset;
		inset.y = yValue2;
		gameObject.guiTexture.pixelInset = inset;
	}

	public void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if (guiTexture.HitTest(Input.GetTouch(0).position))
				{
					StartCoroutine(DoAction());
				}
			}
		}
	}

	/// <summary>
	/// Only the first touch is checked, and only on the frame it begins.
	/// </summary>
	public IEnumerator DoAction()
	{
		// Hiding every tagged chapter button stops further presses while the transition runs.
		GameObject[] chapters = GameObject.FindGameObjectsWithTag("ChapterBlock");
		foreach (GameObject chap in chapters)
		{
			((GUITexture)chap.GetComponent(typeof(GUITexture))).enabled = false;
		}

		HOTween.To(Camera.mainCamera.transform, 2.0f, "rotation", new Vector3(33.4f, 330.6f, 0));
		HOTween.To(Camera.mainCamera.transform, 2.0f, "position", new Vector3(2.104626f, -1.180995f, 3.979333f));
		
		// The outcut starts 1.5 seconds into the 2 second camera tween.
		yield return new WaitForSeconds(1.5f);
		
		GameObject go = GameObject.Find("CrownOutcut");
		GUI_Outcut script = (GUI_Outcut)go.GetComponent(typeof(GUI_Outcut));
		StartCoroutine(script.Activate());

		int i;
		if (GameObject.Find("MenuMusicLoaded"))
		{
			// Ten steps of times 0.8, 0.1 seconds apart, leave about 0.107 of the volume before
			// the object is destroyed.
			for (i = 10; i > 0; i--)
			{
				GameObject.Find("MenuMusicLoaded").audio.volume = GameObject.Find("MenuMusicLoaded").audio.volume * 0.8f;
				yield return new WaitForSeconds(0.1f);
			}
			Destroy(GameObject.Find("MenuMusicLoaded"));
		}
		
		yield return new WaitForSeconds(2);
		
		// This wait plus the earlier ones puts the scene load about 4.5 seconds after the press,
		// or 3.5 without menu music.
		Application.LoadLevel(3);
	}
}
