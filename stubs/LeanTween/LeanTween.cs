// Stand-in for the LeanTween plugin (not its code): small working tweens of what the game calls,
// written from its callers. A runner object of the scene steps them each frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeOutCubic,
    easeInOutQuad,
    easeOutExpo,
}

public class LTDescr
{
    public int id;
    internal GameObject m_target;
    internal float m_fTime;
    internal float m_fElapsed;
    internal LeanTweenType m_ease = LeanTweenType.linear;
    internal Action<float> m_apply;

    public LTDescr setEase(LeanTweenType ease)
    {
        m_ease = ease;
        return this;
    }
}

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> s_tweens = new List<LTDescr>();
    private static LeanTween s_runner;
    private static int s_nextId;

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.position;
        return Add(gameObject, time, ratio => gameObject.transform.position = Vector3.Lerp(from, to, ratio));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localPosition;
        return Add(gameObject, time, ratio => gameObject.transform.localPosition = Vector3.Lerp(from, to, ratio));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        return Add(gameObject, time, ratio => gameObject.transform.localScale = Vector3.Lerp(from, to, ratio));
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, ratio => callOnUpdate(from + (to - from) * ratio));
    }

    /// <summary>Fades a sprite's colour, else the renderer's material colour.</summary>
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        Renderer renderer = gameObject.GetComponent<Renderer>();
        SpriteRenderer sprite = renderer as SpriteRenderer;
        float from = sprite != null ? sprite.color.a : renderer.material.color.a;
        return Add(gameObject, time, ratio =>
        {
            float a = Mathf.Lerp(from, to, ratio);
            if (sprite != null)
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, a);
            }
            else
            {
                Color c = renderer.material.color;
                renderer.material.color = new Color(c.r, c.g, c.b, a);
            }
        });
    }

    /// <summary>
    /// callOnComplete is ignored here. In LeanTween, passing true runs the cancelled tween's
    /// onComplete callback.
    /// </summary>
    public static void cancel(GameObject gameObject, int uniqueId, bool callOnComplete = false)
    {
        s_tweens.RemoveAll(tween => tween.id == uniqueId && tween.m_target == gameObject);
    }

    private static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        if (s_runner == null)
        {
            s_tweens.Clear();
            s_runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        var tween = new LTDescr { id = ++s_nextId, m_target = target, m_fTime = time, m_apply = apply };
        s_tweens.Add(tween);
        return tween;
    }

    private static float Ease(LeanTweenType ease, float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutCubic:
                return 1f - (1f - t) * (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            default:
                return t;
        }
    }

    private void Update()
    {
        foreach (LTDescr tween in s_tweens.ToArray())
        {
            if (tween.m_target == null)
            {
                s_tweens.Remove(tween);
                continue;
            }
            tween.m_fElapsed += Time.deltaTime;
            float ratio = tween.m_fTime <= 0f ? 1f : Mathf.Clamp(tween.m_fElapsed / tween.m_fTime, 0f, 1f);
            tween.m_apply(Ease(tween.m_ease, ratio));
            if (ratio >= 1f)
            {
                s_tweens.Remove(tween);
            }
        }
    }
}
