/// <summary>
/// Load state of a scene, in order: SceneControl compares states with &gt;=.
/// </summary>
public enum TTSceneState
{
	None,
	SceneLoaded,
	InitStarted,
	InitFinished
}
