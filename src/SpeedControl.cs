/*
 * When the player enters this trigger, sets the Player object's walk speed to 10 and its walk
 * animation speed cap to 0.75.
 */
using UnityEngine;

[System.Serializable]
public class SpeedControl : MonoBehaviour {
	
	
	public void OnTriggerEnter ( Collider other   ) {
		if (other.tag == "Player")
			{
			var Target = GameObject.Find("Player");
			ThirdPersonController player = (ThirdPersonController)Target.GetComponent(typeof(ThirdPersonController));
			player.walkMaxAnimationSpeed = 0.75f;
			player.walkSpeed = 10;
			}
			
	}
}
