using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the mouse into button clicks: a press and then a release inside the same active, enabled
/// button's sprite rectangle calls its onMouseClick.
/// </summary>
public class ButtonManager
{
    List<SimpleButton> buttons;
    SimpleButton pressedBtn;

    public ButtonManager(List<SimpleButton> buttons)
    {
        this.buttons = buttons;
    }

    /// <summary>
    /// mousePos is in world space, as the sprites are.
    /// </summary>
    public void buttonsRectProcess(Vector2 mousePos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressedBtn = buttons.Find(btn => IsOver(btn, mousePos));
            if (pressedBtn != null && pressedBtn.overIndex >= 0)
                ShowFrame(pressedBtn, pressedBtn.overIndex);
        }
        else if (Input.GetMouseButtonUp(0) && pressedBtn != null)
        {
            SimpleButton btn = pressedBtn;
            pressedBtn = null;
            ShowFrame(btn, btn.normalFrameIndex);
            if (IsOver(btn, mousePos) && btn.onMouseClick != null)
                btn.onMouseClick();
        }
    }

    static bool IsOver(SimpleButton btn, Vector2 mousePos)
    {
        if (!btn || !btn.enabled || !btn.gameObject.activeInHierarchy)
            return false;
        Vector3 pos = btn.sprite.transform.position;
        float halfWidth = btn.sprite.width * btn.sprite.scale.x / 2;
        float halfHeight = btn.sprite.height * btn.sprite.scale.y / 2;
        return mousePos.x >= pos.x - halfWidth && mousePos.x <= pos.x + halfWidth
            && mousePos.y >= pos.y - halfHeight && mousePos.y <= pos.y + halfHeight;
    }

    static void ShowFrame(SimpleButton btn, int frame)
    {
        btn.index = frame;
        btn.sprite.SetSprite(btn.sprite.atlas, frame);
    }
}
