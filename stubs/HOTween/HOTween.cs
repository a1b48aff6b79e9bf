// Stand-in for the HOTween tweening plug-in (Holoville.HOTween): HOTween.To tweens a field or
// property from its value now to an end value over scaled time, driven by a hidden object's Update.
// Own code, written from the scripts' calls.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        static TweenRunner runner;

        // A Vector3 end value for a Quaternion property is Euler angles.
        public static void To(object target, float duration, string propertyName, object endValue)
        {
            if (!runner) runner = (TweenRunner)new GameObject("HOTween").AddComponent(typeof(TweenRunner));
            runner.tweens.Add(new Tween(target, duration, propertyName, endValue));
        }
    }

    class Tween
    {
        readonly object target;
        readonly FieldInfo field;
        readonly PropertyInfo property;
        readonly object start, end;
        readonly float duration;
        float elapsed;

        public Tween(object target, float duration, string name, object endValue)
        {
            this.target = target;
            this.duration = duration;
            field = target.GetType().GetField(name);
            property = target.GetType().GetProperty(name);
            start = field != null ? field.GetValue(target) : property.GetValue(target);
            end = start is Quaternion && endValue is Vector3 e ? Quaternion.Euler(e) : endValue;
        }

        // Moves on by deltaTime; false once finished or its target is gone.
        public bool Advance(float deltaTime)
        {
            if (target is Object o && !o) return false;
            elapsed += deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
            object value = end;
            if (start is float a) value = a + ((float)end - a) * t;
            if (start is Vector3 v) value = Vector3.Lerp(v, (Vector3)end, t);
            if (start is Quaternion q) value = Quaternion.Slerp(q, (Quaternion)end, t);
            if (field != null) field.SetValue(target, value);
            else property.SetValue(target, value);
            return t < 1;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();

        void Update()
        {
            tweens.RemoveAll(t => !t.Advance(Time.deltaTime));
        }
    }
}
