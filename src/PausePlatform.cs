/*
 * Freezes every object tagged MovingPlatform while the player is inside this trigger and resumes
 * them when the player leaves. On entry, each platform's default-clip animation speed is set to 0
 * and its collider is disabled. On exit, the speed goes back to 1 and the collider is enabled
 * again.
 */
using System;
using UnityEngine;

[Serializable]
public class PausePlatform : MonoBehaviour
{
   public PausePlatform()
   {
   }

   public virtual void Start()
   {
   }

   public virtual void Update()
   {
   }

   public virtual void OnTriggerEnter(Collider other)
   {
      GameObject[] platforms;
      if (other.gameObject.tag == "Player")
      {
         platforms = GameObject.FindGameObjectsWithTag("MovingPlatform");
         int index = 0;
         for (int count = platforms.Length; index < count; index++)
         {
            if (platforms[index].animation)
            {
               // Only the state named after the default clip is paused; any other animation states
               // keep their speed.
               platforms[index].animation[platforms[index].animation.clip.name].speed = 0;
            }
            if (platforms[index].collider)
            {
               platforms[index].collider.enabled = false;
            }
         }
      }
   }

   public virtual void OnTriggerExit(Collider other)
   {
      GameObject[] platforms;
      if (other.gameObject.tag == "Player")
      {
         platforms = GameObject.FindGameObjectsWithTag("MovingPlatform");
         int index = 0;
         for (int count = platforms.Length; index < count; index++)
         {
            if (platforms[index].animation)
            {
               // Speed is reset to 1, not to its value before entry, so a platform with a custom
               // speed resumes at normal rate.
               platforms[index].animation[platforms[index].animation.clip.name].speed = 1;
            }
            if (platforms[index].collider)
            {
               platforms[index].collider.enabled = true;
            }
         }
      }
   }

   public virtual void Main()
   {
   }
}
