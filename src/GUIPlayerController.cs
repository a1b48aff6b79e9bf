/*
 * Turns touches on this GUITexture into a held or released state and copies it to the player
 * controller's forward or backward run flag, chosen by the Direction string. Start pins the
 * texture near the bottom of the screen. Update recomputes the held state from touches every
 * frame, then writes it to the player.
 */
using UnityEngine;

[System.Serializable]
public class GUIPlayerController : MonoBehaviour
{
	public string Direction = "";
	public bool isMouseDown = false;
	
	public void Start()
	{
		// For example, a screen 480 pixels high gives an inset y of -460.
		int optimalHeight = (Screen.height - 20) * -1;
		GUITexture gui = transform.guiTexture;
		Rect inset = gui.pixelInset;
		inset.y = optimalHeight;
		gui.pixelInset = inset;
		isMouseDown = false;
	}
	
	public void Update()
	{
		// Only touches over the texture change the state; a stationary touch leaves it as it was,
		// and a touch ending elsewhere does not clear it.
		foreach (Touch touch in Input.touches)
		{
			//Button Down
			if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
			{
				isMouseDown = true;
			}
			//Button Held
			if (touch.phase == TouchPhase.Moved && guiTexture.HitTest(touch.position))
			{
				isMouseDown = true;
			}
			//Button Up
			if (touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position))
			{
				isMouseDown = false;
			}
		}
		
		// Looked up again every frame, and a Direction other than "forward" or "backward" sets
		// neither flag.
		GameObject playerObject = GameObject.Find("Player");
		ThirdPersonController controller = (ThirdPersonController)playerObject.GetComponent(typeof(ThirdPersonController));
		if (isMouseDown == true)
		{
			if (Direction == "forward") controller.runningFwdButtonPressed = true;
			if (Direction == "backward") controller.runningBwdButtonPressed = true;
		}
		else
		{
			if (Direction == "forward") controller.runningFwdButtonPressed = false;
			if (Direction == "backward") controller.runningBwdButtonPressed = false;
		}
	}
}
