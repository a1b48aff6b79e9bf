/*
 * Drives a shark that turns toward its target inside lookAtDistance and swims forward along its
 * facing inside attackRange, splashing as it first gets in range. Hitting an object named
 * "EnemyBlock" holds a surface shark in place, still turning, until the target crosses to the
 * other side of the spawn x. FishWasThrown points it at a thrown fish with wider ranges and more
 * speed, then deactivates it after 3 s.
 */
using UnityEngine;
using System.Collections;

public class SharkEnemyAI : MonoBehaviour
{
	public Transform target;
	public float lookAtDistance = 15.0f;
	public float attackRange = 10.0f;
	public float moveSpeed = 5.0f;
	public float damping = 6.0f;
	private bool isItAttacking = false;
	
	public Transform waterSplashFX;
	public Transform splashSpawnPoint;
	
	public int maxAttackTime = 2;
	public AudioClip SplashSound;
	Vector3 InitialTransform;
	bool HasHitBlock = false;
	string LastDirectionOfPlayer = string.Empty;
	string CurrentDirectionOfPlayer = "left";
	
	float AllowedAttackTime = 0.1f;
	
	public bool isUnderwaterShark = false;
	
	void Start ()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		InitialTransform = transform.position;
		
		// Gravity is turned off only for underwater sharks, and only when a Rigidbody is attached.
		if(isUnderwaterShark == true && rigidbody) this.rigidbody.useGravity = false;
		
	}

	
	public IEnumerator FishWasThrown(Transform fishtransform)
	{
		target = fishtransform;
		attackRange = 30;
		lookAtDistance = 30;
		moveSpeed = 10;
		yield return new WaitForSeconds(3);
		this.gameObject.active = false;
	}
	
	
	void OnCollisionEnter(Collision collision) 
	{
		
	 
		if(collision.collider.gameObject.name == "EnemyBlock") HasHitBlock = true;
		
    }
	
	void Update ()
	{
		float distance = Vector3.Distance(target.position, transform.position);
		
		float disRight = target.position.x - InitialTransform.x;
		float disTop = target.position.y - InitialTransform.y;
		
		// A target x at or above the spawn x records "left" and below it "right"; the previous
		// label is kept, so a side change shows for exactly one frame.
		if(disRight >= 0) 
		{
			LastDirectionOfPlayer = CurrentDirectionOfPlayer;
			CurrentDirectionOfPlayer = "left";
		}
		else if(disRight <= 0) 
		{
			LastDirectionOfPlayer = CurrentDirectionOfPlayer;
			CurrentDirectionOfPlayer = "right";
		}
		

		if(HasHitBlock == true) 
		{
		
			// While blocked, a surface shark only turns; the block clears on the frame the target
			// changes side, or at once for an underwater shark.
			if(LastDirectionOfPlayer == CurrentDirectionOfPlayer && isUnderwaterShark == false)
			{
			

				lookAt();
				return;
				
			} 
			else 
			{	
			
				HasHitBlock = false;
				AllowedAttackTime = Time.time;
			}
		}
		

      	if (distance < lookAtDistance)
        {
			lookAt();
        }
		
		
      	// Trace: entering range with the flag false splashes and sets it; the next frame the else
      	// clears it but attack sets it again, so a shark staying in range splashes once and
      	// splashes again only after leaving and re-entering.
      	if (isItAttacking == false && distance < attackRange)
        {
			if(isUnderwaterShark == false)
			{
				this.gameObject.audio.clip = SplashSound;
				this.gameObject.audio.Play();
			}
			
			Instantiate(waterSplashFX, transform.position, Quaternion.identity);
			Debug.Log ("splash some water");
			isItAttacking = true;
			
		} else isItAttacking = false;
		
		
      	if (distance < attackRange)
        {
			attack();
		}	
		
	}
	
	public void lookAt()
	{
		var rotation = Quaternion.LookRotation(target.position - transform.position);
        // Each frame covers a fraction Time.deltaTime * 10 of the remaining turn, about a sixth at
        // 60 fps.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10);
	}
	
	public float lastSplash = 0.1f;
	
	public void attack()
	{
		isItAttacking = true;
		
		if((Time.time - lastSplash) > 0.2f)
		{
			lastSplash = Time.time;
		
		}	
		// Moves along the shark's own forward axis, so it heads wherever lookAt has turned it.
		transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		
	}
	
	
}
