// Replacement for the NGUI widgets that the game's scripts call, written from those calls.
// Nothing is drawn: the widgets hold the state that a renderer would show.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = new Color(1, 1, 1, 1);

    /// <summary>The printed width, which grows with the text: a fixed width per character.</summary>
    public int width => 20 * (text ?? string.Empty).Length;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public int width;
    public int height;
}

public class UIToggle : MonoBehaviour
{
    public bool value;

    /// <summary>A click flips the toggle.</summary>
    void OnClick()
    {
        value = !value;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UIGrid : MonoBehaviour
{
    const float cellHeight = 60;

    /// <summary>Places the active children one cell apart, in order, from the top.</summary>
    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(0, -cellHeight * row++, 0);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    Vector3 start;

    void Awake()
    {
        start = transform.localPosition;
    }

    /// <summary>Moves the content back to where it started.</summary>
    public void ResetPosition()
    {
        transform.localPosition = start;
    }
}

public class UIInput : MonoBehaviour
{
    public bool isSelected;
    public UILabel label;
}

public class BetterList<T>
{
    readonly List<T> items = new List<T>();

    public int size => items.Count;

    public void Add(T item)
    {
        items.Add(item);
    }

    /// <summary>Removes and returns the last item.</summary>
    public T Pop()
    {
        T item = items[items.Count - 1];
        items.RemoveAt(items.Count - 1);
        return item;
    }
}
