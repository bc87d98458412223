// Stand-in for uSequencer's USSequencer: a cut-scene of a set length; Play runs it and IsPlaying holds until its
// running time reaches Duration. Its timelines are not shown.
using UnityEngine;

public class USSequencer : MonoBehaviour
{
	public float Duration = 10f;
	public float RunningTime;
	bool playing;

	public bool IsPlaying
	{
		get { return playing; }
	}

	public void Play()
	{
		playing = true;
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		RunningTime += Time.deltaTime;
		if (RunningTime >= Duration)
		{
			RunningTime = Duration;
			playing = false;
		}
	}
}
