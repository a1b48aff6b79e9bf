/*
 * On player contact, removes the pickup, sets the magnet flag on the PowerupManager component of
 * the object named PowerupManager and shows a Crown Magnet! notification.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerupMagnet : MonoBehaviour
{
   public PowerupMagnet()
   {
   }

   public virtual void OnTriggerEnter(Collider other)
   {
      if (other.tag == "Player")
      {
         UnityEngine.Object.Destroy(gameObject);
         GameObject managerObject = GameObject.Find("PowerupManager");
         PowerupManager manager = (PowerupManager) managerObject.GetComponent(typeof(PowerupManager));
         manager.powerupMagnet = true;
         GameObject.Find("GUINotification").SendMessage("ShowNotification", "Crown Magnet!");
      }
   }

   public virtual void Main()
   {
   }
}
