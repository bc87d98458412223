/*
 * Adapts a Prime31 GameCenterPlayer to the SocialPlayerObj base, so other code can treat it like
 * the other social players. Each property and photo method forwards to the wrapped player, and
 * setters write through to it. No state is kept here apart from that one reference. The three
 * constructors build the wrapped player from a dictionary or from an ID and alias, or take an
 * existing one.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

//--------------------------------------------------------------
public class GameCenterPlayerObj : SocialPlayerObj
{
	GameCenterPlayer _primesGameCenterPlayer;
	//--------------------------------------------------------------
	public GameCenterPlayerObj(Dictionary<string,object> dict)
	{
		if(_primesGameCenterPlayer == null)
		{
			_primesGameCenterPlayer = new GameCenterPlayer(dict);
		}
	}

	//--------------------------------------------------------------
	public GameCenterPlayerObj(string socialId, string alias)
	{
		// Builds the same dictionary shape the dictionary constructor accepts, with only the ID
		// and alias keys filled.
		Dictionary<string,object> tempDict = new Dictionary<string, object>();
		tempDict["playerId"] = socialId;
		tempDict["alias"] = alias;

		if(_primesGameCenterPlayer == null)
		{
			_primesGameCenterPlayer = new GameCenterPlayer(tempDict);
		}
	}

	//--------------------------------------------------------------
	public GameCenterPlayerObj(GameCenterPlayer gcPlayer)
	{
		_primesGameCenterPlayer = gcPlayer;
	}
	
	//--------------------------------------------------------------
	public override string socialAccountType { get { return SocialAccountType.GameCenter; } }
	/// <summary>
	/// socialId maps to the wrapped player's playerId, the same key the ID constructor fills.
	/// </summary>
	public override string socialId { get { return _primesGameCenterPlayer.playerId; } set { _primesGameCenterPlayer.playerId = value; } }
	public override string alias { get { return _primesGameCenterPlayer.alias; } set { _primesGameCenterPlayer.alias = value; } }
	public override string displayName { get { return _primesGameCenterPlayer.displayName; } set { _primesGameCenterPlayer.displayName = value; } }
	public override bool isFriend { get { return _primesGameCenterPlayer.isFriend; } set { _primesGameCenterPlayer.isFriend = value; } }

	//--------------------------------------------------------------
	public override bool hasProfilePhoto()
	{
		return _primesGameCenterPlayer.hasProfilePhoto;
	}
	
	//--------------------------------------------------------------
	public override Texture2D getProfilePhoto()
	{
		return _primesGameCenterPlayer.profilePhoto;
	}
	
	//--------------------------------------------------------------
	public override string getProfilePhotoPath()
	{
		return _primesGameCenterPlayer.profilePhotoPath;
	}
}
