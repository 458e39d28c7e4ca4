// Stand-in for the HOTween tween library (Holoville.HOTween, not served by a package registry here): tweens
// named fields and properties of a target over frames, driven from a hidden runner behaviour's Update.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// HOTween's own EaseType also has Elastic and Bounce eases, which this one lacks.
    /// </summary>
    public enum EaseType
    {
        Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic,
        EaseInQuart, EaseOutQuart, EaseInOutQuart, EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseInExpo, EaseOutExpo, EaseInOutExpo,
        EaseInCirc, EaseOutCirc, EaseInOutCirc, EaseInBack, EaseOutBack, EaseInOutBack
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        /// <summary>
        /// Linear by default here; HOTween's default ease is EaseOutQuad, so a tween without Ease()
        /// moves differently.
        /// </summary>
        internal EaseType ease = EaseType.Linear;
        internal float delay;

        public TweenParms Prop(string propertyName, object endValue) { props.Add(new KeyValuePair<string, object>(propertyName, endValue)); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
    }

    public class Tweener
    {
        internal readonly object target;
        private readonly float duration;
        private readonly TweenParms parms;
        private readonly MemberInfo[] members;
        private object[] from;
        private float elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            members = parms.props.ConvertAll(p => Member(target.GetType(), p.Key)).ToArray();
        }

        private static MemberInfo Member(Type type, string name)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return p;
                FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new ArgumentException("HOTween: " + type.Name + " has no property " + name);
        }

        private object Get(MemberInfo m) { PropertyInfo p = m as PropertyInfo; return p != null ? p.GetValue(target) : ((FieldInfo)m).GetValue(target); }

        private void Set(MemberInfo m, object value)
        {
            PropertyInfo p = m as PropertyInfo;
            if (p != null) p.SetValue(target, value);
            else ((FieldInfo)m).SetValue(target, value);
        }

        /// <summary>One frame; false once finished (or the target is destroyed).</summary>
        internal bool Step(float deltaTime)
        {
            UnityEngine.Object unityObject = target as UnityEngine.Object;
            if (!ReferenceEquals(unityObject, null) && !unityObject) return false;
            elapsed += deltaTime;
            if (elapsed < parms.delay) return true;
            if (from == null) from = Array.ConvertAll(members, Get);
            float progress = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - parms.delay) / duration);
            float e = Engine.Ease(parms.ease.ToString(), progress);
            for (int i = 0; i < members.Length; i++)
            {
                object a = from[i], b = parms.props[i].Value;
                object value;
                if (a is Vector3) value = (Vector3)a + ((Vector3)b - (Vector3)a) * e;
                else if (a is Color)
                {
                    Color c = (Color)a, d = (Color)b;
                    value = new Color(c.r + (d.r - c.r) * e, c.g + (d.g - c.g) * e, c.b + (d.b - c.b) * e, c.a + (d.a - c.a) * e);
                }
                else if (a is int) value = (int)Math.Round((int)a + (Convert.ToSingle(b) - (int)a) * e);
                else value = (float)a + (Convert.ToSingle(b) - (float)a) * e;
                Set(members[i], value);
            }
            return progress < 1f;
        }
    }

    public static class HOTween
    {
        private static TweenRunner runner;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (runner == null) runner = new GameObject("HOTween").AddComponent<TweenRunner>();
            Tweener tweener = new Tweener(target, duration, parms);
            runner.tweens.Add(tweener);
            return tweener;
        }

        /// <summary>Stops the target's tweens where they are.</summary>
        public static int Kill(object target)
        {
            return runner == null ? 0 : runner.tweens.RemoveAll(t => t.target == target);
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tweener> tweens = new List<Tweener>();

        private void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!t.Step(Time.deltaTime)) tweens.Remove(t);
            }
        }
    }
}
