// Stand-in for the iTween plug-in: MoveTo ("y" over "time", or along "path" at "speed"), MoveAdd ("y" in the
// object's own space, then "oncomplete"), RotateAdd ("y" or "z" degrees, "LoopType" "loop"). Easing is linear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    string kind;
    float elapsed, time;
    Vector3 from, to;
    Quaternion startRotation;
    List<Vector3> path;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd argument count silently drops the last key here, unlike iTween, which logs an
        // error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args.ContainsKey("path") ? "path" : "moveto", args); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "moveadd", args); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotateadd", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1f);
        Transform t = target.transform;
        tween.from = t.position;
        tween.startRotation = t.localRotation;
        if (kind == "moveto") tween.to = new Vector3(t.position.x, Number(args, "y", t.position.y), t.position.z);
        if (kind == "moveadd") tween.to = t.position + t.rotation * new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        if (kind == "rotateadd") tween.to = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        if (kind == "path")
        {
            // Like iTween's default, the object first goes from where it is to the path's start.
            tween.path = new List<Vector3> { t.position };
            tween.path.AddRange((Vector3[])args["path"]);
        }
    }

    static float Number(Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (kind == "path") { FollowPath(Number(args, "speed", 1f) * Time.deltaTime); return; }
        bool loop = string.Equals(Convert.ToString(args["looptype"]), "loop", StringComparison.OrdinalIgnoreCase);
        // Progress grows evenly with time here, unlike iTween, whose default ease is easeOutExpo,
        // so a real tween starts fast and slows toward the end.
        float f = time <= 0f ? 1f : Math.Min(1f, loop ? elapsed % time / time : elapsed / time);
        if (kind == "rotateadd") { transform.localRotation = startRotation * Quaternion.Euler(to * f); if (loop) return; }
        else transform.position = from + (to - from) * f;
        if (f >= 1f) Finish();
    }

    void FollowPath(float distance)
    {
        while (path.Count > 1 && distance > 0f)
        {
            Vector3 gap = path[1] - transform.position;
            if (gap.magnitude > distance) { transform.position = transform.position + gap.normalized * distance; return; }
            transform.position = path[1];
            distance -= gap.magnitude;
            path.RemoveAt(0);
        }
        if (path.Count <= 1) Finish();
    }

    void Finish()
    {
        Destroy(this);
        enabled = false;
        if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
    }
}

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath found = Engine.Live.SelectMany(g => g.GetComponents<iTweenPath>())
            .FirstOrDefault(p => string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase));
        return found == null ? null : found.nodes.ToArray();
    }
}
