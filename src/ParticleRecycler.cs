/*
 * Reuses one flash effect. The first ShowCrownFlash call instantiates EffectFlash at the given
 * position, and later calls restart that same particle system and move it there.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ParticleRecycler : MonoBehaviour
{
    public GameObject EffectFlash;
    private GameObject EffectFlashInstance;

    public virtual void Start()
    {
    }

    public virtual void ShowCrownFlash(Vector3 pos)
    {
        if (!EffectFlashInstance) {
            EffectFlashInstance = (GameObject) UnityEngine.Object.Instantiate(EffectFlash, pos, new Quaternion(0, 0, 0, 0));
        } else {
            EffectFlashInstance.particleSystem.Stop();
            // Clearing drops the old particles so the restarted flash begins empty.
            EffectFlashInstance.particleSystem.Clear();
            EffectFlashInstance.particleSystem.Play();
            EffectFlashInstance.transform.position = pos;
        }
    }

    public void Main()
    {
    }
}
