/*
 * Drives the level-select screen. Start stretches the background to the screen width and pins it
 * to the top. Each frame, Update shows the locked or unlocked texture and collider for each of the
 * three levels from the levelReached fields. It then loads a level when a left click's ray hits
 * that level's collider. Main fills the levelReached fields from PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public partial class MenuLevelLock : MonoBehaviour
{
    public GUITexture level1Unlocked;
    public GUITexture level1Locked;
    public GUITexture level2Unlocked;
    public GUITexture level2Locked;
    public GUITexture level3Unlocked;
    public GUITexture level3Locked;
    public GUITexture menuBG;
    public GameObject level1Collider;
    public GameObject level2Collider;
    public GameObject level3Collider;
    public int levelReached1 = 0;
    public int levelReached2 = 0;
    public int levelReached3 = 0;

    public virtual void Start()
    {
        Rect inset = menuBG.pixelInset;
        inset.width = Screen.width;
        // Height follows width to keep the background's shape. On a 1280-wide screen it is 1280 ×
        // 0.651 ≈ 833 pixels, and y = Screen.height − 833 puts its top edge at the screen top.
        inset.height = Screen.width * 0.651f;
        inset.y = Screen.height - inset.height;
        menuBG.pixelInset = inset;
    }

    public virtual void Update()
    {
        // Level 1 is always unlocked. levelReached1 of 1 also unlocks level 2 and 0 locks it; any
        // other value leaves the states as they were.
        if (levelReached1 == 1) {
            level1Unlocked.enabled = true;
            level1Locked.enabled = false;
            level1Collider.active = true;
            level2Unlocked.enabled = true;
            level2Locked.enabled = false;
            level2Collider.active = true;
        } else if (levelReached1 == 0) {
            level1Unlocked.enabled = true;
            level1Locked.enabled = false;
            level1Collider.active = true;
            level2Unlocked.enabled = false;
            level2Locked.enabled = true;
            level2Collider.active = false;
        }

        // Level 3 unlocks only when levelReached2 is exactly 2; values other than 0 and 2 change
        // nothing.
        if (levelReached2 == 2) {
            level3Unlocked.enabled = true;
            level3Locked.enabled = false;
            level3Collider.active = true;
        } else if (levelReached2 == 0) {
            level3Unlocked.enabled = false;
            level3Locked.enabled = true;
            level3Collider.active = false;
        }

        if (levelReached3 == 3) {
        } else if (levelReached3 == 0) {
        }

        if (Input.GetMouseButtonDown(0)) {
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;

            // Only colliders within 20 units of the camera count, and the level to load is chosen
            // by the hit collider's name.
            if (Physics.Raycast (ray, out hit, 20)) {
                if (hit.collider.name == "Level1Collider") {
                    Application.LoadLevel("Level1");
                }

                if (hit.collider.name == "Level2Collider") {
                    Application.LoadLevel("level2");
                }

                if (hit.collider.name == "Level3Collider") {
                    Application.LoadLevel("level3");
                }
            }
        }
    }

    public void Main()
    {
        // GetInt returns 0 for a missing key, which the Update checks treat as locked.
        levelReached1 = PlayerPrefs.GetInt("SavedLevel1");
        levelReached2 = PlayerPrefs.GetInt("SavedLevel2");
        levelReached3 = PlayerPrefs.GetInt("SavedLevel3");
    }
}
