/*
 * Runs a character picker in which a full-screen SwipeControl chooses an index into obj. Update
 * slides the models and names the focused one. makeSelection either opens an in-app purchase for a
 * locked character or saves the choice and loads the next scene. Purchase results arrive through
 * events subscribed while the component is enabled, and a success stores a PlayerPrefs flag and
 * re-enters makeSelection at that index. The same flags decide, at start and after each purchase,
 * which lock overlays are removed.
 */
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Example3DObjects : UnityEngine.MonoBehaviour
{
    public SwipeControl swipeCtrl;
    /// <summary>
    /// Each entry is one character model, and its index is the SwipeControl value that selects it.
    /// Update overwrites its x and z every frame.
    /// </summary>
    public UnityEngine.Transform[] obj = new UnityEngine.Transform[] { };
    /// <summary>
    /// The focused model always sits at minXPos, and a model maxValue steps further along sits at
    /// maxXPos.
    /// </summary>
    public float minXPos;
    public float maxXPos = 115;
    private float xDist;
    private float xDistFactor;
    private float swipeSmoothFactor = 1;
    private float rememberYPos;
    private UnityEngine.Vector2 velocity;
    public float smoothTime = 0.3f;
    private bool hasLoadedProductData = false;
    private UILabel nameLabel;
    public void Start() {
        xDist = maxXPos - minXPos;
        xDistFactor = 1f / xDist;
        nameLabel = UnityEngine.GameObject.Find("PlayerName").GetComponent("UILabel") as UILabel;
        if (swipeCtrl == null) {
            swipeCtrl = (SwipeControl)gameObject.AddComponent(typeof(SwipeControl));
        }
        // Auto setup is skipped so the rect, range and start value below are in place before the
        // explicit Setup call.
        swipeCtrl.skipAutoSetup = true;
        swipeCtrl.clickEdgeToSwitch = false;
        swipeCtrl.SetMouseRect(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height));
        // Values run from 0 to obj.Length - 1, one per model, and start on index 1.
        swipeCtrl.maxValue = obj.Length - 1;
        swipeCtrl.currentValue = 1;
        swipeCtrl.startValue = 1;
        swipeCtrl.partWidth = 200;
        swipeCtrl.Setup();
        // Turns one value step into a fraction of xDist; with seven models maxValue is 6, so each
        // step is one sixth of the span.
        swipeSmoothFactor = 1f / swipeCtrl.maxValue;
        rememberYPos = obj[0].position.y;
        // A bought character loses its lock overlay, and two of them also lose a badge object.
        if (UnityEngine.PlayerPrefs.GetInt("BoughtBrunette", 0) == 1) {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("LockedBrunette"));
        }
        if (UnityEngine.PlayerPrefs.GetInt("BoughtGrimmy", 0) == 1) {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("LockedGrimmy"));
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("MostPopular"));
        }
        if (UnityEngine.PlayerPrefs.GetInt("BoughtMermaid", 0) == 1) {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("LockedMermaid"));
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("NewLabel"));
        }
        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
    }
    /// <summary>
    /// Both coroutines wait 0.1 s and then shift the current value by one.
    /// </summary>
    public System.Collections.IEnumerator moveLeft() {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        swipeCtrl.currentValue--;
    }
    public System.Collections.IEnumerator moveRight() {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        swipeCtrl.currentValue++;
    }
    /// <summary>
    /// Subscribing here and removing in OnDisable keeps purchase callbacks from reaching this
    /// component while it is disabled or destroyed.
    /// </summary>
    public void OnEnable() {
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }
    public void OnDisable() {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }
    public void purchaseSucceededEvent(GooglePurchase purchase) {
        string productId = purchase.productId;
        // The product is consumed at once, so ownership is kept only by the PlayerPrefs flag set
        // below.
        GoogleIAB.consumeProduct(productId);
        UnityEngine.Debug.Log("purchaseSucceededEvent: " + productId + ", payload: " + purchase.developerPayload);
        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogScreen("Purchased " + productId);
        }
        UnityEngine.GameObject dialog = UnityEngine.GameObject.Find("DialogGUI");
        dialog.SendMessage("ShowDialog");
        dialog.SendMessage("SetDialogTitle", "Purchase Success");
        dialog.SendMessage("SetDialogBody", "Have fun!");
        // The flag must be stored before makeSelection starts. The coroutine runs to its first
        // yield immediately and would otherwise open the purchase again.
        if (productId == "brunette") {
            UnityEngine.PlayerPrefs.SetInt("BoughtBrunette", 1);
            swipeCtrl.currentValue = 6;
            StartCoroutine(makeSelection());
        }
        if (productId == "grimmy") {
            UnityEngine.PlayerPrefs.SetInt("BoughtGrimmy", 1);
            swipeCtrl.currentValue = 4;
            StartCoroutine(makeSelection());
        }
        if (productId == "mermaid") {
            UnityEngine.PlayerPrefs.SetInt("BoughtMermaid", 1);
            swipeCtrl.currentValue = 5;
            StartCoroutine(makeSelection());
        }
        // Rechecks all three flags, not only the product just bought, so overlay removal follows
        // the same rules as in Start.
        if (UnityEngine.PlayerPrefs.GetInt("BoughtBrunette", 0) == 1) {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("LockedBrunette"));
        }
        if (UnityEngine.PlayerPrefs.GetInt("BoughtGrimmy", 0) == 1) {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("LockedGrimmy"));
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("MostPopular"));
        }
        if (UnityEngine.PlayerPrefs.GetInt("BoughtMermaid", 0) == 1) {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("LockedMermaid"));
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("NewLabel"));
        }
    }
    public void purchaseFailedEvent(string productId) {
        UnityEngine.GameObject dialog = UnityEngine.GameObject.Find("DialogGUI");
        dialog.SendMessage("ShowDialog");
        dialog.SendMessage("SetDialogTitle", "Purchase Failed");
        dialog.SendMessage("SetDialogBody", "Purchase could not be completed.");
    }
    public System.Collections.IEnumerator makeSelection() {
        // Indices 4, 5 and 6 are paid. Without the stored flag, the purchase flow opens and the
        // coroutine ends before any selection is saved.
        if (swipeCtrl.currentValue == 6 && UnityEngine.PlayerPrefs.GetInt("BoughtBrunette", 0) == 0) {
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("brunette");
            yield break;
        }
        if (swipeCtrl.currentValue == 4 && UnityEngine.PlayerPrefs.GetInt("BoughtGrimmy", 0) == 0) {
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("grimmy");
            yield break;
        }
        if (swipeCtrl.currentValue == 5 && UnityEngine.PlayerPrefs.GetInt("BoughtMermaid", 0) == 0) {
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("mermaid");
            yield break;
        }
        // Index 4 plays a different animation clip from the other models.
        if (swipeCtrl.currentValue == 4) {
            obj[swipeCtrl.currentValue].FindChild("Player").animation.CrossFade("idle2");
        }
        else {
            obj[swipeCtrl.currentValue].FindChild("Player").animation.CrossFade("Victory_Version4");
        }
        // Stores the chosen character under PlayerSelection. The analytics call reads it back with
        // a default when no index matched.
        if (swipeCtrl.currentValue == 0) {
            UnityEngine.PlayerPrefs.SetString("PlayerSelection", "Jimmy");
        }
        if (swipeCtrl.currentValue == 1) {
            UnityEngine.PlayerPrefs.SetString("PlayerSelection", "Pat");
        }
        if (swipeCtrl.currentValue == 2) {
            UnityEngine.PlayerPrefs.SetString("PlayerSelection", "Scott");
        }
        if (swipeCtrl.currentValue == 3) {
            UnityEngine.PlayerPrefs.SetString("PlayerSelection", "Girl1");
        }
        if (swipeCtrl.currentValue == 4) {
            UnityEngine.PlayerPrefs.SetString("PlayerSelection", "Grimmy");
            UnityEngine.GameObject.Find("Achievements Manager").SendMessage("addAchievement", "A14");
            UnityEngine.GameObject.Find("Achievements Manager").SendMessage("processAchievements");
        }
        if (swipeCtrl.currentValue == 5) {
            UnityEngine.PlayerPrefs.SetString("PlayerSelection", "Mermaid");
        }
        if (swipeCtrl.currentValue == 6) {
            UnityEngine.PlayerPrefs.SetString("PlayerSelection", "Girl2");
        }
        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogScreen("Picked Character " + UnityEngine.PlayerPrefs.GetString("PlayerSelection", "Pat"));
        }
        // The animation gets 1.5 s and then the transition gets 2.5 s before the scene change.
        yield return new UnityEngine.WaitForSeconds(1.5f);
        UnityEngine.GameObject.Find("CrownTransition").SendMessage("startIntro");
        yield return new UnityEngine.WaitForSeconds(2.5f);
        UnityEngine.Application.LoadLevel("WorldSelection");
    }
    public void Update() {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.LeftArrow)) {
            StartCoroutine(moveLeft());
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.RightArrow)) {
            StartCoroutine(moveRight());
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return)) {
            StartCoroutine(makeSelection());
        }
        // The label follows the raw current value, and any value outside 0 to 6 leaves the
        // previous text.
        if (swipeCtrl.currentValue == 0) {
            nameLabel.text = "Jimmy";
        }
        if (swipeCtrl.currentValue == 1) {
            nameLabel.text = "Pat";
        }
        if (swipeCtrl.currentValue == 2) {
            nameLabel.text = "Scott";
        }
        if (swipeCtrl.currentValue == 3) {
            nameLabel.text = "Virginia";
        }
        if (swipeCtrl.currentValue == 4) {
            nameLabel.text = "Grimmy";
        }
        if (swipeCtrl.currentValue == 5) {
            nameLabel.text = "Mermaid";
        }
        if (swipeCtrl.currentValue == 6) {
            nameLabel.text = "Gaby";
        }
        {
            // x = minXPos + (i − smoothValue) × xDist / maxValue. With minXPos 0, maxXPos 115 and
            // maxValue 6, model 2 at smoothValue 1 lands at about 19.2.
            for (int i = 0; i < obj.Length; i++) {
                float x = minXPos + i * (xDist * swipeSmoothFactor) - swipeCtrl.smoothValue * swipeSmoothFactor * xDist;
                UnityEngine.Vector3 position = obj[i].position;
                position.x = x;
                obj[i].position = position;
                // The focused model is pulled forward to z −1.5. At distance 0.5 it sits at −0.75,
                // and at distance 1 or more it sits at 0.
                float z = -1.5f * (1 - UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Abs(i - swipeCtrl.smoothValue), 0f, 1f));
                position = obj[i].position;
                position.z = z;
                obj[i].position = position;
            }
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) {
            UnityEngine.Application.LoadLevel("Main_Menu");
        }
    }

    /// <summary>
    /// Repeats the field initializer values; Unity then applies serialized inspector values to the
    /// public fields.
    /// </summary>
    public Example3DObjects()
    {
        maxXPos = 115;
        swipeSmoothFactor = 1;
        smoothTime = 0.3f;
    }
}
