/*
 * Scrolls this object's main texture by setting its offset from elapsed time each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollUV : MonoBehaviour
{
   public float scrollSpeed_X;
   public float scrollSpeed_Y;

   public ScrollUV()
   {
      scrollSpeed_X = 0.5f;
      scrollSpeed_Y = 0.5f;
   }

   public virtual void Update()
   {
      // At the default 0.5, ten seconds in gives an offset of (5, 5).
      float offsetX = Time.time * scrollSpeed_X;
      float offsetY = Time.time * scrollSpeed_Y;
      renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
   }

   public virtual void Main()
   {
   }
}
