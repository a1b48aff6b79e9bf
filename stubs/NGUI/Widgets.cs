// Stand-in for the NGUI widgets the scripts set (UILabel, UISprite, UISlicedSprite, UIRoot,
// TypewriterEffect). Nothing is drawn: each keeps the values the scripts give it. Own code,
// written from the scripts' calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class UISlicedSprite : UISprite
{
    public string spriteName = "";
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

// Only enabled and disabled by the scripts.
public class TypewriterEffect : MonoBehaviour
{
}
