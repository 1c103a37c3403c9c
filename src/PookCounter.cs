/*
 * Shows a counter as an icon with an "x" number, or an infinity sign for -1, and pulses their
 * scale when the value changes. Start records each element's initial scale and shows zero. Set
 * jumps the elements to a larger or smaller scale and tweens them back.
 */
using UnityEngine;
using Holoville.HOTween;

public class PookCounter : MonoBehaviour
{
    public exSprite icon;
    public exSpriteFont number;
    public exSpriteBase infinitySign;
    public EaseType easeType;

    public float decraseScaleFactor = 0.5f;
    public float incraseScaleFactor = 1.5f;
    public float scaleTime = 1.0f;

    private Vector2 initScale;
    private Vector2 initScaleSprite;
    private Vector2 initInfSignScale;

    int oldCounter;
    public bool hideOnZero = true;

	void Start ()
    {
        initScale = number.scale;
        initScaleSprite = icon.scale;
        initInfSignScale = infinitySign.scale;
        Set(0);
	}
	
    public void Set(int counter)
    {
        number.text = "x" + counter.ToString();
        // With hideOnZero, zero hides everything and resets oldCounter, so the next nonzero value
        // always pulses as an increase.
        if (counter == 0 && hideOnZero)
        {
            oldCounter = 0;
            icon.enabled =
            number.enabled =
            infinitySign.enabled = false;

            return;
        }

        // A repeated value returns early, except -1, which replays the pulse on every call.
        if (oldCounter == counter && counter != -1)
            return;

        // Example: 3 to 5 jumps to 1.5× and shrinks back; 5 to 2 jumps to 0.5× and grows back. -1
        // counts as an increase unless the previous value was already -1.
        bool increase = (counter > oldCounter) || (counter == -1 && oldCounter != -1);
        oldCounter = counter;


        icon.enabled = true;
        number.enabled = counter > 0;
        infinitySign.enabled = counter == -1;
        // Running tweens are killed so a new pulse does not fight an unfinished one.
        HOTween.Kill(number);
        HOTween.Kill(icon);
        HOTween.Kill(infinitySign);

        float factor = (increase) ? incraseScaleFactor : decraseScaleFactor;

        number.scale = initScale * factor;
        icon.scale = initScaleSprite * factor;
        infinitySign.scale = initInfSignScale * factor;


        HOTween.To(number, scaleTime, new TweenParms().Prop("scale", initScale).Ease(easeType));
        HOTween.To(icon, scaleTime, new TweenParms().Prop("scale", initScaleSprite).Ease(easeType));
        HOTween.To(infinitySign, scaleTime, new TweenParms().Prop("scale", initInfSignScale).Ease(easeType));

    }
}
