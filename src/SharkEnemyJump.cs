/*
 * Once started, waits delayTilStart seconds, then spawns a splash at its position immediately and
 * every 1.5 s, and plays the parent's animation.
 */
using UnityEngine;
using System.Collections;

public class SharkEnemyJump : MonoBehaviour
{
	public float delayTilStart;
	public Transform waterSplashFX;
	public AudioClip SplashSound;
    // Use this for initialization
	IEnumerator Start ()
  	{ 
		yield return new WaitForSeconds(delayTilStart);
		
		InvokeRepeating("Jump",0,1.5f);
		this.transform.parent.gameObject.animation.Play();
  	}
	
  	public void Jump()
  	{
		Instantiate(waterSplashFX, transform.position, Quaternion.identity);
	}
}
