// Stand-in for the iTween tweening library, written from the game's calls: a tween is a component on
// the tweened object that moves it each frame from where it was to the end value over "time" seconds
// (default 1) after "delay", then sends "oncomplete" to "oncompletetarget" (else to the tweened
// object). Keys are case-insensitive; easing is linear; a looping tween never completes; a new tween
// of the same kind on an object takes over from the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine, easeInOutBack, easeOutBack, easeInOutBounce }
    public enum LoopType { none, loop, pingPong }

    string kind;
    Hashtable args;
    Vector3 from, to;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLower()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, "punch", args); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shake", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween running in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) Destroy(running);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.from = tween.Current();
        Vector3 end = tween.from;
        if (kind == "move")
            end = new Vector3(Number("x", end.x, args), Number("y", end.y, args), Number("z", end.z, args));
        else if (kind == "scale") end = (Vector3)args["scale"];
        else if (kind == "rotate") end = (Vector3)args["rotation"];
        tween.to = end;
    }

    static float Number(string key, float otherwise, Hashtable args)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    // Rotations are tweened as Euler angles from none; punch and shake end where they began.
    Vector3 Current()
    {
        if (kind == "move") return transform.position;
        if (kind == "scale") return transform.localScale;
        return Vector3.zero;
    }

    void Apply(Vector3 value)
    {
        if (kind == "move") transform.position = value;
        else if (kind == "scale") transform.localScale = value;
        else if (kind == "rotate") transform.rotation = Quaternion.Euler(value);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float time = Number("time", 1, args), t = (elapsed - Number("delay", 0, args)) / time;
        if (t < 0) return;
        Apply(Vector3.Lerp(from, to, t));
        if (t < 1) return;
        string loop = args.ContainsKey("looptype") ? args["looptype"].ToString() : "none";
        if (loop != "none")
        {
            elapsed -= time;
            if (loop == "pingPong") { Vector3 swap = from; from = to; to = swap; }
            return;
        }
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage(args["oncomplete"].ToString());
        }
    }
}
