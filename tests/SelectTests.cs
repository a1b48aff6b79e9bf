/*
 * Tests the character carousel. Select builds the swipe control with seven characters, a name
 * label, a dialog parked off screen and the lock and badge objects. Keys, finger messages and the
 * store's purchase event drive it. Results show up as the name label, PlayerPrefs entries, playing
 * animations, destroyed lock objects and the level the host was asked for.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectTests : Scene
{
    static Example3DObjects Select()
    {
        Make("PlayerName", typeof(UILabel));
        // The dialog is parked 4000 units down; a shown dialog is moved to local zero.
        DialogGUI dialog = Make("DialogGUI", new Vector3(0, -4000, 0), typeof(DialogGUI)).GetComponent<DialogGUI>();
        dialog.dialogTitle = Make("Title", typeof(UILabel)).GetComponent<UILabel>();
        dialog.dialogBody = Make("Body", typeof(UILabel)).GetComponent<UILabel>();
        foreach (string name in new[] { "Achievements Manager", "CrownTransition", "LockedGrimmy", "LockedMermaid", "LockedBrunette", "MostPopular", "NewLabel" })
            Make(name);
        Example3DObjects select = Make("SwipeControl", typeof(Example3DObjects)).GetComponent<Example3DObjects>();
        // Each obj entry is the CharacterN parent, whose Player child holds the Animation the
        // tests read.
        select.obj = Enumerable.Range(0, 7).Select(i => Child(Make("Character" + i), "Player", typeof(Animation)).transform.parent).ToArray();
        return select;
    }

    [Fact]
    public void ArrowsMoveTheCarouselAndReturnStoresAFreeCharacter()
    {
        Example3DObjects select = Select();
        Run(1 / 32f);
        // The carousel starts at index 1, Pat. One step right gives 2, and one step left from
        // there gives 0, as the PrevNext test shows.
        Assert.Equal("Pat", Label("PlayerName"));
        Press(KeyCode.RightArrow);
        Run(0.2f);
        Assert.Equal("Scott", Label("PlayerName"));
        Run(2f);
        // Settled after 2 s, index 2 sits at x 0, z −1.5, and its neighbour at 115/6 ≈ 19.17.
        Assert.Equal(0f, select.obj[2].position.x, 2);
        Assert.Equal(-1.5f, select.obj[2].position.z, 2);
        Assert.Equal(115f / 6, select.obj[3].position.x, 2);
        Press(KeyCode.Return);
        Assert.Equal("Scott", PlayerPrefs.GetString("PlayerSelection"));
        Assert.Equal("Victory_Version4", select.obj[2].Find("Player").animation.playing);
        // 131 frames after the choice, the world selection is asked for.
        Run(4.1f);
        Assert.Equal("WorldSelection", Host.levelAsked);
    }

    [Fact]
    public void ALockedCharacterGoesToTheStoreWhichAnswersUnpaid()
    {
        Example3DObjects select = Select();
        Run(1 / 32f);
        // Index 6 is locked, so Return shows its name and opens the store. The store here answers
        // with a failed purchase, so nothing is bought, stored or loaded.
        select.swipeCtrl.currentValue = 6;
        Press(KeyCode.Return);
        Assert.Equal("Gaby", Label("PlayerName"));
        Assert.Equal("Purchase Failed", Label("Title"));
        Assert.Equal(Vector3.zero, GameObject.Find("DialogGUI").transform.localPosition);
        Assert.Equal(0, PlayerPrefs.GetInt("BoughtBrunette"));
        Run(4.5f);
        Assert.Equal("", PlayerPrefs.GetString("PlayerSelection"));
        Assert.Null(Host.levelAsked);
    }

    [Fact]
    public void APurchaseSuccessStoresTheCharacterRemovesItsLockAndSelectsIt()
    {
        Select();
        Run(1 / 32f);
        // Only the mermaid's lock is removed by this purchase.
        GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "mermaid" });
        Run(1 / 32f);
        Assert.Equal(1, PlayerPrefs.GetInt("BoughtMermaid"));
        Assert.Null(GameObject.Find("LockedMermaid"));
        Assert.NotNull(GameObject.Find("LockedGrimmy"));
        Assert.Equal("Purchase Success", Label("Title"));
        Assert.Equal("Mermaid", PlayerPrefs.GetString("PlayerSelection"));
    }

    [Fact]
    public void StartRemovesTheLocksOfBoughtCharactersWhichThenSelectAndEscapeGoesBack()
    {
        // A character bought earlier has its lock and the MostPopular badge removed at start,
        // while unbought locks stay.
        PlayerPrefs.SetInt("BoughtGrimmy", 1);
        Example3DObjects select = Select();
        Run(1 / 32f);
        Assert.Null(GameObject.Find("LockedGrimmy"));
        Assert.Null(GameObject.Find("MostPopular"));
        Assert.NotNull(GameObject.Find("LockedBrunette"));
        select.swipeCtrl.currentValue = 4;
        Press(KeyCode.Return);
        Assert.Equal("Grimmy", PlayerPrefs.GetString("PlayerSelection"));
        // Choosing Grimmy plays idle2, not the victory clip Scott played.
        Assert.Equal("idle2", select.obj[4].Find("Player").animation.playing);
        Press(KeyCode.Escape);
        Assert.Equal("Main_Menu", Host.levelAsked);
    }

    [Fact]
    public void PrevNextSinksOnFingerDownAndMovesTheCarouselOnFingerUp()
    {
        Example3DObjects select = Select();
        GameObject next = Make("Next", typeof(PrevNext));
        next.GetComponent<PrevNext>().Direction = "right";
        GameObject prev = Make("Prev", typeof(PrevNext));
        prev.GetComponent<PrevNext>().Direction = "left";
        Run(1 / 32f);
        next.SendMessage("OnFingerDown");
        // A finger down sinks the button 0.1 along z. A finger up raises it back and steps the
        // carousel.
        Assert.Equal(0.1f, next.transform.position.z, 3);
        next.SendMessage("OnFingerUp");
        Assert.Equal(0f, next.transform.position.z, 3);
        Run(0.2f);
        Assert.Equal(2, select.swipeCtrl.currentValue);
        // Two steps left sent in the same frame both count, going from 2 to 0.
        prev.SendMessage("OnFingerUp");
        prev.SendMessage("OnFingerUp");
        Run(0.2f);
        Assert.Equal(0, select.swipeCtrl.currentValue);
    }

    [Fact]
    public void MakeSelectionClickSelectsTheCurrentCharacter()
    {
        Select();
        GameObject button = Make("Select", typeof(MakeSelection));
        Run(1 / 32f);
        button.SendMessage("OnClick");
        Assert.Equal("Pat", PlayerPrefs.GetString("PlayerSelection"));
    }

    [Fact]
    public void Example3DGivesEachSwipeControlItsRowAndTurnsIt()
    {
        // The camera sits 10 units back so both rows project onto the screen.
        Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera)).tag = "MainCamera";
        SwipeControl top = Make("Top", new Vector3(0, 2, 0), typeof(SwipeControl)).GetComponent<SwipeControl>();
        SwipeControl low = Make("Low", new Vector3(0, -2, 0), typeof(SwipeControl)).GetComponent<SwipeControl>();
        Make("Rows", typeof(Example3D)).GetComponent<Example3D>().swipeCtrl = new[] { top, low };
        Run(0.6f);
        // After 0.6 s each row has been configured, and the lower one reports maxValue 10.
        Assert.Equal(10, low.maxValue);
        Vector3 at = Camera.main.WorldToScreenPoint(top.transform.position);
        Host.MouseDown(at);
        Run(1 / 32f);
        // A 400-pixel drag left over the top row moves only that row, to index 1, turned to 90°
        // about y.
        Host.MoveMouse(new Vector2(at.x - 400, at.y));
        Run(1 / 32f);
        Host.MouseUp();
        Run(2f);
        Assert.Equal(1, top.currentValue);
        Assert.Equal(0, low.currentValue);
        Assert.Equal(90f, top.transform.eulerAngles.y, 1);
    }
}
