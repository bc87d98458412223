/// <summary>
/// Called when the device clock runs behind the last synced time, with the difference in seconds.
/// </summary>
public delegate void delegateTimeKeeperCheck(double timeDiff);
