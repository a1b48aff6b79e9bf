/*
 * Kills the player on contact: when a Player-tagged collider enters this trigger, it finds the
 * Player object's ThirdPersonController, calls PlayerDie2, plays ShockSound on this object's
 * AudioSource and spawns shockFX at this object's pose.
 */
using UnityEngine;

[System.Serializable]
public class ShockEnemy : MonoBehaviour {
	
	
	public Transform shockFX;
	public AudioClip ShockSound;
	public Camera mainCamera;
	
	public ShockEnemy () {
		
	}
	
	public void Start () {
		mainCamera = GameObject.FindWithTag("MainCamera").camera; 
		// Sets game speed back to normal when this object starts.
		Time.timeScale = 1.0f;
	}
	
	public void OnTriggerEnter ( Collider other   ) {
		if (other.tag == "Player")
		{
			var Target = GameObject.Find("Player");
			ThirdPersonController player = (ThirdPersonController)Target.GetComponent(typeof(ThirdPersonController));
			player.PlayerDie2 ();
			gameObject.audio.clip = ShockSound;
			gameObject.audio.Play();
			Instantiate (shockFX, gameObject.transform.position, gameObject.transform.rotation);
			}
	}
}
