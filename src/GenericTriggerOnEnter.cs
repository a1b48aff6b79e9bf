/*
 * Sends a named message to a chosen object when the player enters this trigger, optionally only
 * once.
 */
using UnityEngine;

[System.Serializable]
public class GenericTriggerOnEnter : MonoBehaviour
{
	public GameObject triggerObject;
	public string functionToCall = "";
	public bool killOnEnter;

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") {
			triggerObject.SendMessage(functionToCall);
			// Destroys only this component, so later entries send nothing while the collider
			// remains.
			if (killOnEnter == true) Destroy(this);
		}
	}
	
	public void OnDrawGizmos() {
		Gizmos.color = Color.yellow;
		// Draws a fixed 1x3x3 cube in the editor; it does not follow the collider's size.
		Gizmos.DrawCube(transform.position, new Vector3(1, 3, 3));
	}
}
