/*
 * Holds a social profile as string key-value pairs along with its account type, and reads the
 * display name and ID from those pairs. One constructor keeps the given dictionary; the other
 * copies an object dictionary into strings. The profile setter replaces the dictionary later.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------------------
public class SocialProfile
{
	private Dictionary<string, string> _profile;
	private string _socialAccountType = string.Empty;
	
	//--------------------------------------------------------------
	public SocialProfile(string socialAccountType, Dictionary<string, string> profile)
	{
		_socialAccountType = socialAccountType;
		// The dictionary is kept by reference, so later changes by the caller show here.
		_profile = profile;
	}
	
	//--------------------------------------------------------------
	public SocialProfile(string socialAccountType, IDictionary<string,object> profile) 
	{
		_socialAccountType = socialAccountType;
		_profile = new Dictionary<string, string>();

		foreach (string key in profile.Keys)
		{
			Debug.Log("Key: " + key + " " + profile[key]);
			// Each value becomes its ToString text, and a null value throws here.
			_profile.Add(key, profile[key].ToString());
		}
	}
	
	//--------------------------------------------------------------
	public string socialAccountType
	{
		get
		{
			return _socialAccountType;
		}
	}
	
	//.............................................
	public Dictionary<string, string> profile
	{
		set
		{
			_profile = value;
		}
	}
	
	//.............................................
	public string name
	{
		get
		{
			// Stays empty when there is no profile or none of the name keys.
			string name = string.Empty;
			if (_profile != null)
			{
				// Either key is enough; a missing one reads as empty.
				if (_profile.ContainsKey("first_name") || _profile.ContainsKey("last_name"))
				{
					string firstName, lastName;
					_profile.TryGetValue("first_name", out firstName);
					_profile.TryGetValue("last_name", out lastName);
					Debug.Log("Name: " + firstName + " " + lastName);
					// Trim drops the space left by a missing part, so first_name "A" alone gives
					// "A".
					name = (firstName + " " + lastName).Trim();
				}
				
				// The "name" entry is checked last and overrides first and last name, so
				// first_name "A" with name "B" gives "B".
				if (_profile.ContainsKey("name"))
				{
					Debug.Log("Name: " + _profile["name"]);
					name = _profile["name"];
				}
			}
			return name;
		}
	}
	
	//.............................................
	public string socialId
	{
		get
		{
			// A missing profile or a missing "id" key gives an empty string.
			if (_profile == null || !_profile.ContainsKey("id"))
			{
				return string.Empty;
			}
			return _profile["id"];
		}
	}
}
