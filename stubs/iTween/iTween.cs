// Replacement for the iTween tween library (global class iTween): MoveTo, ScaleTo, RotateBy and
// ShakeRotation tweens driven each frame by scaled time (unscaled with "ignoretimescale"), with
// the eases and loops the game names; a finished tween lands exactly on its target and sends
// "oncomplete" with "oncompleteparams" to "oncompletetarget" (default: the tweened object).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these four of iTween's ease curves exist here, so an "easetype" string naming any other
    /// makes Enum.Parse throw in Launch.
    /// </summary>
    public enum EaseType { linear, easeInCubic, easeOutBack, easeOutExpo }

    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Shake }

    Kind kind;
    Vector3 from, to;
    float duration, elapsed;
    bool forward = true;
    EaseType ease;
    LoopType loop;
    bool unscaled;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;
    System.Random shake = new System.Random(1);

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.position;
        Launch(target, Kind.Move, start, Target(args, start), args, EaseType.easeOutExpo);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localScale;
        Launch(target, Kind.Scale, start, Target(args, start, "scale"), args, EaseType.easeOutExpo);
    }

    /// <summary>Amounts are whole turns about each axis, added to the local rotation.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localEulerAngles;
        Vector3 turns = Target(args, Vector3.zero, "amount");
        Launch(target, Kind.Rotate, start, start + turns * 360f, args, EaseType.easeOutExpo);
    }

    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localEulerAngles;
        Launch(target, Kind.Shake, start, Target(args, Vector3.zero, "amount"), args, EaseType.linear);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in Tweens(target)) tween.Finish(false);
    }

    static iTween[] Tweens(GameObject target)
    {
        return target.components.OfType<iTween>().Where(t => !t.destroyed).ToArray();
    }

    static Vector3 Target(Hashtable args, Vector3 start, string vectorKey = "position")
    {
        Vector3 target = args.ContainsKey(vectorKey) ? (Vector3)args[vectorKey] : start;
        if (args.ContainsKey("x")) target.x = Number(args["x"]);
        if (args.ContainsKey("y")) target.y = Number(args["y"]);
        if (args.ContainsKey("z")) target.z = Number(args["z"]);
        return target;
    }

    static float Number(object value) { return Convert.ToSingle(value); }

    static void Launch(GameObject target, Kind kind, Vector3 from, Vector3 to, Hashtable args, EaseType defaultEase)
    {
        foreach (iTween old in Tweens(target))
            if (old.kind == kind) old.Finish(false);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.from = from;
        tween.to = to;
        tween.ease = args.ContainsKey("easetype") ? (args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString())) : defaultEase;
        tween.loop = args.ContainsKey("looptype") ? (args["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString())) : LoopType.none;
        tween.unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        tween.onCompleteParams = args["oncompleteparams"];
        // Only the keys read in this method are honoured; "delay" and iTween's other keys are
        // ignored here, so every tween starts on the next Update.
        if (args.ContainsKey("time")) tween.duration = Number(args["time"]);
        else if (args.ContainsKey("speed")) tween.duration = Vector3.Distance(from, to) / Number(args["speed"]);
        else tween.duration = 1f;
    }

    void Update()
    {
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (duration <= 0f || elapsed >= duration)
        {
            if (loop == LoopType.none) { Finish(true); return; }
            elapsed = duration <= 0f ? 0f : elapsed % duration;
            if (loop == LoopType.pingPong) forward = !forward;
        }
        float t = duration <= 0f ? 1f : elapsed / duration;
        Apply(Ease(forward ? t : 1f - t));
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            default: return t;
        }
    }

    void Apply(float t)
    {
        Vector3 value = from + (to - from) * t;
        switch (kind)
        {
            case Kind.Move: transform.position = value; break;
            case Kind.Scale: transform.localScale = value; break;
            case Kind.Rotate: transform.localRotation = Quaternion.Euler(value); break;
            case Kind.Shake:
                Vector3 amount = to * (loop == LoopType.none ? 1f - t : 1f);
                transform.localRotation = Quaternion.Euler(from + new Vector3(Jitter(amount.x), Jitter(amount.y), Jitter(amount.z)));
                break;
        }
    }

    float Jitter(float amount) { return amount * (float)(shake.NextDouble() * 2.0 - 1.0); }

    void Finish(bool complete)
    {
        if (complete) Apply(kind == Kind.Shake ? 1f : (forward ? 1f : 0f));
        if (kind == Kind.Shake) transform.localRotation = Quaternion.Euler(from);
        DestroyImmediate(this);
        if (complete && onComplete != null && onCompleteTarget) onCompleteTarget.SendMessage(onComplete, onCompleteParams);
    }
}
