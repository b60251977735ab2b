// Stand-in for the NGUI plug-in: widgets keep their values; UIEventListener passes OnClick on.
// A click reaches an object through Engine.Click, which skips an object whose UIButton is disabled.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }

public class UISprite : MonoBehaviour { public string spriteName; }

public class UISlider : MonoBehaviour { public float value; }

public class UIButton : MonoBehaviour { public bool isEnabled = true; }

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}
