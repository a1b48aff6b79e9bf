/*
 * Keeps a shark's jump animation paused until the player first comes within 15 units. It then
 * starts that animation and the SharkEnemyJump child once. From then on it eases the shark's x
 * toward 4 units past the player's x, leaving y and z unchanged.
 */
using UnityEngine;

public class SharkBoss : MonoBehaviour
{
	Transform target;
	public float smoothTime = 0.3f;
	private Transform thisTransform;
	private Vector2 velocity;
	bool hasBeenSeen = false;

	
	void Start ()
	{
		
		thisTransform = transform;
		target = GameObject.FindGameObjectWithTag("Player").transform;
		transform.Find("SharkJump").animation[transform.Find("SharkJump").animation.clip.name].speed = 0;
	}
	
	void Update ()
	{
		float distance = Vector3.Distance(target.position, thisTransform.position);
      	if (distance < 15 && hasBeenSeen == false)
        {
			hasBeenSeen = true; 
			((SharkEnemyJump)transform.Find("SharkJump/SharkCharacter").GetComponent(typeof(SharkEnemyJump))).enabled = true;
			transform.Find("SharkJump").animation[transform.Find("SharkJump").animation.clip.name].speed = 1;
		}
		
		if(hasBeenSeen == true)
		{
			// SmoothDamp with smoothTime 0.3 reaches the target in roughly 0.3 s; only the x part
			// of velocity is used.
			float newPosX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x+4, ref velocity.x, smoothTime);
			Vector3 v = thisTransform.position;
			v.x=newPosX;
			thisTransform.position=v;
		}
		
		
		
	}
	
}
