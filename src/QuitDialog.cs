/*
 * Quit confirmation dialog: ok ends the application through Application.Quit, close dismisses the
 * dialog, and the text image is swapped for its localized texture.
 */
using UnityEngine;

public class QuitDialog : CommonDialog
{
    public SimpleButton okBtn;
    public SimpleButton closeBtn;
    public exSprite textImg;

    public override void Init()
    {
        base.Init();
        buttons.Add(okBtn);
        buttons.Add(closeBtn);
        okBtn.init();
        closeBtn.init();
        okBtn.onMouseClick = okClick;
        closeBtn.onMouseClick = Close;
        textImg.GetComponent<Renderer>().material.mainTexture = LocalizationManager.Instance.LoadResource(textImg.GetComponent<Renderer>().material.mainTexture.name) as Texture;
    }

    void okClick()
    {
        Application.Quit();
    }

}
