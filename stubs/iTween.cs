// Stand-in for the iTween plug-in: a small working replacement with only the members the scripts
// call. Each tween is an iTween component on its target, run by the frame loop: it waits its delay,
// then takes the value from where it stands to the target over its time of game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private const string cameraFadeName = "CameraFade";

    private Func<Vector3> getValue;
    private Action<Vector3> setValue;
    private Vector3 from;
    private Vector3 to;
    private float delay;
    private float time;
    private float speed;
    private bool elastic;
    private float elapsed;
    private bool running;

    /// <summary>
    /// Key, value, key, value... into a table.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];

        return table;
    }

    public static void Init(GameObject target)
    {
        // Nothing to ready: each tween adds its own component to the target.
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Transform transform = target.transform;
        Add(target, Hash("time", time), position, () => transform.position, value => transform.position = value);
    }

    /// <summary>
    /// Scales to "x", "y" and "z"; an axis not given keeps its value.
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform transform = target.transform;
        Vector3 scale = transform.localScale;
        scale.x = Number(args, "x", scale.x);
        scale.y = Number(args, "y", scale.y);
        scale.z = Number(args, "z", scale.z);
        Add(target, args, scale, () => transform.localScale, value => transform.localScale = value);
    }

    /// <summary>
    /// Ends the target's tweens where they stand.
    /// </summary>
    public static void Stop(GameObject target)
    {
        iTween tween;
        while ((tween = target.GetComponent<iTween>()) != null)
            Destroy(tween);
    }

    /// <summary>
    /// Puts a clear black overlay over the screen.
    /// </summary>
    public static void CameraFadeAdd()
    {
        if (GameObject.Find(cameraFadeName))
            return;

        new GameObject(cameraFadeName).AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
    }

    /// <summary>
    /// Sets the overlay's alpha to "amount" and fades it back to clear.
    /// </summary>
    public static void CameraFadeFrom(Hashtable args)
    {
        GUITexture overlay = GameObject.Find(cameraFadeName).GetComponent<GUITexture>();
        overlay.color = new Color(0, 0, 0, Number(args, "amount", 0));
        FadeOverlay(overlay, args, 0);
    }

    /// <summary>
    /// Fades the overlay from its alpha to "amount".
    /// </summary>
    public static void CameraFadeTo(Hashtable args)
    {
        GUITexture overlay = GameObject.Find(cameraFadeName).GetComponent<GUITexture>();
        FadeOverlay(overlay, args, Number(args, "amount", 0));
    }

    private static void FadeOverlay(GUITexture overlay, Hashtable args, float alpha)
    {
        Add(overlay.gameObject, args, new Vector3(alpha, 0, 0), () => new Vector3(overlay.color.a, 0, 0),
            value => overlay.color = new Color(0, 0, 0, value.x));
    }

    private static void Add(GameObject target, Hashtable args, Vector3 to, Func<Vector3> getValue,
        Action<Vector3> setValue)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.to = to;
        tween.getValue = getValue;
        tween.setValue = setValue;
        tween.delay = Number(args, "delay", 0);
        tween.time = Number(args, "time", 1);
        tween.speed = Number(args, "speed", 0);
        tween.elastic = "easeoutelastic".Equals(args["easetype"]);
    }

    /// <summary>
    /// Values may be int, float or double.
    /// </summary>
    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;

        // The value is taken from where it stands when the delay is over; a speed sets the time
        // from the distance.
        if (!running)
        {
            running = true;
            from = getValue();
            if (speed > 0)
                time = (to - from).magnitude / speed;
        }

        float t = time > 0 ? Math.Min((elapsed - delay) / time, 1f) : 1f;
        setValue(from + (to - from) * Ease(t));

        if (t >= 1f)
            Destroy(this);
    }

    /// <summary>
    /// easeOutExpo by default, or easeOutElastic: both end on the target.
    /// </summary>
    private float Ease(float t)
    {
        if (t >= 1f)
            return 1f;

        if (!elastic)
            return 1f - (float)Math.Pow(2, -10 * t);

        const double period = 0.3;
        return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4) * 2 * Math.PI / period) + 1);
    }
}
