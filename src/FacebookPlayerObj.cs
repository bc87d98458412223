/*
 * Builds a Facebook-type player from a profile dictionary or an explicit id and alias, and loads
 * its profile photo from a PNG in the app's persistent data folder. The photo path is derived from
 * the social id on first request and then reused.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class FacebookPlayerObj : SocialPlayerObj {
	
	public FacebookPlayerObj( Dictionary<string, object> dict ){

		// A non-string "id" value leaves socialId null, because the as cast yields null rather
		// than throwing.
		if ( dict.ContainsKey("id") ) {
			socialId = dict["id"] as string;
		}
		
		if ( dict.ContainsKey("first_name") && dict.ContainsKey("last_name") ) {
			// Both name parts must be present; display name and alias get the same "first last"
			// text.
			this.displayName = this.alias = dict["first_name"] + " " + dict["last_name"];
		}
	}
	
	public FacebookPlayerObj( IDictionary<string, object> dict ){

		if ( dict.ContainsKey("id") ) {
			socialId = dict["id"] as string;
		}
		
		if ( dict.ContainsKey("first_name") && dict.ContainsKey("last_name") ) {
			this.displayName = this.alias = dict["first_name"] + " " + dict["last_name"];
		}
	}
	
	public FacebookPlayerObj( string _socialId, string _alias ){
		// displayName is left unset here, unlike in the dictionary constructors.
		this.socialId = _socialId;
		this.alias = _alias;
	}
	
	public override string socialAccountType{
	get 
		{
			return "fb";
		}
	}
	
	public override bool hasProfilePhoto() {
		return File.Exists(getProfilePhotoPath());
	}

	public override Texture2D getProfilePhoto() {
		if (!hasProfilePhoto()) return null;

		byte[] bytes = File.ReadAllBytes(getProfilePhotoPath());

		// LoadImage resizes this 0x0 texture to the decoded image; a false result means the bytes
		// weren't a readable image.
		Texture2D t = new Texture2D(0, 0);
		if (!t.LoadImage(bytes)) return null;
		return t;
	}

	public override string getProfilePhotoPath() {
		// Colons are stripped, so an id "a:b" gives "ab.png"; the path is cached, so a later
		// change to socialId won't change it.
		if (_profilePhotoPath == null) //sanitizing for filenames
			_profilePhotoPath = System.IO.Path.Combine(Application.persistentDataPath, string.Format("{0}.png", socialId).Replace(":", string.Empty));

		return _profilePhotoPath;
	}

}
