using UnityEngine;

public delegate void OnMouseClick();

/// <summary>
/// A menu or dialog button: ButtonManager hit-tests its sprite and calls onMouseClick; while pressed it
/// shows overIndex where one is set, released normalFrameIndex.
/// </summary>
public class SimpleButton : MonoBehaviour
{
    public exSprite sprite;
    public OnMouseClick onMouseClick;
    public int normalFrameIndex;
    public int overIndex = -1;
    public int index;

    public void init()
    {
        if (sprite == null)
            sprite = GetComponent<exSprite>();
        normalFrameIndex = index = sprite.index;
    }

    /// <summary>
    /// A disabled button stays visible but ignores input.
    /// </summary>
    public void setDisabled(bool disabled)
    {
        enabled = !disabled;
    }
}
