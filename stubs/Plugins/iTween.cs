// Stand-in for the iTween animation plug-in: MoveTo, ScaleTo, FadeTo and ValueTo as src/ calls them.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutExpo, linear }

    string kind;
    Hashtable args;
    float time, elapsed;
    bool started, stopped;
    EaseType ease = EaseType.easeOutExpo; // iTween's default
    Vector3 from, to;
    Graphic[] graphics;
    float[] alphas;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

    // A new tween of the same kind on an object replaces the running one; an identical one leaves it running.
    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.kind != kind || old.stopped) continue;
            if (Same(old.args, args)) return;
            old.stopped = true;
            Destroy(old);
        }
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        // Only an EaseType value works here, and this cast throws on a string, while iTween also
        // accepts the ease name as a string.
        if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
    }

    static bool Same(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry e in a)
            if (!b.ContainsKey(e.Key) || !Equals(b[e.Key], e.Value)) return false;
        return true;
    }

    float Arg(string key, float current)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
    }

    /// <summary>
    /// Only the x, y and z keys are read, while iTween also takes a whole vector under keys such as
    /// position or scale.
    /// </summary>
    Vector3 Target(Vector3 v)
    {
        return new Vector3(Arg("x", v.x), Arg("y", v.y), Arg("z", v.z));
    }

    bool IsLocal { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

    void Begin()
    {
        switch (kind)
        {
            case "move":
                from = IsLocal ? transform.localPosition : transform.position;
                to = Target(from);
                break;
            case "scale":
                from = transform.localScale;
                to = Target(from);
                break;
            case "fade":
                // The UI graphics of the object and its children (iTween includes children by default).
                graphics = GetComponentsInChildren<Graphic>();
                alphas = new float[graphics.Length];
                for (int i = 0; i < graphics.Length; i++) alphas[i] = graphics[i].color.a;
                break;
            case "value":
                from = new Vector3(Arg("from", 0f), 0f, 0f);
                to = new Vector3(Arg("to", 0f), 0f, 0f);
                break;
        }
    }

    void Apply(float f)
    {
        Vector3 v = from + (to - from) * f;
        switch (kind)
        {
            case "move":
                if (IsLocal) transform.localPosition = v; else transform.position = v;
                break;
            case "scale":
                transform.localScale = v;
                break;
            case "fade":
                float alpha = Arg("alpha", 0f);
                for (int i = 0; i < graphics.Length; i++)
                {
                    if (graphics[i] == null) continue;
                    Color c = graphics[i].color;
                    c.a = alphas[i] + (alpha - alphas[i]) * f;
                    graphics[i].color = c;
                }
                break;
            case "value":
                if (args.ContainsKey("onupdate")) gameObject.SendMessage((string)args["onupdate"], v.x);
                break;
        }
    }

    /// <summary>
    /// Keys such as delay, oncomplete and looptype are not read here, though iTween honours them.
    /// </summary>
    void Update()
    {
        if (stopped) return;
        if (!started) { started = true; Begin(); }
        elapsed += Time.deltaTime;
        float f = time <= 0f ? 1f : Mathf.Min(1f, elapsed / time);
        if (f >= 1f)
        {
            Apply(1f);
            stopped = true;
            Destroy(this);
            return;
        }
        Apply(ease == EaseType.linear ? f : 1f - Mathf.Pow(2f, -10f * f));
    }
}
