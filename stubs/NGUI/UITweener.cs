// Stand-in for NGUI's UITweener: moves a value from 'from' to 'to' over 'duration' seconds, frame by frame in Update,
// forwards or in reverse; when done it disables itself and sends 'callWhenFinished' to 'eventReceiver'.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay = 0f;
	public GameObject eventReceiver;
	public string callWhenFinished = string.Empty;

	float mFactor = 0f;
	float mDirection = 1f;
	float mDelayLeft = -1f;

	// Position along the tween, 0 at 'from' and 1 at 'to'.
	public float tweenFactor { get { return mFactor; } }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	// Back to the start of the current direction: 'from' when playing forward, 'to' in reverse.
	public void Reset()
	{
		mFactor = (mDirection < 0f) ? 1f : 0f;
		mDelayLeft = -1f;
		Sample(mFactor);
	}

	protected virtual void Update()
	{
		if (mDelayLeft < 0f)
		{
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= Time.deltaTime;
			return;
		}
		float step = (duration > 0f) ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + step * mDirection);
		Sample(mFactor);
		if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
		{
			mDelayLeft = -1f;
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Sample(float factor)
	{
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float factor);
}
