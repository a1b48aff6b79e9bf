/*
 * Runs the timed and one-shot pickups of a level. EnablePowerup maps a pickup name to its effect.
 * The magnet and invincibility pickups only raise a public flag, which Update turns into a
 * coroutine, while the others act at once on scene objects found by name. Each coroutine owns the
 * whole life of its effect: it dims and locks the matching on-screen shortcut, applies the effect
 * and blinks it near the end. It then clears its flags and unlocks the shortcut, so the same
 * pickup can be used again.
 */
using UnityEngine;
using System.Collections;

public class PowerupManager : MonoBehaviour
{
	/// <summary>
	/// Prefab spawned on the player's right hand for the magnet's lifetime; Instantiate clones a
	/// Transform here, so the result is cast back to Transform.
	/// </summary>
	public Transform MagnetPrefab;
	/// <summary>
	/// One invincible-look material per character; the invincibility coroutines pick among these by
	/// the stored "PlayerSelection" string.
	/// </summary>
	public Material materialPatInvincible;
	public Material materialScottInvincible;
	public Material materialJimmyInvincible;
	public Material materialGrimmyInvincible;
	public Material materialGirl1Invincible;
	public Material materialGirl2Invincible;
	public Material materialMermaidInvincible;
	/// <summary>
	/// Set in Start from the object tagged "Player"; the coroutines and the magnet search all read
	/// it, so they rely on Start having run.
	/// </summary>
	Transform thePlayer;
	
	/// <summary>
	/// Public requests meaning the effect should be running: EnablePowerup sets them and the
	/// coroutines clear them when the effect ends.
	/// </summary>
	public bool powerupMagnet = false;
	public bool powerupInvincible = false;
	/// <summary>
	/// Guards that stop Update from starting a second coroutine each frame; each coroutine sets its
	/// guard before its first yield and clears it when it finishes.
	/// </summary>
	bool initializedMagnet = false;
	bool initializedInvincible = false;
	
	void Start() 
	{
		thePlayer = GameObject.FindGameObjectWithTag("Player").transform;	
	}
	
