/*
 * Starts the game from the menu button: on a mouse press or touch it shows the pressed texture,
 * runs the outcut transition on CrownOutcut, then loads scene 1 after 2 seconds.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GUI_Menu_PlayGame : MonoBehaviour
{
	public Texture normalButton;
	public Texture pressedButton;
	
	public void OnMouseDown() {
		gameObject.guiTexture.texture = pressedButton;
		StartCoroutine(DoAction());
	}

	public void OnMouseUp() {
		gameObject.guiTexture.texture = normalButton;
	}
	
	public void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// Only touch 0 is checked, and only on the frame it begins.
				if (guiTexture.HitTest(Input.GetTouch(0).position))
				{
					gameObject.guiTexture.texture = pressedButton;
					StartCoroutine(DoAction());
				}
			}
		}
		
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if (guiTexture.HitTest(Input.GetTouch(0).position))
				{
					gameObject.guiTexture.texture = normalButton;
				}
			}
		}
	}

	public IEnumerator DoAction()
	{
		GameObject go = GameObject.Find("CrownOutcut");
		GUI_Outcut script = (GUI_Outcut)go.GetComponent(typeof(GUI_Outcut));
		StartCoroutine(script.Activate());
		
		// The outcut's own sequence lasts 0.5 seconds, so the loading screen is up well before
		// this load.
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel(1);
	}
}
