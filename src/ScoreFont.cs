/*
 * Floating score text. Awake builds one paused tween that moves the font up by showScoreOffset
 * relative to where it starts. AutoKill(false) keeps the tween alive so StartEffect can replay it,
 * and on completion it notifies the level's gui.
 */
using UnityEngine;
using Holoville.HOTween;

public class ScoreFont : MonoBehaviour
{
    public float showScoreOffset;
    public float showScoreTime = 1.0f;
    public EaseType showScoreEase;
    public exSpriteFont font;

    Tweener tweener;

    void Awake()
    {
        tweener = HOTween.To(font.transform, showScoreTime, new TweenParms().
            Prop("localPosition", new Vector3(0, showScoreOffset, 0), true).Ease(showScoreEase)
            .OnComplete(OnEndTween).AutoKill(false));

        tweener.Pause();
    }

    public void StartEffect()
    {
        tweener.Restart();
    }

    void OnEndTween()
    {
        Level.instance.gui.OnEndShowScore(this);
    }
}
