/*
 * Sizes the background texture to the screen width at a fixed height ratio and pins its top edge
 * to the top of the screen.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ScaleBackground : MonoBehaviour
{
	public void Start()
	{
		int xValue = Screen.width;
		Rect inset = gameObject.guiTexture.pixelInset;
		inset.width = xValue;
		gameObject.guiTexture.pixelInset = inset;
		// For example, a width of 800 gives a height of 650.
		float yValue = Screen.width * 0.8125f;
		inset = gameObject.guiTexture.pixelInset;
		inset.height = yValue;
		gameObject.guiTexture.pixelInset = inset;

		// Width already equals the screen width, so this always gives x = 0.
		float xValue2 = (gameObject.guiTexture.pixelInset.width - Screen.width) / 2 * -1;
		inset = gameObject.guiTexture.pixelInset;
		inset.x = xValue2;
		gameObject.guiTexture.pixelInset = inset;
		
		// Sets y to Screen.height minus the height, so the top edge meets the screen top: 480 -
		// 650 = -170, with the excess below.
		float yValue2 = (gameObject.guiTexture.pixelInset.height - Screen.height) * -1;
		inset = gameObject.guiTexture.pixelInset;
		inset.y = yValue2;
		gameObject.guiTexture.pixelInset = inset;
	}
}
