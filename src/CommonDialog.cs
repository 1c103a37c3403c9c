using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the modal dialogs: ShowDialog instantiates the prefab and calls Init, where a dialog adds its
/// buttons; Close destroys it and calls back whoever showed it.
/// </summary>
public class CommonDialog : MonoBehaviour
{
    public List<SimpleButton> buttons;

    private ButtonManager buttonManager;
    private OnMouseClick onClose;

    public static void ShowDialog(CommonDialog prefab, OnMouseClick onClose)
    {
        CommonDialog dialog = Instantiate(prefab) as CommonDialog;
        dialog.Init();
        dialog.onClose = onClose;
    }

    public virtual void Init()
    {
        buttons = new List<SimpleButton>();
        buttonManager = new ButtonManager(buttons);
    }

    void Update()
    {
        buttonManager.buttonsRectProcess(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    }

    public void Close()
    {
        Destroy(gameObject);
        if (onClose != null)
            onClose();
    }
}
