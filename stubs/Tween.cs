// Small working replacement for the tween library: a tween moves one value of an object's
// transform from its value now to a target over some seconds, frame by frame.
using System;
using UnityEngine;

public enum UTweenEaseType { Linear, QuadraticOut }

public static class UTweenEraseHelper
{
    public static Func<float, float> GetErasings(UTweenEaseType type)
    {
        if (type == UTweenEaseType.QuadraticOut) return t => t * (2 - t);
        return t => t;
    }
}

public abstract class Tween : MonoBehaviour
{
    private float from;
    private float to;
    private float duration;
    private float elapsed;
    public Func<float, float> Easing;
    public event Action OnComplete;

    protected static T Begin<T>(GameObject go, float duration, float to) where T : Tween, new()
    {
        T tween = go.AddComponent<T>();
        tween.from = tween.Value;
        tween.to = to;
        tween.duration = duration;
        return tween;
    }

    protected abstract float Value { get; set; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / duration, 1);
        Value = from + (to - from) * (Easing == null ? t : Easing(t));
        if (t >= 1)
        {
            enabled = false;
            Destroy(this);
            if (OnComplete != null) OnComplete();
        }
    }
}

public class TweenX : Tween
{
    public static TweenX Add(GameObject go, float duration, float to) { return Begin<TweenX>(go, duration, to); }

    protected override float Value
    {
        get { return transform.localPosition.x; }
        set { transform.localPosition.x = value; }
    }
}

public class TweenY : Tween
{
    public static TweenY Add(GameObject go, float duration, float to) { return Begin<TweenY>(go, duration, to); }

    protected override float Value
    {
        get { return transform.localPosition.y; }
        set { transform.localPosition.y = value; }
    }
}

public class TweenRZ : Tween
{
    public static TweenRZ Add(GameObject go, float duration, float to) { return Begin<TweenRZ>(go, duration, to); }

    protected override float Value
    {
        get { return transform.localEulerAngles.z; }
        set { transform.localEulerAngles.z = value; }
    }
}
