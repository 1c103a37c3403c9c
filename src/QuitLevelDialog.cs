/*
 * In-level pause dialog. Play just closes it, select-level destroys the dialog and loads
 * SelectLevel through the level's loader prefab, and the sound button toggles mute.
 */
using UnityEngine;

public class QuitLevelDialog : CommonDialog
{
    public SimpleButton playBtn;
    public SimpleButton selectLevelBtn;
    public SimpleButton soundBtn;

    public override void Init()
    {
        base.Init();
        buttons.Add(playBtn);
        buttons.Add(selectLevelBtn);
        buttons.Add(soundBtn);
        playBtn.init();
        selectLevelBtn.init();
        soundBtn.init();
        playBtn.onMouseClick = Close;
        selectLevelBtn.onMouseClick = selectLevelClick;
        soundBtn.onMouseClick = soundClick;
        updateMuteSoundBtn(Profile.LoadSoundMute());
    }

    void selectLevelClick()
    {
        Object.Destroy(gameObject);
        Loader.LoadScene(Level.instance.loaderPrefab, "SelectLevel");
    }

    void soundClick()
    {
        bool mute = !SoundManager.GetInstance().mute;
        SoundManager.GetInstance().mute = mute;
        updateMuteSoundBtn(mute);
    }

    /// <summary>
    /// Unlike the main menu's mute button, this one also sets overIndex, so the hover frame,
    /// Sound_off_over or Sound_on_over, matches the mute state.
    /// </summary>
    void updateMuteSoundBtn(bool mute)
    {
        int index = soundBtn.sprite.atlas.GetIndexByName(mute ? "Sound_off" : "Sound_on");
        soundBtn.sprite.SetSprite(soundBtn.sprite.atlas, index);
        soundBtn.normalFrameIndex = index;
        soundBtn.overIndex = soundBtn.sprite.atlas.GetIndexByName(mute ? "Sound_off_over" : "Sound_on_over");
        soundBtn.index = index;
    }
}
