// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in, Graph API, app events and app invites.
// Nobody is signed in until the game asks to log in. Then the user is read from a small text file
// (facebook_user.txt in the player-data folder, or the file the FB_USER_FILE environment variable names), lines "key=value":
//   id=1001
//   first_name=Ann
//   last_name=Smith
//   friend=1002,Bob,Jones        (one line a friend: id,first_name,last_name)
// With no such file the login answers cancelled, as a player who closes the dialog. A login answers on a later frame.
// A sign-in is kept (user id, token, permissions) in facebook_session.txt in the player-data folder until
// LogOut, and FB.Init restores it, as the SDK keeps its session across starts.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
	public interface IGraphResult : IResult { }
	public interface IAppInviteResult : IResult { }

	/// <summary>One answer of the stand-in; the raw text is the JSON of its dictionary.</summary>
	class Result : ILoginResult, IGraphResult, IAppInviteResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }

		public Result(IDictionary<string, object> dict, string error = null)
		{
			ResultDictionary = dict ?? new Dictionary<string, object>();
			RawResult = System.Text.Json.JsonSerializer.Serialize(ResultDictionary);
			Error = error;
			Cancelled = ResultDictionary.ContainsKey("cancelled");
		}

		public override string ToString() { return RawResult; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; private set; }
		public string TokenString { get; private set; }
		public IEnumerable<string> Permissions { get { return _permissions; } }
		internal List<string> _permissions = new List<string>();

		internal AccessToken(string userId, string tokenString = null)
		{
			UserId = userId;
			TokenString = tokenString ?? "token-" + userId + "-" + DateTime.UtcNow.Ticks;
		}
	}

	public static class FB
	{
		static bool _initialized;
		static Dictionary<string, string> _user;
		static List<Dictionary<string, object>> _friends;
		static int _nextPostId = 1;

		public static bool IsInitialized { get { return _initialized; } }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			_initialized = true;
			RestoreSession();
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			SdkAnswers.Post(0.5f, () => LogIn(permissions, callback)); // after the login dialog
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			SdkAnswers.Post(0.5f, () => LogIn(permissions, callback)); // after the login dialog
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			File.Delete(SessionFile);
		}

		static string SessionFile { get { return Path.Combine(Application.persistentDataPath, "facebook_session.txt"); } }

		/// <summary>The kept sign-in, if it is the user's of the user file: lines user id, token, permissions.</summary>
		static void RestoreSession()
		{
			if (IsLoggedIn || !File.Exists(SessionFile) || !ReadUser()) return;
			string[] lines = File.ReadAllLines(SessionFile);
			if (lines.Length < 3 || lines[0] != _user["id"]) return;
			AccessToken token = new AccessToken(lines[0], lines[1]);
			token._permissions.AddRange(lines[2].Split(',', StringSplitOptions.RemoveEmptyEntries));
			AccessToken.CurrentAccessToken = token;
		}

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Result result;
			if (!IsLoggedIn && ReadUser())
			{
				AccessToken.CurrentAccessToken = new AccessToken(_user["id"]);
			}
			if (IsLoggedIn)
			{
				AccessToken token = AccessToken.CurrentAccessToken;
				if (permissions != null)
				{
					foreach (string perm in permissions)
					{
						if (!token._permissions.Contains(perm)) token._permissions.Add(perm);
					}
				}
				File.WriteAllLines(SessionFile, new[] { token.UserId, token.TokenString, string.Join(",", token._permissions) });
				result = new Result(new Dictionary<string, object> {
					{ "user_id", token.UserId }, { "access_token", token.TokenString },
					{ "granted_permissions", string.Join(",", token._permissions) } });
				result.AccessToken = token;
			}
			else
			{
				result = new Result(new Dictionary<string, object> { { "cancelled", true } });
			}
			if (callback != null) callback(result);
		}

		static bool ReadUser()
		{
			string path = Environment.GetEnvironmentVariable("FB_USER_FILE") ?? Path.Combine(Application.persistentDataPath, "facebook_user.txt");
			if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
			_user = new Dictionary<string, string>();
			_friends = new List<Dictionary<string, object>>();
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq <= 0) continue;
				string key = line.Substring(0, eq).Trim();
				string value = line.Substring(eq + 1).Trim();
				if (key == "friend")
				{
					string[] parts = value.Split(',');
					_friends.Add(new Dictionary<string, object> {
						{ "id", parts[0].Trim() },
						{ "first_name", parts.Length > 1 ? parts[1].Trim() : string.Empty },
						{ "last_name", parts.Length > 2 ? parts[2].Trim() : string.Empty } });
				}
				else
				{
					_user[key] = value;
				}
			}
			return _user.ContainsKey("id");
		}

		/// <summary>Answers "/me?fields=..." (the user and the friends the file lists) and "me/photos" posts.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
		{
			Result result;
			if (!IsLoggedIn)
			{
				result = new Result(null, "not logged in");
			}
			else if (method == HttpMethod.GET && query.TrimStart('/').StartsWith("me"))
			{
				Dictionary<string, object> me = new Dictionary<string, object> { { "id", _user["id"] } };
				int q = query.IndexOf("fields=");
				string fields = q >= 0 ? query.Substring(q + 7) : "id,name";
				if (fields.StartsWith("friends"))
				{
					me["friends"] = new Dictionary<string, object> { { "data", _friends } };
				}
				else
				{
					foreach (string field in fields.Split(','))
					{
						if (_user.ContainsKey(field)) me[field] = _user[field];
						else if (field == "name") me[field] = (Get("first_name") + " " + Get("last_name")).Trim();
					}
				}
				result = new Result(me);
			}
			else if (method == HttpMethod.POST && query.TrimStart('/') == "me/photos")
			{
				string id = _user["id"] + "_" + (_nextPostId++);
				Debug.Log("Facebook stand-in: photo posted as " + id);
				result = new Result(new Dictionary<string, object> { { "id", id }, { "post_id", id } });
			}
			else
			{
				result = new Result(null, "unsupported graph call: " + method + " " + query);
			}
			if (callback != null) callback(result);
		}

		static string Get(string key)
		{
			return _user.ContainsKey(key) ? _user[key] : string.Empty;
		}

		public static void ActivateApp()
		{
			Debug.Log("Facebook stand-in: app activated");
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("Facebook stand-in: app event " + logEvent);
		}

		public static class Mobile
		{
			/// <summary>The invite dialog: a signed-in user sends it, anyone else gets an error.</summary>
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Result result = IsLoggedIn
					? new Result(new Dictionary<string, object> { { "didComplete", true }, { "appLinkUrl", appLinkUrl.ToString() } })
					: new Result(null, "not logged in");
				if (callback != null) callback(result);
			}
		}
	}
}

/// <summary>Facebook SDK helper: the friends list of a "/me?fields=friends..." answer.</summary>
public static class FBUtil
{
	public static List<object> DeserializeJSONFriends(string response)
	{
		Dictionary<string, object> responseObject = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
		List<object> friends = new List<object>();
		object friendsObject;
		if (responseObject != null && responseObject.TryGetValue("friends", out friendsObject))
		{
			Dictionary<string, object> friendsDict = friendsObject as Dictionary<string, object>;
			if (friendsDict != null && friendsDict.ContainsKey("data") && friendsDict["data"] is List<object>)
			{
				friends = (List<object>)friendsDict["data"];
			}
		}
		return friends;
	}
}
