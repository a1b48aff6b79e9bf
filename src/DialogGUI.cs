using UnityEngine;

/// <summary>
/// On "DialogGUI": a message box, shown the way PauseGUI is, by moving it on screen.
/// </summary>
public class DialogGUI : MonoBehaviour
{
	public UILabel dialogTitle;
	public UILabel dialogBody;

	public void ShowDialog()
	{
		transform.localPosition = new Vector3(0, 0, 0);
	}

	public void SetDialogTitle(string title)
	{
		dialogTitle.text = title;
	}

	public void SetDialogBody(string body)
	{
		dialogBody.text = body;
	}
}