	void Update()
	{
		
		if(powerupMagnet == true)
		{
			// StartCoroutine runs InitMagnet synchronously up to its first yield, so
			// initializedMagnet is already true when the next frame checks it.
			if(initializedMagnet == false) StartCoroutine(InitMagnet());
			
			// Collection runs every frame while the flag is up, independent of the coroutine's
			// blink timing.
			UpdateMagnet();
			
		}
		
		if(powerupInvincible == true)
		{
			if(initializedInvincible == false) StartCoroutine(InitInvincible());
			
		}
		
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Each branch tests the name separately, and an unknown name does nothing; only the magnet and
	/// invincibility branches defer to Update, the rest take effect within this call.
	/// </summary>
	public void EnablePowerup(string powerup)
	{
		if (powerup == "CrownMagnet") powerupMagnet = true;
		if (powerup == "InvinciblePotion") powerupInvincible = true;
		
		if (powerup == "SpareKey"){
			GameObject.Find("LevelComplete").SendMessage("addAchievement", "A24");
			// GetInt yields 0 when the key is absent, so the first key stored reads 1; the count
			// persists in PlayerPrefs across sessions.
			int keyCollected = PlayerPrefs.GetInt("InvKeys");
			keyCollected++;
			PlayerPrefs.SetInt("InvKeys", keyCollected);
			UILabel label = GameObject.Find("KeysMeter").GetComponent("UILabel") as UILabel;
			label.text = keyCollected.ToString();
		}
		
		if(powerup == "ExtraLife")
		{
			GameObject.Find("LevelComplete").SendMessage("addAchievement", "A12");
			GameObject.FindGameObjectWithTag("Player").SendMessage("AddBonusLife");
			GameObject.Find("HeartIcon").animation.Stop();
			GameObject.Find("GUIController").SendMessage("Healed");
		}	
		
		if(powerup == "LevelWarp")
		{
			GameObject.Find("LevelComplete").SendMessage("addAchievement", "A11");
			// Moves the player straight to the warp point's position; no flag is set, so nothing
			// re-runs on later frames.
			GameObject.FindGameObjectWithTag("Player").transform.position = GameObject.Find("LevelWarpPoint").transform.position;

			// Disabling the button's collider and dimming its sprite to 30% alpha lock the
			// shortcut; nothing in this class turns it back on.
			GameObject.Find("LevelWarp").collider.enabled = false;
			UISprite warpShortcut = GameObject.Find("LevelWarp/Background").GetComponent("UISprite") as UISprite;
			warpShortcut.color = new Color(1, 1, 1, 0.3f);
			
		}
		
		if(powerup == "CrownDoubler")
		{
			GameObject gui = GameObject.Find("GUIController");
			GUIController guiCtrl = gui.GetComponent(typeof(GUIController)) as GUIController;
			// Only raises the flag on GUIController; this class never lowers it.
			guiCtrl.crownDoubler = true;
			GameObject.Find("CrownDoubler").collider.enabled = false;
			UISprite CDShortcut = GameObject.Find("CrownDoubler/Background").GetComponent("UISprite") as UISprite;
			CDShortcut.color = new Color(1, 1, 1, 0.3f);
			
		}
		
	}
	
	
	public IEnumerator InitInvincible()
	{
		GameObject.Find("LevelComplete").SendMessage("addAchievement", "A6");
		UISprite invincibleShortcut = GameObject.Find("Powerup-Invincible/Background").GetComponent("UISprite") as UISprite;
		invincibleShortcut.color = new Color(1, 1, 1, 0.3f);
		GameObject.Find("Powerup-Invincible").collider.enabled = false;
		initializedInvincible = true;
		// The current material is captured before the swap, so it can be restored and used as the
		// other half of the blinking.
		Material normalMaterial = thePlayer.Find("Character1").renderer.material;
		
		Material invincibleMaterial = null;
		
		// At most one test matches; a selection outside these seven names leaves the material null
		// when it is applied.
		if (PlayerPrefs.GetString("PlayerSelection") == "Jimmy") invincibleMaterial = materialJimmyInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Pat") invincibleMaterial = materialPatInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Scott") invincibleMaterial = materialScottInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Girl1") invincibleMaterial = materialGirl1Invincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Girl2") invincibleMaterial = materialGirl2Invincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Grimmy") invincibleMaterial = materialGrimmyInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Mermaid") invincibleMaterial = materialMermaidInvincible;
		
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		ThirdPersonController TPController = go.GetComponent(typeof(ThirdPersonController)) as ThirdPersonController;
		// The flag stays true through the blinking below and clears only at the very end.
		TPController.isInvincible = true;
		
		// Timeline: 10 s steady, then eight 0.2 s swaps (1.6 s) between the normal and invincible
		// looks, about 11.6 s in all.
		yield return new WaitForSeconds(10);
		
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		
		// Clearing both flags lets a later EnablePowerup restart the effect; the shortcut goes
		// back to full alpha and its collider is re-enabled.
		powerupInvincible = false;
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		TPController.isInvincible = false;
		initializedInvincible = false;
		invincibleShortcut.color = new Color(1, 1, 1, 1.0f);
		GameObject.Find("Powerup-Invincible").collider.enabled = true;
		
	}
	
	public IEnumerator InitTemporaryInvincible()
	{
	
		// Shares the guard with InitInvincible, so it does nothing while either invincibility is
		// running.
		if (initializedInvincible == true) yield break;
		
		initializedInvincible = true;
		Material normalMaterial = thePlayer.Find("Character1").renderer.material;
		
		Material invincibleMaterial = null;
		
		if (PlayerPrefs.GetString("PlayerSelection") == "Jimmy") invincibleMaterial = materialJimmyInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Pat") invincibleMaterial = materialPatInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Scott") invincibleMaterial = materialScottInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Girl1") invincibleMaterial = materialGirl1Invincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Girl2") invincibleMaterial = materialGirl2Invincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Grimmy") invincibleMaterial = materialGrimmyInvincible;
		if (PlayerPrefs.GetString("PlayerSelection") == "Mermaid") invincibleMaterial = materialMermaidInvincible;
		
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		ThirdPersonController TPController = go.GetComponent(typeof(ThirdPersonController)) as ThirdPersonController;
		TPController.isInvincible = true;
		
		// Same blink pattern as InitInvincible but after 3 s, about 4.6 s in all, with no
		// achievement and no shortcut change.
		yield return new WaitForSeconds(3);
		
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		yield return new WaitForSeconds(0.2f);
		thePlayer.Find("Character1").renderer.material = invincibleMaterial;
		yield return new WaitForSeconds(0.2f);
		
		// Ends like InitInvincible but leaves the shortcut alone, since this coroutine never
		// touched it.
		powerupInvincible = false;
		thePlayer.Find("Character1").renderer.material = normalMaterial;
		TPController.isInvincible = false;
		initializedInvincible = false;
		
	}
	
	
	public IEnumerator InitMagnet()
	{
	
		GameObject.Find("LevelComplete").SendMessage("addAchievement", "A5");
		UISprite magnetShortcut = GameObject.Find("Powerup-Magnet/Background").GetComponent("UISprite") as UISprite;
		magnetShortcut.color = new Color(1, 1, 1, 0.3f);
		GameObject.Find("Powerup-Magnet").collider.enabled = false;
			
		initializedMagnet = true;
		// The hand bone is searched with Spine2 in the path first, then without it, to fit either
		// rig layout.
		Transform playerHand = thePlayer.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
		if (!playerHand) playerHand = thePlayer.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
		
		Transform magnet = Instantiate(MagnetPrefab, playerHand.transform.position, new Quaternion(20,0,0,0)) as Transform;
				
		// Each axis is written back separately; the net local scale is (2, 0.8, 0.8).
		Vector3 scale = magnet.localScale;
		scale.x = 2f;
		magnet.localScale = scale;
		scale = magnet.localScale;
		scale.y = 0.8f;
		magnet.localScale = scale;
		scale = magnet.localScale;
		scale.z = 0.8f;
		magnet.localScale = scale;
		
		magnet.parent = playerHand;
		// Set after parenting, so the offset is relative to the hand bone and the magnet follows
		// the hand.
		magnet.localPosition = new Vector3(-0.2f,0.1f,0);
		
		// 20 s visible, then eight 0.2 s renderer toggles ending visible, about 21.6 s in all
		// before the magnet is destroyed.
		yield return new WaitForSeconds(20);
		magnet.gameObject.renderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		magnet.gameObject.renderer.enabled = true;
		yield return new WaitForSeconds(0.2f);
		magnet.gameObject.renderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		magnet.gameObject.renderer.enabled = true;
		yield return new WaitForSeconds(0.2f);
		magnet.gameObject.renderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		magnet.gameObject.renderer.enabled = true;
		yield return new WaitForSeconds(0.2f);
		magnet.gameObject.renderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		magnet.gameObject.renderer.enabled = true;
		yield return new WaitForSeconds(0.2f);
		
		powerupMagnet = false;
		initializedMagnet = false;
		Destroy(magnet.gameObject);
		magnetShortcut.color = new Color(1, 1, 1, 1.0f);
		GameObject.Find("Powerup-Magnet").collider.enabled = true;

	}
	
	public void UpdateMagnet()
	{
	
		Vector3 thePos = thePlayer.position;
		// Every collider within 5 units of the player is checked each frame; a coin 4 units away
		// is pulled, one 6 units away is not.
		Collider[] hitColliders = Physics.OverlapSphere(thePos, 5);
		
		int i = 0;
		while (i < hitColliders.Length) 
		{
			if(!hitColliders[i]) { i++; continue; }
			// Coins whose parent is named "Crown-End" are never pulled.
			if(hitColliders[i].gameObject.tag == "Coin" && hitColliders[i].gameObject.transform.parent.name != "Crown-End")
			{
				StartCoroutine(MoveCrown(hitColliders[i].gameObject.transform, new Vector3(hitColliders[i].gameObject.transform.position.x, hitColliders[i].gameObject.transform.position.y, hitColliders[i].gameObject.transform.position.z), 0.2f));
				// Retagging right away stops the same coin from matching on later frames while it
				// is still inside the sphere during its 0.2 s flight, so each coin scores once.
				hitColliders[i].gameObject.tag = "Untagged";

				GameObject gui = GameObject.Find("GUIController");
				GUIController guiCtrl = gui.GetComponent(typeof(GUIController)) as GUIController;
				gui.audio.clip = guiCtrl.CoinSound;
				gui.audio.Play();	
				
				// Each pulled coin adds exactly 1 to the GUIController score and refreshes the
				// CrownScore label.
				guiCtrl.score = guiCtrl.score + 1;
				
				UILabel label = GameObject.Find("CrownScore").GetComponent("UILabel") as UILabel;
    			label.text = guiCtrl.score.ToString();
				
			}
			
			i++;
		}
	
	}
	
	public IEnumerator MoveCrown(Transform thisTransform, Vector3 startPos, float time)
	{
	
		// The target is a snapshot of the player's position when the flight starts; it does not
		// follow later movement.
		Vector3 endPos = new Vector3(thePlayer.position.x, thePlayer.position.y, thePlayer.position.z);
		float i = 0f;
		// With time 0.2 the rate is 5, so at 60 fps i grows by about 0.083 per frame and passes 1
		// after about 12 frames; Lerp clamps the overshoot to the end point.
		float rate = 1f/time;
		while (i < 1f) {
			
			i += Time.deltaTime * rate;
			// The check skips moving a coin destroyed meanwhile, since a destroyed Unity object
			// compares as false.
			if (thisTransform) thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
		
		if (thisTransform) Destroy(thisTransform.gameObject);
	
	}
	
}
