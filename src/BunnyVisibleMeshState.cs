/// <summary>
/// Whether a bunny's visible mesh is spawned or not.
/// </summary>
public enum BunnyVisibleMeshState
{
	Hidden,
	Visible
}
