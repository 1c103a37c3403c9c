// Small working replacement of the Holoville.HOTween tween library (not served by any registry):
// moves a target's Vector2, Vector3 or Color field or property towards its end value over frame time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType { Linear }

    public delegate void TweenCallback();

    public class TweenParms
    {
        internal List<(string name, object end, bool relative)> props = new List<(string, object, bool)>();
        internal TweenCallback onComplete;
        internal bool autoKill = true;

        public TweenParms Prop(string name, object end) { return Prop(name, end, false); }
        public TweenParms Prop(string name, object end, bool relative) { props.Add((name, end, relative)); return this; }
        /// <summary>
        /// The ease type is ignored and every tween interpolates linearly, whereas HOTween applies
        /// the chosen ease curve.
        /// </summary>
        public TweenParms Ease(EaseType ease) { return this; }
        public TweenParms OnComplete(TweenCallback callback) { onComplete = callback; return this; }
        public TweenParms AutoKill(bool autoKill) { this.autoKill = autoKill; return this; }
    }

    public class Tweener
    {
        internal object target;
        internal float duration, elapsed;
        internal TweenParms parms;
        internal object[] from, to;
        internal bool paused;

        public void Pause() { paused = true; }

        public void Restart()
        {
            elapsed = 0;
            paused = false;
            Apply(0);
            if (!HOTween.tweens.Contains(this))
                HOTween.tweens.Add(this);
        }

        internal void Apply(float t)
        {
            for (int i = 0; i < from.Length; i++)
            {
                // Only Vector2, Vector3 and Color members are interpolated here, whereas HOTween
                // also tweens floats, ints and other types.
                object a = from[i], b = to[i], value = a is Vector2 v2 ? Vector2.Lerp(v2, (Vector2)b, t)
                    : a is Vector3 v3 ? Vector3.Lerp(v3, (Vector3)b, t) : (object)Color.Lerp((Color)a, (Color)b, t);
                HOTween.Member(target, parms.props[i].name, value);
            }
        }

        internal void Step(float deltaTime)
        {
            elapsed += deltaTime;
            Apply(duration > 0 ? System.Math.Min(elapsed / duration, 1) : 1);
            if (elapsed < duration)
                return;
            paused = true;
            if (parms.autoKill)
                HOTween.tweens.Remove(this);
            parms.onComplete?.Invoke();
        }
    }

    public static class HOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tweener t in tweens.ToList())
                    if (t.target is Object o && !o)
                        tweens.Remove(t);
                    else if (!t.paused && tweens.Contains(t))
                        t.Step(Time.deltaTime);
            }
        }

        internal static object Member(object target, string name, object value)
        {
            PropertyInfo p = target.GetType().GetProperty(name);
            FieldInfo f = target.GetType().GetField(name);
            if (value != null)
            {
                if (p != null) p.SetValue(target, value);
                else f.SetValue(target, value);
            }
            return p != null ? p.GetValue(target) : f.GetValue(target);
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (!Object.FindObjectOfType(typeof(Runner)))
            {
                var go = new GameObject("HOTween");
                Object.DontDestroyOnLoad(go);
                go.AddComponent<Runner>();
            }
            var tweener = new Tweener { target = target, duration = duration, parms = parms };
            tweener.from = parms.props.Select(p => Member(target, p.name, null)).ToArray();
            tweener.to = parms.props.Select((p, i) => p.relative ? (Vector3)tweener.from[i] + (Vector3)p.end : p.end).ToArray();
            tweens.Add(tweener);
            return tweener;
        }

        public static void Kill(object target)
        {
            tweens.RemoveAll(t => t.target == target);
        }
    }
}
