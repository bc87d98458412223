using System;
using ProtoBuf;

/// <summary>
/// How many times one thing happened to one def ID (saved with the player's game data).
/// </summary>
[Serializable]
[ProtoContract]
public class CountState
{
	[ProtoMember(1)]
	public string defID = "-1";
	[ProtoMember(2)]
	public CountType countType;
	[ProtoMember(3)]
	public int count;
}
