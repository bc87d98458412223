// Stand-in for unity-webview's WebViewObject: holds the URL, margins and visibility it was given (no page is shown),
// reads the page at the URL (file://, or http on this machine) and passes the page's messages to the callback given
// to Init, through CallFromJS. A page's form whose text field has autofocus takes the on-screen keyboard; when the
// typing is done the form is submitted, which reaches the game as the form's "ACTION?NAME=TEXT" (URL-escaped).
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;
	public string url = string.Empty;
	public bool visibility;
	public int marginLeft, marginTop, marginRight, marginBottom;
	WWW _loading;
	TouchScreenKeyboard _keyboard;
	string _formAction, _fieldName;

	public void Init(Action<string> cb, bool transparent, string ua)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		this.url = url;
		// A file's query (a cache breaker) is not part of its path.
		_loading = new WWW(url.StartsWith("file://") ? url.Split('?')[0] : url);
	}

	void Update()
	{
		if (_loading != null && _loading.isDone)
		{
			string page = _loading.error == null ? _loading.text : string.Empty;
			if (_loading.error != null) Debug.Log("WebViewObject: " + url + ": " + _loading.error);
			_loading = null;
			Match form = Regex.Match(page, "<form[^>]*action=\"([^\"]*)\"[^>]*>.*?<input[^>]*name=\"([^\"]*)\"[^>]*autofocus", RegexOptions.Singleline);
			if (form.Success)
			{
				_formAction = form.Groups[1].Value;
				_fieldName = form.Groups[2].Value;
				_keyboard = TouchScreenKeyboard.Open(string.Empty);
			}
		}
		if (_keyboard != null && _keyboard.done)
		{
			string text = _keyboard.text;
			_keyboard = null;
			CallFromJS(_formAction + "?" + _fieldName + "=" + WWW.EscapeURL(text));
		}
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
	}

	public void CallFromJS(string message)
	{
		if (callback != null)
		{
			callback(message);
		}
	}
}
