/// <summary>
/// Keeps one part of the save model: saveData reads that part of the live game into it.
/// </summary>
public abstract class DataManagerBase
{
	public abstract void saveData();
}
