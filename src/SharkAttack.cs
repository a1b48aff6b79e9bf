using UnityEngine;

public class SharkAttack : MonoBehaviour
{
	bool InAttack = false;
	bool isPlayerKilled = false;
	public AudioClip AttackSound;
	float lastAttack = 0.1f;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			InAttack = true;
			isPlayerKilled = false;
			// Ticks now and every 2 s after. Each tick attacks unless the player has left or died.
			// A re-entry replaces the repeat still running, so only one ever ticks.
			CancelInvoke();
			InvokeRepeating("startAttacking", 0f, 2f);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player") InAttack = false;
	}
	
	void startAttacking()
	{
		if(InAttack == false || isPlayerKilled == true)
		{
			CancelInvoke();
			return;
		}
		
		// A re-entry within 0.5 s of the last attack does not attack again at once.
		if((Time.time - lastAttack) < 0.5f) return;
		lastAttack = Time.time;
		attack();
	}
	
	void attack()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		ThirdPersonController TPController = go.GetComponent(typeof(ThirdPersonController)) as ThirdPersonController;
		
		
		// The integer Random.Range excludes the max, so this gives 1 to 3.
		int randomTextAppear = Random.Range(1, 3+1);
		if(randomTextAppear == 1) TPController.deathReason = "Met a shark in\nthe water!";
		if(randomTextAppear == 2) TPController.deathReason = "Shark bait!";
		if(randomTextAppear == 3) TPController.deathReason = "Fish food!";
		

		TPController.Injury(1);
		
		if(TPController.NumberOfLives <= 0) 
		{
			TPController.PlayerDie2();
			isPlayerKilled = true;
		} 
		
		
	}
}
