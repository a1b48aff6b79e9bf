/*
 * Launches the player: a Player-tagged collider entering this trigger gets SpringJump with
 * springAmount (8 by default), and this object's AudioSource plays.
 */
using UnityEngine;

[System.Serializable]
public class Spring : MonoBehaviour {
	
	
	
	public int springAmount;
	
	public Spring () {
		springAmount = 8;
	}
	
	public void OnTriggerEnter ( Collider other  ) {
	
		if (other.gameObject.tag == "Player")
		{
			ThirdPersonController player = (ThirdPersonController)GameObject.FindGameObjectWithTag ("Player").GetComponent (typeof (ThirdPersonController));
			player.SpringJump (springAmount);
	
			audio.Play ();
		}
	
	}
}
