/*
 * Places a button at a fixed offset from the bottom right of the screen and opens the configured
 * url on a mouse press or a touch. The texture shows pressedButton while held and normalButton
 * after.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Menu_OpenURL : MonoBehaviour
{
	public Texture normalButton;
	public Texture pressedButton;
	public string url = "http://";
	public int distanceFromRight = 100;
	public int distanceFromBottom = 100;
	
	public void OnMouseDown()
	{
		gameObject.guiTexture.texture = pressedButton;
		DoAction();
	}

	public void OnMouseUp()
	{
		gameObject.guiTexture.texture = normalButton;
	}
	
	public void Start()
	{
		// The inset x is the left edge, so distanceFromRight must cover the button width for it to
		// stay on screen.
		int xValue = Screen.width - distanceFromRight;
		Rect inset = gameObject.guiTexture.pixelInset;
		inset.x = xValue;
		gameObject.guiTexture.pixelInset = inset;
		int yValue = distanceFromBottom;
		inset = gameObject.guiTexture.pixelInset;
		inset.y = yValue;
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
					gameObject.guiTexture.texture = pressedButton;
					DoAction();
				}
			}
		}
		
		if (Input.touchCount > 0)
		{
			// Reverts only when the touch ends over the button.
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if (guiTexture.HitTest(Input.GetTouch(0).position))
				{
					gameObject.guiTexture.texture = normalButton;
				}
			}
		}
	}

	public void DoAction()
	{
		Application.OpenURL(url);
	}
}
