/// <summary>
/// Ties a live object to its saved state type; a bug is saved from the moment it has one.
/// </summary>
public class DeltaRemoteSerializable<T> where T : class, new()
{
	public object owner;

	public DeltaRemoteSerializable(object inOwner)
	{
		owner = inOwner;
		if (inOwner is FSMBug)
		{
			BugDataControl.instance.dataManager.addChild((FSMBug)inOwner);
		}
	}
}
