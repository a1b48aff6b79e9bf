/*
 * Eases this camera toward the Player-tagged object each frame, X and Y separately with
 * SmoothDamp, keeping the view one unit right of and two units above the target.
 */
using UnityEngine;

[System.Serializable]
public class SmoothFollow2D : MonoBehaviour {
	
	private Transform target;
		
	public float smoothTime;
	private Transform thisTransform; 
	/// <summary>
	/// SmoothDamp updates this per-axis velocity by reference; it must carry over between frames
	/// for the easing to stay smooth.
	/// </summary>
	private Vector2 velocity; 
	
	
	public SmoothFollow2D () {
		smoothTime = 0.3f;
	}

	
	public void Awake () {
		camera.transparencySortMode = TransparencySortMode.Orthographic;
	}
	
	
	public void Start () {
		thisTransform = transform;
		target = GameObject.FindGameObjectWithTag ("Player").transform;
	}

		
	public void Update () {
		//Update Camera Pos
		float smooth;
		smooth = Mathf.SmoothDamp (thisTransform.position.x, target.position.x + 1, ref velocity.x, smoothTime);
		// A NaN result is skipped, so that axis stays where it was this frame.
		if(!float.IsNaN(smooth))
		{
			thisTransform.position = new Vector3(smooth, thisTransform.position.y, thisTransform.position.z);
		}
		float smooth2;
		// Vertical follow uses a fixed 0.1 seconds instead of smoothTime, so it settles faster
		// than horizontal.
		smooth2 = Mathf.SmoothDamp (thisTransform.position.y, target.position.y + 2, ref velocity.y, 0.1f);
		if(!float.IsNaN(smooth2))
		{
			thisTransform.position = new Vector3(thisTransform.position.x, smooth2, thisTransform.position.z);
		}
	}
}
