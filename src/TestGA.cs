/*
 * Logs the screen name "Level 32" to Google Analytics when this object starts.
 */
using UnityEngine;

[System.Serializable]
public class TestGA : MonoBehaviour {
	
	
	
	
	public TestGA () {
		

	}
	
	public void Start () {
		GoogleAnalytics.instance.LogScreen ("Level 32");
	}
	
	public void Update () {
		
	}
}
