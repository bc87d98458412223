using System;
using System.IO;
using ProtoBuf.Meta;

/// <summary>
/// Writes and reads the BVModels save models as protobuf through protobuf-net.
/// </summary>
public class BVSerializer
{
	public void Serialize(Stream dest, object value)
	{
		RuntimeTypeModel.Default.Serialize(dest, value);
	}

	public object Deserialize(Stream source, object value, Type type)
	{
		return RuntimeTypeModel.Default.Deserialize(source, value, type);
	}
}
