/*
 * Defines the common shape of a social player (account type, ID, alias, display name, friend flag
 * and profile photo) and a system-account player built from a dictionary. The base class keeps the
 * ID and names in virtual auto-properties that subclasses may override, and its ToString lists
 * them. SystemPlayerObj keeps its photo as a PNG file named after the social ID under the app's
 * persistent data path. It checks, reads and decodes that file on demand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//--------------------------------------------------------------
public abstract class SocialPlayerObj
{
	/// <summary>
	/// Cache for the photo path, filled on first use by SystemPlayerObj.
	/// </summary>
	protected string _profilePhotoPath;

	//--------------------------------------------------------------
	public abstract string socialAccountType { get; }
	
	public abstract string getProfilePhotoPath();
	public abstract bool hasProfilePhoto();
	public abstract Texture2D getProfilePhoto();

	//--------------------------------------------------------------
	protected SocialPlayerObj()
	{
	}
	
	//--------------------------------------------------------------
	public virtual string socialId { get; set; }
	public virtual string alias { get; set; }
	public virtual string displayName { get; set; }
	public virtual bool isFriend { get; set; }

	//--------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("<Player> netowrk:{0}, playerId:{1}, alias:{2}, displayName:{3}, isFriend:{4}", socialAccountType, socialId, alias, displayName, isFriend);
	}
}

//--------------------------------------------------------------
public class SystemPlayerObj : SocialPlayerObj
{
	//--------------------------------------------------------------
	public SystemPlayerObj(Dictionary<string, object> dict)
	{
		// Each key is optional, and a missing key leaves that property at its default. A value
		// read with as that is not a string becomes null.
		if(dict.ContainsKey("socialId"))
		{
			this.socialId = dict["socialId"] as string;
		}
		if(dict.ContainsKey("alias"))
		{
			this.alias = dict["alias"] as string;
		}
		if(dict.ContainsKey("displayName"))
		{
			this.displayName = dict["displayName"] as string;
		}
		if(dict.ContainsKey("isFriend"))
		{
			// The cast unboxes directly, so a value that is not a bool throws
			// InvalidCastException.
			this.isFriend = (bool)dict["isFriend"];
		}
	}

	//--------------------------------------------------------------
	public override string socialAccountType { get { return SocialAccountType.System; } }

	//--------------------------------------------------------------
	public override bool hasProfilePhoto()
	{
		// Checks the disk on each call, so a file written later is found.
		return File.Exists(this.getProfilePhotoPath());
	}

	//--------------------------------------------------------------
	public override Texture2D getProfilePhoto()
	{
		if(this.hasProfilePhoto() == false)
		{
			return null;
		}

		byte[] fileData = File.ReadAllBytes(this.getProfilePhotoPath());
		// LoadImage replaces the size of this placeholder texture with the decoded image's size.
		var	photoTexture2D = new Texture2D(0, 0);
		// A file that does not decode as an image gives null, the same as no file.
		if(photoTexture2D.LoadImage(fileData) == false)
		{
			return null;
		}

		return photoTexture2D;
	}

	//--------------------------------------------------------------
	public override string getProfilePhotoPath()
	{
		if(this._profilePhotoPath == null)
		{
			// Built once and cached, so a later socialId change keeps the old path. Colons are
			// removed from the file name, so ID "a:b" maps to "ab.png".
			this._profilePhotoPath = Path.Combine(Application.persistentDataPath, string.Format("{0}.png", this.socialId).Replace(":", string.Empty));
		}
		return this._profilePhotoPath;
	}
}
