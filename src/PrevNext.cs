/*
 * On finger down the object shifts 0.1 along z. On finger up it starts the moveLeft or moveRight
 * coroutine of the Example3DObjects on SwipeControl, chosen by Direction, then shifts back.
 */
using UnityEngine;

[System.Serializable]
public class PrevNext : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Matched case-sensitively against "left" and "right"; any other value starts no movement, but
    /// z is still restored.
    /// </summary>
    public string Direction;

    public PrevNext() {}

    public virtual void OnFingerDown()
    {
        float z = gameObject.transform.position.z + 0.1f;
        Vector3 position = gameObject.transform.position;
        position.z = z;
        gameObject.transform.position = position;
    }

    public virtual void OnFingerUp()
    {
        GameObject obj = GameObject.Find( "SwipeControl" );
        Example3DObjects example3DObjects = obj.GetComponent<Example3DObjects>();
        
        if (Direction == "left") {
            StartCoroutine( example3DObjects.moveLeft() );
        }
        
        if (Direction == "right") {
            StartCoroutine( example3DObjects.moveRight() );
        }
                
        // This undoes the +0.1 from OnFingerDown, so z returns to its start only when each up
        // follows one down.
        float z = gameObject.transform.position.z - 0.1f;
        Vector3 position = gameObject.transform.position;
        position.z = z;
        gameObject.transform.position = position;
    }

    public virtual void Main() {}
}
