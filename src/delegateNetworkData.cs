/// <summary>
/// Answer of a gateway command: the decoded reply (a Dictionary of string to object), and the raw
/// reply text.
/// </summary>
public delegate void delegateNetworkData(object dataObject = null, string binary = "");
