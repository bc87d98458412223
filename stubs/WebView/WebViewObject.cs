// Stand-in for unity-webview's WebViewObject: holds the URL, margins and visibility it was given (no page is shown) and
// passes the page's messages, which arrive through CallFromJS, to the callback given to Init.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;
	public string url = string.Empty;
	public bool visibility;
	public int marginLeft, marginTop, marginRight, marginBottom;

	public void Init(Action<string> cb, bool transparent, string ua)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		this.url = url;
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
