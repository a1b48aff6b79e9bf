/*
 * Stretches this GUITexture to fill the screen and shows it; GUI_Outcut enables this component, so
 * Start runs only then.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Loading : MonoBehaviour
{
	public void Start()
	{
		int xValue = Screen.width;
		Rect inset = gameObject.guiTexture.pixelInset;
		inset.width = xValue;
		gameObject.guiTexture.pixelInset = inset;
		int yValue = Screen.height;
		inset = gameObject.guiTexture.pixelInset;
		inset.height = yValue;
		gameObject.guiTexture.pixelInset = inset;
		
		gameObject.guiTexture.enabled = true;
	}
}
