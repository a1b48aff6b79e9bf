/*
 * Grants a random power-up when the Player enters. It spawns the effect, plays the unlock sound
 * through GUIController and destroys the parent object. It then picks one of four outcomes on
 * PowerupManager, each announced by a notification.
 */
using System;
using UnityEngine;

[Serializable]
public partial class MysteryBox : MonoBehaviour
{
    public AudioClip unlockSound;
    public GameObject effectPrefab;

    public virtual void Start()
    {
        int opt = UnityEngine.Random.Range(1, 4);

        if (opt == 1 || opt == 2) {
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player") {
            UnityEngine.Object.Instantiate(effectPrefab, gameObject.transform.position, gameObject.transform.rotation);

            GameObject guiController = GameObject.Find("GUIController");
            guiController.audio.PlayOneShot(unlockSound);

            // The parent is removed at the end of the frame, so the lookups below still run.
            UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
            GameObject powerup = GameObject.Find("PowerupManager");
            PowerupManager pscript = (PowerupManager) powerup.GetComponent(typeof(PowerupManager));

            // show crown magnet
            int rand = UnityEngine.Random.Range(1, 5);

            if (rand == 1) {
                pscript.powerupMagnet = true;
                GameObject.Find("GUINotification").SendMessage("ShowNotification", "Crown Magnet!");
            }

            // enable invincibility! WOO!
            if (rand == 2) {
                pscript.powerupInvincible = true;
                GameObject.Find("GUINotification").SendMessage("ShowNotification", "Invincible!");
            }

            // enable extra life
            if (rand == 3) {
                pscript.EnablePowerup("ExtraLife");
                GameObject.Find("GUINotification").SendMessage("ShowNotification", "Extra Health!");
            }

            if (rand == 4) {
                GameObject.Find("GUINotification").SendMessage("ShowNotification", "Pocket Lint!\nSorry!");
            }
        }
    }

    public void Main()
    {
    }
}
