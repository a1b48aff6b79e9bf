/*
 * Runs a lion's attack inside a trigger zone. When the Player-tagged collider enters, a repeating
 * timer calls startAttacking every 2 seconds. That method allows a hit only 1.5 seconds after the
 * last one and starts the attack coroutine. The coroutine pauses the parent's AI, roars and
 * injures the player by one. When lives reach zero it marks the player killed, so the next tick
 * cancels the timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class LionAttack : MonoBehaviour
{
    private bool InAttack = false;
    private bool isPlayerKilled = false;
    public AudioClip RoarSound;
    /// <summary>
    /// Time of the last hit; starting at 0.1 means the first hit can happen only once Time.time
    /// reaches 1.6.
    /// </summary>
    private float lastAttack = 0.1f;

    public virtual void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player") {
            isPlayerKilled = false;
            InAttack = true;
            InvokeRepeating("startAttacking", 0, 2f);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player") {
            InAttack = false;
        }
    }

    public virtual void startAttacking()
    {
        if (InAttack == false || isPlayerKilled == true) {
            CancelInvoke();
        } else if (Time.time - lastAttack >= 1.5f) {
            lastAttack = Time.time;
            StartCoroutine(attack());
        }
    }

    public virtual IEnumerator attack()
    {
        transform.parent.gameObject.BroadcastMessage("DisableAI");
        transform.parent.gameObject.BroadcastMessage("AnimationAttack");

        gameObject.audio.clip = RoarSound;
        gameObject.audio.Play();

        GameObject go = GameObject.FindGameObjectWithTag("Player");
        ThirdPersonController script = (ThirdPersonController) go.GetComponent(typeof(ThirdPersonController));
        // The upper bound is exclusive, so rand is 1 to 4 and each value picks one death message.
        int rand = UnityEngine.Random.Range(1, 5);

        if (rand == 1) script.deathReason = "Eaten by a lion!";
        if (rand == 2) script.deathReason = "Cat food!";
        if (rand == 3) script.deathReason = "Chomp chomp!";
        if (rand == 4) script.deathReason = "Meow!";
        script.Injury(1);

        if (script.NumberOfLives <= 0) {
            script.PlayerDie2();
            isPlayerKilled = true;
        }

        yield return new WaitForSeconds(0.3f);

        transform.parent.gameObject.BroadcastMessage("EnableAI");
        transform.parent.gameObject.BroadcastMessage("AnimationIdle");
    }

    public void Main()
    {
    }
}
