/*
 * When the Player enters, raises the main camera's audio pitch to 1.4 and shows a boss-fight
 * notice. It then removes only this component, so it fires once.
 */
using System;
using UnityEngine;

[Serializable]
public partial class MusicSpeedUp : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player") {
            GameObject.Find("Main Camera").audio.pitch = 1.4f;
            GameObject.Find("GUINotification").SendMessage("ShowNotification", "Boss Fight!");
            UnityEngine.Object.Destroy(this);
        }
    }

    public void Main()
    {
    }
}
