/*
 * Makes a mine explode once when touched. OnTriggerEnter runs as a coroutine, and hasExploded
 * blocks repeats. A Detonator- or Player-tagged collider makes it lift the child Box01 20 units,
 * scale the mine to zero, push each rigidbody within 10 units away, play the sound and spawn the
 * effect. A Detonator is destroyed one second later. The Player instead takes an injury of 99 with
 * a random death reason and dies when out of lives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class MineEnemy : MonoBehaviour
{
    public Transform explosionFX;
    public AudioClip ExplodeSound;
    public bool hasExploded;

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        // Checked first so a second trigger during or after the blast does nothing.
        if (hasExploded == true) {
            yield break;
        }

        Transform box = gameObject.transform.Find("Box01");
        Collider[] colliders = null;

        if (other.tag == "Detonator") {
            hasExploded = true;
            Vector3 boxPosition = box.position;
            boxPosition.y = boxPosition.y + 20;
            box.position = boxPosition;
            // Scaling the mine's transform to zero hides it while the object and this coroutine
            // stay alive.
            collider.transform.localScale = new Vector3(0f, 0f, 0f);

            // kaboom
            colliders = Physics.OverlapSphere(transform.position, 10f);
            int j = 0;

            while (j < colliders.Length) {
                Collider hit = colliders[j];

                // A destroyed collider compares as false in Unity, so it is skipped.
                if (!hit) {
                    j++;
                    continue;
                }

                if (hit.rigidbody) {
                    // Force 1000 fades out over the 10-unit radius, and the upward modifier of 3
                    // also lifts the bodies it pushes.
                    hit.rigidbody.AddExplosionForce(1000f, transform.position, 10f, 3f);
                }

                j++;
            }

            gameObject.audio.clip = ExplodeSound;
            gameObject.audio.Play();
            UnityEngine.Object.Instantiate(explosionFX, gameObject.transform.position, gameObject.transform.rotation);
            yield return new WaitForSeconds(1);
            // The wait lets the blast play out before the detonating object is removed.
            UnityEngine.Object.Destroy(other.gameObject);
        }

        if (other.tag == "Player") {
            hasExploded = true;
            Vector3 boxPosition = box.position;
            boxPosition.y = boxPosition.y + 20;
            box.position = boxPosition;
            collider.transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject go = GameObject.FindGameObjectWithTag("Player");
            ThirdPersonController script = (ThirdPersonController) go.GetComponent(typeof(ThirdPersonController));
            // rand is 1, 2 or 3, since the upper bound is exclusive.
            int rand = UnityEngine.Random.Range(1, 4);

            if (rand == 1) script.deathReason = "Blown to pieces!";
            if (rand == 2) script.deathReason = "Bombs away!";
            if (rand == 3) script.deathReason = "Kaboom!";
            script.Injury(99);

            if (script.NumberOfLives <= 0) script.PlayerDie1();

            // kaboom
            colliders = Physics.OverlapSphere(transform.position, 10f);
            int i = 0;

            while (i < colliders.Length) {
                Collider hit = colliders[i];

                if (!hit) {
                    i++;
                    continue;
                }

                if (hit.rigidbody) {
                    hit.rigidbody.AddExplosionForce(1000f, transform.position, 10f, 3f);
                }

                i++;
            }

            gameObject.audio.clip = ExplodeSound;
            gameObject.audio.Play();
            UnityEngine.Object.Instantiate(explosionFX, gameObject.transform.position, gameObject.transform.rotation);
        }
    }

    public void Main()
    {
    }
}
