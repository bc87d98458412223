using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Whether the game's servers can be reached. NetworkControl reports each answer or failure; a full
/// check opens a connection to the gateway. Subscribers hear when the state changes.
/// </summary>
public class InternetConnectionControl
{
	private const int FULL_CHECK_TIMEOUT_MS = 2000;

	private static bool _connected = true;
	private static List<KeyValuePair<MonoBehaviour, delagateInternetStateChange>> _subscribers = new List<KeyValuePair<MonoBehaviour, delagateInternetStateChange>>();

	public static bool canAttemptServerCall()
	{
		return _connected;
	}

	/// <summary>
	/// For calls whose result is not kept (buddy pictures, gifts, shares).
	/// </summary>
	public static bool canAttemptVolatileServerCall()
	{
		return _connected;
	}

	public static bool reevaluateConnection(bool doFullCheck)
	{
		if (doFullCheck)
		{
			setConnected(canReachGateway());
		}
		return _connected;
	}

	public static void subscribeToVolatileInternetStateChanges(MonoBehaviour owner, delagateInternetStateChange callBack)
	{
		_subscribers.Add(new KeyValuePair<MonoBehaviour, delagateInternetStateChange>(owner, callBack));
	}

	/// <summary>
	/// Called by NetworkControl with the outcome of each request.
	/// </summary>
	public static void setConnected(bool connected)
	{
		if (connected == _connected)
		{
			return;
		}
		_connected = connected;
		Debug.Log("Connection to the game's servers is " + (connected ? "up" : "down"));
		// Subscribers whose object is gone are dropped.
		_subscribers.RemoveAll(s => s.Key == null);
		foreach (KeyValuePair<MonoBehaviour, delagateInternetStateChange> subscriber in _subscribers.ToArray())
		{
			subscriber.Value(connected);
		}
	}

	private static bool canReachGateway()
	{
		Uri gateway;
		if (!Uri.TryCreate(ConfControl.gatewayURL, UriKind.Absolute, out gateway))
		{
			return false;
		}
		try
		{
			using (TcpClient client = new TcpClient())
			{
				return client.ConnectAsync(gateway.Host, gateway.Port).Wait(FULL_CHECK_TIMEOUT_MS) && client.Connected;
			}
		}
		catch (Exception)
		{
			return false;
		}
	}
}
