// Stand-in for iTween's iTweenEvent: a named tween set up on an object (kind, end value, time, delay, ease), started
// by Play.
using UnityEngine;

/// <summary>
/// Covers only move, scale and rotate, unlike iTween's fuller event type; Play passes its fields
/// straight to iTween.
/// </summary>
public class iTweenEvent : MonoBehaviour
{
	public enum TweenType { MoveTo, ScaleTo, RotateTo }

	public string tweenName = string.Empty;
	public TweenType type = TweenType.MoveTo;
	public Vector3 value;
	public bool isLocal;
	public float time = 1f;
	public float delay;
	public string easeType = "easeOutExpo";

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
		{
			if (e.tweenName == name)
			{
				return e;
			}
		}
		throw new System.ArgumentException("No iTweenEvent named " + name + " on " + obj.name);
	}

	public void Play()
	{
		switch (type)
		{
			case TweenType.MoveTo:
				iTween.MoveTo(gameObject, iTween.Hash("position", value, "islocal", isLocal, "time", time, "delay", delay, "easetype", easeType));
				break;
			case TweenType.ScaleTo:
				iTween.ScaleTo(gameObject, iTween.Hash("scale", value, "time", time, "delay", delay, "easetype", easeType));
				break;
			default:
				iTween.RotateTo(gameObject, iTween.Hash("rotation", value, "islocal", isLocal, "time", time, "delay", delay, "easetype", easeType));
				break;
		}
	}
}
