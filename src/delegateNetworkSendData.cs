using System.Collections;

/// <summary>
/// Sends one gateway command with its data; the answer goes to callBack.
/// </summary>
public delegate void delegateNetworkSendData(string command, Hashtable dataObj, delegateNetworkData callBack);
