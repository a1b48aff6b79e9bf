/*
 * Plays the screen transition: sound, a centred texture shrinking to nothing, then switching on
 * the loading screen.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

[System.Serializable]
public class GUI_Outcut : MonoBehaviour
{
	public IEnumerator Activate()
	{
		((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Play();
		
		// Centres the texture horizontally: a 2000 pixel texture on a 1000 pixel screen gets x =
		// -500.
		float xValue = (gameObject.guiTexture.pixelInset.width - Screen.width) / 2 * -1;
		Rect inset = gameObject.guiTexture.pixelInset;
		inset.x = xValue;
		gameObject.guiTexture.pixelInset = inset;
		
		float yValue = (Screen.height * 1.5f) * -1;
		inset = gameObject.guiTexture.pixelInset;
		inset.y = yValue;
		gameObject.guiTexture.pixelInset = inset;
		
		((GUITexture)gameObject.GetComponent(typeof(GUITexture))).enabled = true;
		
		// The scale tween and the 0.5 second wait have the same length, so the loading screen
		// appears as the shrink ends.
		HOTween.To(gameObject.transform, .5f, "localScale", new Vector3(0, 0, 0));
		
		yield return new WaitForSeconds(.5f);
		
		GameObject go = GameObject.Find("LoadingScreen");
		GUI_Loading script = (GUI_Loading)go.GetComponent(typeof(GUI_Loading));
		script.enabled = true;
	}
}
