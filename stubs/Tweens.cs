// Stand-in for the iTween and LeanTween plug-ins: one small tween component that really moves, turns or
// scales an object over time, with iTween's easing by name and LeanTween's loops.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class LTDescr : MonoBehaviour
{
    Action<float> apply;
    internal Func<float, float> ease = k => k;
    float time, elapsed;
    bool clamp, pingPong, back;

    internal static LTDescr Start(GameObject target, float time, Action<float> apply)
    {
        LTDescr tween = target.AddComponent<LTDescr>();
        tween.time = time;
        tween.apply = apply;
        return tween;
    }

    /// <summary>Restarts from the start each time the end is reached.</summary>
    public LTDescr setLoopClamp()
    {
        clamp = true;
        return this;
    }

    /// <summary>Goes back and forth.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = Mathf.Clamp(elapsed / time, 0f, 1f);
        apply(ease(back ? 1f - k : k));
        if (k < 1f)
        {
            return;
        }
        if (!clamp && !pingPong)
        {
            Destroy(this);
            return;
        }
        elapsed = 0f;
        back = pingPong && !back;
    }
}

public class iTween
{
    public enum EaseType
    {
        linear,
        easeInExpo
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        bool local = args["islocal"] is true;
        Vector3 from = local ? t.localPosition : t.position, to = (Vector3)args["position"];
        Tween(target, args, k =>
        {
            if (local) t.localPosition = from + (to - from) * k;
            else t.position = from + (to - from) * k;
        });
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        bool local = args["islocal"] is true;
        Quaternion from = local ? t.localRotation : t.rotation, to = Quaternion.Euler((Vector3)args["rotation"]);
        Tween(target, args, k =>
        {
            if (local) t.localRotation = Quaternion.Slerp(from, to, k);
            else t.rotation = Quaternion.Slerp(from, to, k);
        });
    }

    static void Tween(GameObject target, Hashtable args, Action<float> apply)
    {
        object ease = args["easetype"];
        // With no easetype this stub eases linearly, and its enum holds only linear and
        // easeInExpo, whereas iTween defaults to easeOutExpo and offers many more curves.
        EaseType type = ease is string name ? (EaseType)Enum.Parse(typeof(EaseType), name) : ease is EaseType given ? given : EaseType.linear;
        // A missing time key makes this cast throw here, where iTween falls back to a one-second
        // tween.
        LTDescr tween = LTDescr.Start(target, (float)args["time"], apply);
        if (type == EaseType.easeInExpo)
        {
            tween.ease = k => k >= 1f ? 1f : (float)Math.Pow(2, 10 * (k - 1));
        }
    }
}

public class LeanTween
{
    public static void cancel(GameObject target)
    {
        foreach (LTDescr tween in target.components.OfType<LTDescr>().ToList())
        {
            UnityEngine.Object.Destroy(tween);
        }
    }

    public static LTDescr moveLocalX(GameObject target, float to, float time)
    {
        Transform t = target.transform;
        float from = t.localPosition.x;
        return LTDescr.Start(target, time, k => t.localPosition.x = from + (to - from) * k);
    }

    public static LTDescr moveLocalY(GameObject target, float to, float time)
    {
        Transform t = target.transform;
        float from = t.localPosition.y;
        return LTDescr.Start(target, time, k => t.localPosition.y = from + (to - from) * k);
    }

    public static LTDescr scale(GameObject target, Vector3 to, float time)
    {
        Transform t = target.transform;
        Vector3 from = t.localScale;
        return LTDescr.Start(target, time, k => t.localScale = from + (to - from) * k);
    }
}
