/*
 * Holds one tracked URI event and renders it as a pipe-separated record of player identifier,
 * session, UTC timestamp, duration, URI, parameter and type. init records the session and time,
 * strips or replaces characters that would break the record, and splits the URI at '#'.
 * calculateDuration may be called later to fill in the elapsed time.
 */
using UnityEngine;

public class URIObj
{
	public static string playerBVIdentifier;

	private static readonly char[] _delimiter = new char[] { '#' };

	private string _URI;
	private string _param;
	private string _timestampUTCSec;
	private string _sessionId;
	private string _duration;
	private long _creationMS;
	private byte _type;

	private string _fullURI;

	public URIObj ()
	{
	}

	public string fullURI{get{return _fullURI;}}

	public void init(string fullURI, byte type, bool isCard = false)
	{
		this._sessionId = SceneControl.sessionId.ToString();
		this._timestampUTCSec = ((long)EpochUtils.getNowUTCSeconds()).ToString();
		this._creationMS = (long)( Time.time * 1000f);
		this._duration = "0";
		// Apostrophes and spaces are removed; commas, semicolons, backslashes and double quotes
		// become 'x'.
		this._fullURI = fullURI = fullURI.Replace("'", string.Empty);
		this._fullURI = fullURI = fullURI.Replace(" ", string.Empty);
		this._fullURI = fullURI = fullURI.Replace(",", "x");
		this._fullURI = fullURI = fullURI.Replace(";", "x");
		this._fullURI = fullURI = fullURI.Replace("\\", "x"); // \ is used as escape char and it's not allowed due to the concatenation of all parameters
		this._fullURI = fullURI = fullURI.Replace("\"", "x");
		this._fullURI = fullURI = fullURI.Replace("'","x");

		// Example: "shop/item#42" gives URI "shop/item" and param "42"; anything after a second
		// '#' is dropped.
		string[] fullURISplit = fullURI.Split (_delimiter);
		this._URI = fullURISplit[0];
		this._param = (fullURISplit.Length > 1) ? fullURISplit[1] :string.Empty;
		this._type = type;
	}

	public void calculateDuration()
	{
		// Duration is in tenths of a second since init, rounded: created at Time.time 2.0 and
		// measured at 3.26 gives (3260 - 2000) / 100 = 12.6, stored as "13". It stays "0" until
		// this is called.
		this._duration = System.Math.Round ((double)((Time.time * 1000f - (float)_creationMS) / 100f)).ToString();
	}

	public string getURIFormatted()
	{
		return playerBVIdentifier + "|" + this._sessionId + "|" + this._timestampUTCSec + "|" + this._duration + "|" + this._URI + "|" + this._param + "|" + this._type;
	}
}
