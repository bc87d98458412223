// Stand-in for HOTween's easing equations (Penner's form: time, start value, change in value, duration).
public static class Linear
{
	public static float EaseNone(float time, float startValue, float changeValue, float duration)
	{
		return changeValue * time / duration + startValue;
	}
}

public static class Quadratic
{
	public static float EaseOut(float time, float startValue, float changeValue, float duration)
	{
		time /= duration;
		return -changeValue * time * (time - 2f) + startValue;
	}
}
