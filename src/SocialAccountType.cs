/*
 * Holds the short string codes for social account types, checks whether a string is one of them,
 * and maps a code to a readable name.
 */
using UnityEngine;

//--------------------------------------------------------------
public class SocialAccountType
{
	//................................
	public const string GameCenter = "gc";
	public const string Facebook = "fb";
	public const string LocalUser = "lu";
	public const string System = "d";

	public SocialAccountType ()
	{

	}

	//--------------------------------------------------------------
	public static bool isValidSocialAccountType(string socialAccountType)
	{
		// Only the four codes count. Comparison is exact, so differences in case or spacing fail,
		// and null returns false.
		if(socialAccountType == GameCenter || socialAccountType == Facebook || socialAccountType == LocalUser || socialAccountType == System)
		{
			return true;
		}

		return false;
	}

	//--------------------------------------------------------------
	public static string GetFullName(string accountType)
	{
		switch (accountType)
		{
			case 			GameCenter:
				return 		"Game Center";
			case 			Facebook:
				return 		"Facebook";
		}

		// LocalUser, System and unknown codes all give an empty string.
		return string.Empty;
	}
}
