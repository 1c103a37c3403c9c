/*
 * Dialog that registers its close button with the CommonDialog button list and replaces its text
 * image with the localized texture that has the same name.
 */
using UnityEngine;

public class NotInetDialog : CommonDialog
{
    public SimpleButton closeBtn;
    public exSprite textImg;

    public override void Init()
    {
        base.Init();
        buttons.Add(closeBtn);
        closeBtn.init();
        closeBtn.onMouseClick = Close;
        textImg.GetComponent<Renderer>().material.mainTexture = LocalizationManager.Instance.LoadResource(textImg.GetComponent<Renderer>().material.mainTexture.name) as Texture;
    }
}
