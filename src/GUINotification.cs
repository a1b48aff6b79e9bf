/*
 * Shows a short animated label message by sliding this object in from off screen, holding it, then
 * sliding it back out. A single flag shared by both show coroutines and ClearAllNotifications
 * stops a second message from starting while one is on screen. The two show methods are iterators,
 * so they do nothing unless started with StartCoroutine. ClearAllNotifications is sent by the
 * pause code to park the label below the screen and free the flag.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

[System.Serializable]
public class GUINotification : MonoBehaviour
{
	/// <summary>
	/// Set for the whole show sequence and cleared at its end or by ClearAllNotifications; while
	/// set, new requests are dropped rather than queued.
	/// </summary>
	private bool isNotificationActive = false;

	public IEnumerator ShowNotification(string notificationText)
	{
		if (isNotificationActive == true) yield break;
		isNotificationActive = true;

		// localScale is copied, edited and assigned back because the transform hands out a copy of
		// the vector.
		Vector3 scale = transform.localScale;
		scale.x = 85;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.y = 85;
		transform.localScale = scale;

		UILabel label = gameObject.GetComponent("UILabel") as UILabel;
		label.text = notificationText;
		label.color = new Color(0.54f, 0.94f, 1f, 1f);

		transform.localPosition = new Vector3(7, 600, 0);
		// Slides from y 600 down to 147 in 0.2 seconds; the label stays visible for the 1.5 second
		// wait below.
		HOTween.To(gameObject.transform, 0.2f, "localPosition", new Vector3(7, 147, 0));

		// WaitForSeconds runs on scaled time, so this wait stalls while Time.timeScale is 0.
		yield return new WaitForSeconds(1.5f);

		HOTween.To(gameObject.transform, 0.2f, "localPosition", new Vector3(7, 600, 0));
		isNotificationActive = false;
	}

	public void ClearAllNotifications()
	{
		// Parks the label at y -600, the start and end point of ShowNotification2, and frees the
		// flag.
		gameObject.transform.localPosition = new Vector3(7, -600, 0);
		isNotificationActive = false;
	}

	public IEnumerator ShowNotification2(string notificationText)
	{
		if (isNotificationActive == true) yield break;
		isNotificationActive = true;

		Vector3 scale = transform.localScale;
		scale.x = 60;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.y = 60;
		transform.localScale = scale;

		UILabel label = gameObject.GetComponent("UILabel") as UILabel;
		label.text = notificationText;
		label.color = Color.white;

		// Comes up from below instead: y -600 to -250, with smaller scale and white text.
		transform.localPosition = new Vector3(7, -600, 0);
		HOTween.To(gameObject.transform, 0.2f, "localPosition", new Vector3(7, -250, 0));

		yield return new WaitForSeconds(1.2f);

		HOTween.To(gameObject.transform, 0.2f, "localPosition", new Vector3(7, -600, 0));
		isNotificationActive = false;
	}
}
