// Stand-in for DOTween (DG.Tweening): the tweens GamingUI makes, played on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public enum Ease { Linear, OutBack }

public class Tweener
{
    internal Action<float> set;
    internal float from, to, duration, elapsed;
    Ease ease;

    // Sets the value for the time played; false once the end value is set.
    internal bool Step()
    {
        const float s = 1.70158f;
        float t = Math.Min(1, (elapsed += Time.deltaTime) / duration), back = t - 1;
        set(t == 1 ? to : from + (to - from) * (ease == Ease.Linear ? t : back * back * ((s + 1) * back + s) + 1));
        return t < 1;
    }

    public Tweener SetEase(Ease ease)
    {
        this.ease = ease;
        return this;
    }
}

public static class ShortcutExtensions
{
    class Runner : MonoBehaviour
    {
        internal readonly List<Tweener> playing = new();
        void Update() => playing.RemoveAll(tween => !tween.Step());
    }

    static Runner runner;

    // The start value is read now; a duration of 0 sets the end value at once.
    static Tweener Play(float from, float to, float duration, Action<float> set)
    {
        var tween = new Tweener { from = from, to = to, duration = duration, set = set };
        runner ??= new GameObject("[DOTween]").AddComponent<Runner>();
        if (duration > 0) runner.playing.Add(tween);
        else set(to);
        return tween;
    }

    public static Tweener DOFade(this Image target, float endValue, float duration) =>
        Play(target.color.a, endValue, duration, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a));
    public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
        Play(target.alpha, endValue, duration, a => target.alpha = a);
    public static Tweener DOScale(this Transform target, float endValue, float duration) =>
        Play(target.localScale.x, endValue, duration, s => target.localScale = Vector3.one * s);
}
