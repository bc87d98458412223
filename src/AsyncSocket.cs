using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Sends one batch of analytics lines to the analytics server (host and port from
/// ConfControl.AnalyticsURL) over TCP, without holding up the game.
/// </summary>
public class AsyncSocket
{
	public AsyncSocket(string host, int port, string data)
	{
		if (!string.IsNullOrEmpty(data))
		{
			Task.Run(() => send(host, port, data));
		}
	}

	private static async Task send(string host, int port, string data)
	{
		try
		{
			using (TcpClient client = new TcpClient())
			{
				await client.ConnectAsync(host, port);
				byte[] bytes = Encoding.UTF8.GetBytes(data);
				using (NetworkStream stream = client.GetStream())
				{
					await stream.WriteAsync(bytes, 0, bytes.Length);
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogWarning("AsyncSocket: could not send analytics to " + host + ":" + port + ": " + ex.Message);
		}
	}
}
