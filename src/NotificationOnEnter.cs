/*
 * Shows its NotificationText through GUINotification's ShowNotification2 the first time the Player
 * enters, then removes this component. In the editor it draws a green box marking the spot.
 */
using System;
using UnityEngine;

[Serializable]
public partial class NotificationOnEnter : MonoBehaviour
{
    public string NotificationText;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player") {
            GameObject.Find("GUINotification").SendMessage("ShowNotification2", NotificationText);
            UnityEngine.Object.Destroy(this);
        }
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(transform.position, new Vector3(1, 3, 3));
    }

    public void Main()
    {
    }
}
