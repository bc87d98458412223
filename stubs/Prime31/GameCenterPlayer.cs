// Stand-in for Prime31's Game Center plugin (Prime31.GameCenterPlayer): a Game Center player as the
// plugin hands it over, built from the plugin's key/value dictionary. No device Game Center is reached;
// GameCenterControl signs in with the player the debug settings name.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public class GameCenterPlayer
	{
		public string playerId;
		public string alias;
		public string displayName;
		public bool isFriend;

		public GameCenterPlayer(Dictionary<string, object> dict)
		{
			if (dict.ContainsKey("playerId")) playerId = dict["playerId"] as string;
			if (dict.ContainsKey("alias")) alias = dict["alias"] as string;
			if (dict.ContainsKey("displayName")) displayName = dict["displayName"] as string;
			if (dict.ContainsKey("isFriend") && dict["isFriend"] is bool) isFriend = (bool)dict["isFriend"];
		}

		/// <summary>Where the plugin saves this player's photo once loaded.</summary>
		public string profilePhotoPath
		{
			get { return Path.Combine(Application.persistentDataPath, (playerId ?? string.Empty).Replace(":", string.Empty) + ".png"); }
		}

		public bool hasProfilePhoto { get { return File.Exists(profilePhotoPath); } }

		public Texture2D profilePhoto
		{
			get
			{
				if (!hasProfilePhoto) return null;
				Texture2D texture = new Texture2D(0, 0);
				texture.LoadImage(File.ReadAllBytes(profilePhotoPath));
				return texture;
			}
		}
	}
}
