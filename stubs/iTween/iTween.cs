// Stand-in for the iTween tweening library: each tween is an iTween component on its target that
// the engine's frame loop runs, moving a value in a straight line from where it was to where it is
// asked to be over "time" seconds after "delay", and then removes itself.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float start, time, delay;
    Func<Action<float>> begin;   // takes the from values when the tween begins
    Action<float> apply;         // sets the value for a fraction 0..1 of the tween

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    static void Add(GameObject target, Hashtable args, Func<Action<float>> begin)
    {
        var tween = target.AddComponent<iTween>();
        tween.start = Time.time;
        tween.time = Get(args, "time", 1);
        tween.delay = Get(args, "delay", 0);
        tween.begin = begin;
    }

    void Update()
    {
        if (Time.time < start + delay) return;
        apply ??= begin();
        float t = time <= 0 ? 1 : Math.Min(1, (Time.time - start - delay) / time);
        apply(t);
        if (t >= 1) Destroy(this);
    }

    // Takes the alpha of the object's and its children's materials and GUITextures to "alpha".
    public static void FadeTo(GameObject target, Hashtable args)
    {
        float alpha = Get(args, "alpha", 0);
        Add(target, args, () =>
        {
            var fades = target.GetComponentsInChildren(typeof(Renderer)).Select(c => Fade(alpha, () => ((Renderer)c).material.color, v => ((Renderer)c).material.color = v))
                .Concat(target.GetComponentsInChildren(typeof(GUITexture)).Select(c => Fade(alpha, () => ((GUITexture)c).color, v => ((GUITexture)c).color = v))).ToList();
            return t => fades.ForEach(f => f(t));
        });
    }

    static Action<float> Fade(float alpha, Func<Color> get, Action<Color> set)
    {
        float from = get().a;
        return t => { Color c = get(); c.a = Mathf.Lerp(from, alpha, t); set(c); };
    }

    // Puts the object at the given "x", "y", "z" ("islocal": in local position) and moves it back.
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Transform tr = target.transform;
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 to = local ? tr.localPosition : tr.position;
        var from = new Vector3(Get(args, "x", to.x), Get(args, "y", to.y), Get(args, "z", to.z));
        Action<Vector3> set = p => { if (local) tr.localPosition = p; else tr.position = p; };
        set(from);
        Add(target, args, () => t => set(from + (to - from) * t));
    }

    // Takes the "audiosource"'s volume to "volume".
    public static void AudioTo(GameObject target, Hashtable args)
    {
        var source = (AudioSource)args["audiosource"];
        float volume = Get(args, "volume", 1);
        Add(target, args, () =>
        {
            float from = source.volume;
            return t => source.volume = Mathf.Lerp(from, volume, t);
        });
    }
}
