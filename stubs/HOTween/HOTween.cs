// Stand-in for HOTween (Holoville.HOTween): HOTween.To tweens named fields or properties of a target to end values over
// a duration, eased, advanced each frame by a hidden HOTween object's Update, then calls the OnComplete callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutQuad, EaseInOutSine }

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal Action onComplete;

		public TweenParms Prop(string propName, object endValue)
		{
			props.Add(new KeyValuePair<string, object>(propName, endValue));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms OnComplete(Action callback)
		{
			onComplete = callback;
			return this;
		}
	}

	public class HOTween : MonoBehaviour
	{
		class Running
		{
			public object target;
			public float duration;
			public float elapsed;
			public TweenParms parms;
			public List<MemberInfo> members = new List<MemberInfo>();
			public List<object> starts = new List<object>();
		}

		static HOTween runner;
		static readonly List<Running> tweens = new List<Running>();

		public static void To(object target, float duration, TweenParms parms)
		{
			Running tween = new Running { target = target, duration = duration, parms = parms };
			foreach (KeyValuePair<string, object> prop in parms.props)
			{
				MemberInfo member = (MemberInfo)target.GetType().GetProperty(prop.Key) ?? target.GetType().GetField(prop.Key);
				tween.members.Add(member);
				tween.starts.Add(Get(member, target));
			}
			tweens.Add(tween);
			if (runner == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTween>();
			}
		}

		static object Get(MemberInfo member, object target)
		{
			return member is PropertyInfo ? ((PropertyInfo)member).GetValue(target) : ((FieldInfo)member).GetValue(target);
		}

		static void Set(MemberInfo member, object target, object value)
		{
			if (member is PropertyInfo) ((PropertyInfo)member).SetValue(target, value); else ((FieldInfo)member).SetValue(target, value);
		}

		static object Lerp(object from, object to, float t)
		{
			if (from is Vector3) return Vector3.LerpUnclamped((Vector3)from, (Vector3)to, t);
			if (from is Vector2) return Vector2.LerpUnclamped((Vector2)from, (Vector2)to, t);
			if (from is Color) return Color.LerpUnclamped((Color)from, (Color)to, t);
			float a = Convert.ToSingle(from);
			return Convert.ChangeType(a + (Convert.ToSingle(to) - a) * t, from.GetType());
		}

		static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
				case EaseType.Linear: return Linear.EaseNone(t, 0f, 1f, 1f);
				case EaseType.EaseInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
				default: return Quadratic.EaseOut(t, 0f, 1f, 1f);
			}
		}

		void Update()
		{
			foreach (Running tween in tweens.ToArray())
			{
				UnityEngine.Object unityTarget = tween.target as UnityEngine.Object;
				if (tween.target is UnityEngine.Object && unityTarget == null)
				{
					tweens.Remove(tween);
					continue;
				}
				tween.elapsed += Time.deltaTime;
				float t = tween.duration > 0f ? Mathf.Clamp01(tween.elapsed / tween.duration) : 1f;
				float eased = Ease(tween.parms.ease, t);
				for (int i = 0; i < tween.members.Count; i++)
				{
					Set(tween.members[i], tween.target, t >= 1f ? tween.parms.props[i].Value : Lerp(tween.starts[i], tween.parms.props[i].Value, eased));
				}
				if (t >= 1f)
				{
					tweens.Remove(tween);
					if (tween.parms.onComplete != null)
					{
						tween.parms.onComplete();
					}
				}
			}
		}
	}
}
