/*
 * OnClick finds the object named SwipeControl, takes its Example3DObjects component and runs that
 * component's makeSelection coroutine, owned by this behaviour.
 */
using UnityEngine;

[System.Serializable]
public class MakeSelection : UnityEngine.MonoBehaviour
{
    public MakeSelection() {}

    public virtual void OnClick()
    {
        GameObject obj = GameObject.Find( "SwipeControl" );
        Example3DObjects example3DObjects = obj.GetComponent<Example3DObjects>();
        
        StartCoroutine( example3DObjects.makeSelection() );
    }
    public virtual void Main() {}
}
