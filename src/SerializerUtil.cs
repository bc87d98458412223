/*
 * Converts the three BVModels state types to and from Base64 text through one shared static
 * BVSerializer. Each serialize method writes the object into a MemoryStream and Base64-encodes the
 * bytes. Each deserialize method decodes the text, creates a fresh instance and has the serializer
 * fill it from the stream. An empty string returns null, not an object, so callers must check the
 * result.
 */
using UnityEngine;
using System.IO;
using System;
using ProtoBuf.Meta;
using ProtoBuf;

public class SerializerUtil : MonoSingleton<SerializerUtil> {
	private static BVSerializer mySerializer = new BVSerializer();

	public static string serializeGlobalState(BVModels.GlobalState serializableObject) {
		using (MemoryStream memoryStream = new MemoryStream()) {
			mySerializer.Serialize(memoryStream, serializableObject);
			return Convert.ToBase64String(memoryStream.ToArray());
		}
	}

	public static BVModels.GlobalState deserializeGlobalState(string base64Text) {
		// A null string throws here on Length, and text that is not valid Base64 throws
		// FormatException in FromBase64String.
		if(base64Text.Length < 1)
			return null;
		using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(base64Text))) {
			BVModels.GlobalState globalState = new BVModels.GlobalState();
			// The new instance and its type are passed in, so the serializer fills this object,
			// which is then returned.
			mySerializer.Deserialize(memoryStream, globalState, typeof(BVModels.GlobalState));

			return globalState;
		}
	}

	public static string serializeGameState(BVModels.GameState serializableObject) {
		using (MemoryStream memoryStream = new MemoryStream()) {
			mySerializer.Serialize(memoryStream, serializableObject);
			return Convert.ToBase64String(memoryStream.ToArray());
		}
	}
	
	public static BVModels.GameState deserializeGameState(string base64Text) {
		if(base64Text.Length < 1)
			return null;
		using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(base64Text))) {
			BVModels.GameState gameState = new BVModels.GameState();
			mySerializer.Deserialize(memoryStream, gameState, typeof(BVModels.GameState));
			
			return gameState;
		}
	}

	public static string serializePlayerData(BVModels.PlayerDataObj serializableObject) {
		using (MemoryStream memoryStream = new MemoryStream()) {
			mySerializer.Serialize(memoryStream, serializableObject);
			return Convert.ToBase64String(memoryStream.ToArray());
		}
	}
	
	public static BVModels.PlayerDataObj deserializePlayerData(string base64Text) {
		if(base64Text.Length < 1)
			return null;
		using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(base64Text))) {
			BVModels.PlayerDataObj playerData = new BVModels.PlayerDataObj();
			mySerializer.Deserialize(memoryStream, playerData, typeof(BVModels.PlayerDataObj));
			
			return playerData;
		}
	}
}
