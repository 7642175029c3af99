// Stand-in for iTween: value, move and rotate tweens on a GameObject, driven by Hashtable arguments, with eases,
// delay, speed, real-time option, pause/resume/stop and the onupdate/oncomplete messages.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
        easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
        easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, easeInBounce, easeOutBounce,
        easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
    }

    string type, tweenName;
    Hashtable args;
    float time = 1f, delay, elapsed;
    DG.Tweening.Ease ease = DG.Tweening.Ease.OutExpo;
    bool realTime, started, stopped;
    object from, to;
    Func<object> read;
    Action<object> write;

    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args, null, null);

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var t = target.transform;
        Launch(target, "move", new Hashtable { { "position", position }, { "time", time } }, () => t.position, v => t.position = (Vector3)v);
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        var t = target.transform;
        Launch(target, "rotate", new Hashtable { { "rotation", Quaternion.Euler(rotation) }, { "time", time } }, () => t.rotation, v => t.rotation = (Quaternion)v);
    }

    /// <summary>Tweens the colour of the object's renderer material (the "NamedColorValue" property, _Color by default) and light.</summary>
    public static void ColorTo(GameObject target, Hashtable args)
    {
        var r = target.GetComponent<Renderer>();
        var l = target.GetComponent<Light>();
        // Only this object's renderer and light change and the r, g, b and a arguments are not
        // read, while iTween also colours the children unless includechildren is false.
        var h = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        string prop = h["namedcolorvalue"] as string ?? "_Color";
        h["to"] = h["color"];
        Launch(target, "color", h, () => r != null ? r.material.GetColor(prop) : l != null ? l.color : Color.white,
            v => { if (r != null) r.material.SetColor(prop, (Color)v); if (l != null) l.color = (Color)v; });
    }

    static void Launch(GameObject target, string type, Hashtable args, Func<object> read, Action<object> write)
    {
        var tw = target.AddComponent<iTween>();
        tw.type = type;
        // Only the keys read below are honoured; looptype, islocal, onstart and iTween's other
        // options are ignored, so every tween runs once and stops.
        tw.args = args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        tw.read = read;
        tw.write = write;
        tw.tweenName = args["name"] as string;
        tw.from = args["from"];
        tw.to = args["to"] ?? args["position"] ?? args["rotation"];
        if (args["time"] != null) tw.time = Convert.ToSingle(args["time"]);
        if (args["delay"] != null) tw.delay = Convert.ToSingle(args["delay"]);
        if (args["ignoretimescale"] is bool b) tw.realTime = b;
        var e = args["easetype"];
        if (e != null)
        {
            string n = e.ToString();
            tw.ease = n == "linear" ? DG.Tweening.Ease.Linear : (DG.Tweening.Ease)Enum.Parse(typeof(DG.Tweening.Ease), n.Substring(4), true);
        }
    }

    void Update()
    {
        if (stopped) return;
        float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
        if (!started)
        {
            started = true;
            if (from == null) from = read();
            if (args["speed"] != null)
            {
                float dist = to is Vector3 v ? Vector3.Distance((Vector3)from, v) : Mathf.Abs(Convert.ToSingle(to) - Convert.ToSingle(from));
                time = dist / Convert.ToSingle(args["speed"]);
            }
            dt = 0f;
        }
        elapsed += dt;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        object value = Lerp(from, to, DG.Tweening.Eases.Evaluate(ease, t));
        write?.Invoke(value);
        Message("onupdate", value);
        if (t < 1f) return;
        Dispose();
        Message("oncomplete", args["oncompleteparams"]);
    }

    static object Lerp(object a, object b, float t)
    {
        if (b is Vector3 vb) return Vector3.LerpUnclamped((Vector3)a, vb, t);
        if (b is Quaternion qb) return Quaternion.SlerpUnclamped((Quaternion)a, qb, t);
        if (b is Color cb) return Color.LerpUnclamped((Color)a, cb, t);
        float fa = Convert.ToSingle(a);
        return fa + (Convert.ToSingle(b) - fa) * t;
    }

    void Message(string key, object value)
    {
        if (!(args[key] is string method)) return;
        var target = args[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    void Dispose()
    {
        stopped = true;
        enabled = false;
        Destroy(this);
    }

    static iTween[] Live(GameObject target) => (target != null ? target.GetComponents<iTween>() : FindObjectsOfType<iTween>()).Where(t => !t.stopped).ToArray();

    public static void Stop() { foreach (var t in Live(null)) t.Dispose(); }
    public static void Stop(GameObject target) { foreach (var t in Live(target)) t.Dispose(); }

    /// <summary>Stops the tweens of the given type ("value", "move", "rotate"...).</summary>
    public static void Stop(GameObject target, string type)
    {
        foreach (var t in Live(target))
            if (t.type.StartsWith(type, StringComparison.OrdinalIgnoreCase)) t.Dispose();
    }

    public static void StopByName(GameObject target, string name)
    {
        foreach (var t in Live(target)) if (t.tweenName == name) t.Dispose();
    }

    public static void Pause(GameObject target) { foreach (var t in Live(target)) t.enabled = false; }
    public static void Resume(GameObject target) { foreach (var t in Live(target)) t.enabled = true; }
    public static int Count() => Live(null).Length;
}
