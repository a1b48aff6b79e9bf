/*
 * When the player enters its trigger, it plays the unlock sound through GUIController, hides
 * itself, sends AddFish to the player and shows a notification.
 */
using UnityEngine;

public class PowerupSkeletonFish : MonoBehaviour
{
	public AudioClip unlockSound;

	void OnTriggerEnter(Collider other) 
	{
		if(other.tag=="Player")
		{
			GameObject gui = GameObject.Find("GUIController");
    		gui.audio.PlayOneShot(unlockSound);
			this.gameObject.active = false;
			other.SendMessage("AddFish");
			
			GameObject.Find("GUINotification").SendMessage("ShowNotification","Shark Bait");
			
		}	   
    }
	
}
