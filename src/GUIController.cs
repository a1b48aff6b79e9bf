using UnityEngine;

/// <summary>
/// On "GUIController" (with an AudioSource): the level's crown score and the coin sounds.
/// </summary>
public class GUIController : MonoBehaviour
{
	public int score = 0;
	public bool crownDoubler = false;
	public AudioClip CoinSound;
	public AudioClip MultiCoinSound;
}
