/*
 * Awards a bundle of crowns when the Player touches it. The pickup destroys itself, reports
 * achievement A9 to LevelComplete, plays the multi-coin sound from GUIController, and adds
 * numberOfCrowns to the score shown in the CrownScore label.
 */
using System;
using UnityEngine;

[Serializable]
public partial class MultiCrownScript : MonoBehaviour
{
    public int numberOfCrowns = 10;
    private int crownsAdded;
    private int lastAdded;

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter() was called");

        if (other.tag == "Player") {
            // Destroy takes effect after this frame, so the rest of the method still runs.
            UnityEngine.Object.Destroy(gameObject);
            GameObject.Find("LevelComplete").SendMessage("addAchievement", "A9");

            GameObject control = GameObject.Find("GUIController");
            GUIController script = (GUIController) control.GetComponent(typeof(GUIController));

            // play sound
            control.audio.clip = script.MultiCoinSound;
            control.audio.volume = 0.9f;
            control.audio.Play();

            script.score = script.score + numberOfCrowns;
            UILabel scoreLabel = GameObject.Find("CrownScore").GetComponent("UILabel") as UILabel;
            scoreLabel.text = script.score.ToString();
        }
    }

    public void Main()
    {
    }
}
