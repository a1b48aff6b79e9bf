/*
 * Moves the player along x at walkSpeed while a run flag is set and, after SpringJump, carries it
 * up and back down under gravity to the height the jump began at. Other objects drive it by call
 * or message: Injury takes lives and, while some remain, asks PowerupManager for invincibility.
 * PlayerDie1 and PlayerDie2 share one death routine, which stops running, shows deathReason and
 * reloads the current level two seconds later.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The player, on the object named and tagged "Player": runs along x while a run button is held,
/// jumps on springs, loses lives and dies.
/// </summary>
public class ThirdPersonController : MonoBehaviour
{
	public float walkSpeed = 6;
	public float walkMaxAnimationSpeed = 1;
	public bool runningFwdButtonPressed = false;
	public bool runningBwdButtonPressed = false;
	public int NumberOfLives = 3;
	public int NumberOfFish = 0;
	public bool isInvincible = false;
	public string deathReason = "";
	float gravity = 20;
	bool isDead = false;
	bool isJumping = false;
	float jumpStartY;
	float verticalSpeed;

	public void Update()
	{
		if (isDead) return;
		float direction = 0;
		if (runningFwdButtonPressed) direction += 1;
		if (runningBwdButtonPressed) direction -= 1;
		Vector3 pos = transform.position;
		pos.x += direction * walkSpeed * Time.deltaTime;
		if (isJumping)
		{
			pos.y += verticalSpeed * Time.deltaTime;
			verticalSpeed -= gravity * Time.deltaTime;
			// The jump lands at its start height, not on any ground: amount 10 with gravity 20
			// peaks 100/40 = 2.5 up and lands after about 2·10/20 = 1 s, while an amount of 0 or
			// less lands on the next Update.
			if (pos.y <= jumpStartY)
			{
				pos.y = jumpStartY;
				isJumping = false;
			}
		}
		transform.position = pos;
		if (animation && direction != 0)
		{
			animation[animation.clip.name].speed = walkMaxAnimationSpeed;
			animation.Play();
		}
	}

	public void SpringJump(int amount)
	{
		// A spring hit in mid-jump keeps the first start height, so the landing height never
		// climbs.
		if (!isJumping) jumpStartY = transform.position.y;
		isJumping = true;
		verticalSpeed = amount;
	}

	/// <summary>
	/// A hit that leaves lives starts the short flashing invincibility.
	/// </summary>
	public void Injury(int amount)
	{
		if (isInvincible) return;
		NumberOfLives -= amount;
		if (NumberOfLives > 0) GameObject.Find("PowerupManager").SendMessage("InitTemporaryInvincible");
	}

	public void PlayerDie1()
	{
		StartCoroutine(Die());
	}

	public void PlayerDie2()
	{
		StartCoroutine(Die());
	}

	IEnumerator Die()
	{
		if (isDead) yield break;
		isDead = true;
		runningFwdButtonPressed = false;
		runningBwdButtonPressed = false;
		GameObject.Find("GUINotification").SendMessage("ShowNotification", deathReason);
		yield return new WaitForSeconds(2);
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void AddBonusLife()
	{
		NumberOfLives++;
	}

	public void AddFish()
	{
		NumberOfFish++;
	}
}
