/*
 * On player contact, spawns the EffectFlash prefab at the pickup, removes the pickup, turns on
 * PowerupManager's invincibility flag and shows an Invincible! notification.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerupInvincible : MonoBehaviour
{
   public Transform EffectFlash;

   public PowerupInvincible()
   {
   }

   public virtual void OnTriggerEnter(Collider other)
   {
      if (other.tag == "Player")
      {
         UnityEngine.Object.Instantiate(EffectFlash, transform.position, new Quaternion(0, 0, 0, 0));
         // Destroy takes effect at the end of the frame, so the lines below still run.
         UnityEngine.Object.Destroy(gameObject);
         GameObject managerObject = GameObject.Find("PowerupManager");
         PowerupManager manager = (PowerupManager) managerObject.GetComponent(typeof(PowerupManager));
         manager.powerupInvincible = true;
         GameObject.Find("GUINotification").SendMessage("ShowNotification", "Invincible!");
      }
   }

   public virtual void Main()
   {
   }
}
