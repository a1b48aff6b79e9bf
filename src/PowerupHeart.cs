/*
 * When the player touches this pickup, it removes itself and sends AddBonusLife to the object
 * tagged Player.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerupHeart : MonoBehaviour
{
   public PowerupHeart()
   {
   }

   public virtual void OnTriggerEnter(Collider other)
   {
      if (other.tag == "Player")
      {
         UnityEngine.Object.Destroy(gameObject);
         GameObject.FindGameObjectWithTag("Player").SendMessage("AddBonusLife");
      }
   }

   public virtual void Main()
   {
   }
}
