// Stand-in for the iTween tween library (not served by a package registry here): RotateTo turns an object's
// local euler angles over frames, then calls back by SendMessage and removes itself.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBack, easeOutBack, easeInOutBack
    }

    private Vector3 from, to;
    private bool hasRotation, begun;
    private float time = 1f, delay, elapsed;
    /// <summary>
    /// iTween's own default ease is easeOutExpo; here a tween runs linearly unless easeType is
    /// given.
    /// </summary>
    private string ease = "linear";
    private string onComplete;
    private GameObject onCompleteTarget;
    private object onCompleteParams;

    /// <summary>Keys in any case: rotation, time, delay, easeType, oncomplete, oncompletetarget, oncompleteparams.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Dictionary<string, object> a = new Dictionary<string, object>();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        object v;
        if (a.TryGetValue("rotation", out v)) { tween.to = (Vector3)v; tween.hasRotation = true; }
        if (a.TryGetValue("time", out v)) tween.time = System.Convert.ToSingle(v);
        if (a.TryGetValue("delay", out v)) tween.delay = System.Convert.ToSingle(v);
        if (a.TryGetValue("easetype", out v)) tween.ease = v.ToString();
        if (a.TryGetValue("oncomplete", out v)) tween.onComplete = (string)v;
        tween.onCompleteTarget = a.TryGetValue("oncompletetarget", out v) ? (GameObject)v : target;
        if (a.TryGetValue("oncompleteparams", out v)) tween.onCompleteParams = v;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            // Local angles are always read and interpolated straight, so going from 350 to 10
            // turns back through 340 degrees, while iTween turns world rotation the short way by
            // default.
            from = transform.localEulerAngles;
            if (!hasRotation) to = from;
        }
        float progress = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        if (progress < 1f)
        {
            transform.localEulerAngles = from + (to - from) * Engine.Ease(ease, progress);
            return;
        }
        transform.localEulerAngles = to;
        Destroy(this);
        if (onComplete != null && onCompleteTarget != null)
        {
            if (onCompleteParams != null) onCompleteTarget.SendMessage(onComplete, onCompleteParams);
            else onCompleteTarget.SendMessage(onComplete);
        }
    }
}
