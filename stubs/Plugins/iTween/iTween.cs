// Stand-in for the iTween plug-in: MoveTo and RotateTo really move or turn the object over game time,
// after the delay, then send "oncomplete" to "oncompletetarget" or to the moved object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
        easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
        easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
        easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    // The arguments of the tween being added: AddComponent runs Awake before MoveTo could set them.
    static Hashtable nextArgs;
    static bool nextRotate;

    Hashtable args;
    bool rotate;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        nextArgs = args;
        nextRotate = rotate;
        target.AddComponent<iTween>();
    }

    void Awake()
    {
        args = nextArgs;
        rotate = nextRotate;
    }

    void OnEnable()
    {
        StartCoroutine(Run());
    }

    float Arg(string key, float fallback)
    {
        return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    IEnumerator Run()
    {
        float delay = Arg("delay", 0f), time = Arg("time", 1f);
        bool isLocal = args.Contains("isLocal") ? (bool)args["isLocal"] : args.Contains("islocal") && (bool)args["islocal"];
        var ease = args.Contains("easeType") ? (EaseType)args["easeType"] : args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        if (delay > 0) yield return new WaitForSeconds(delay);

        Vector3 from = rotate ? (isLocal ? transform.localEulerAngles : transform.eulerAngles) : (isLocal ? transform.localPosition : transform.position);
        // Only the x, y and z keys are read, so a "position" or "rotation" argument, which iTween
        // also takes, is ignored here, and an axis that is left out keeps its start value.
        var to = new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
        if (rotate) to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
        for (float elapsed = 0f; ; elapsed += Time.deltaTime)
        {
            float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
            Apply(Vector3.LerpUnclamped(from, to, Ease(ease, t)), isLocal);
            if (t >= 1f) break;
            yield return null;
        }

        if (args.Contains("oncomplete"))
        {
            var target = args["oncompletetarget"] as GameObject ?? gameObject;
            target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    void Apply(Vector3 v, bool isLocal)
    {
        if (rotate)
        {
            if (isLocal) transform.localEulerAngles = v; else transform.eulerAngles = v;
        }
        else if (isLocal) transform.localPosition = v;
        else transform.position = v;
    }

    /// <summary>The target angle taken the short way round from the start.</summary>
    static float Nearest(float from, float to)
    {
        float d = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + d;
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            case EaseType.easeInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * (t - 1) * (t - 1) * (t - 1) * (t - 1);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1 - (float)System.Math.Pow(2, -10 * t);
            // Every ease type not handled above, including spring, bounce, back, elastic and
            // punch, runs linearly in this stub, unlike iTween's curves.
            default: return t;
        }
    }
}
