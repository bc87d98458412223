/*
 * Records player screen views and events as text entries, keeps them in a shared batch store and
 * sends them to an analytics server over a socket. Views come in two kinds, modals and cards, each
 * tracked independently. A view's duration is only known, and its entry only stored, when the next
 * view of the same kind replaces it. Push and pop calls keep the current view on a stack, so it
 * can be tracked again as a pop once nested views close. init must run first, because it creates
 * the stacks, parses the server address and fetches the batch store; saveData later drains that
 * store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsControl
{
	/// <summary>
	/// Type codes passed to URIObj.init. Modal and card views use normal or pop, and trackEvent
	/// uses event.
	/// </summary>
	private const byte TYPE_NORMAL = 0;
	private const byte TYPE_POP = 1;
	private const byte TYPE_EVENT = 2;
	
	private const int BATCH_SIZE = 50;
	private static int _port;
	
	public static bool recordAnalytics;
	public static bool recordModalAndCardAnalytics;
	
	private static bool _initted;
    private static Stack<URIObj> _stackModal;
    private static Stack<URIObj> _stackCards;
    private static URIObj _lastModalURI;
    private static URIObj _lastCardURI;
	private static int _prevDuration;
    private static AsyncSocket _sock;
    private static LogEntryBatchControl _analyticsBatchControl;
	
	private static string _url = null;
	/// <summary>
	/// Setup runs once, but the player identifier and the callback are applied on every call.
	/// Recording is switched off entirely when the debug manager is set to avoid the database and
	/// local storage.
	/// </summary>
	public static void init(string playerBVIdentifier, Action callBack)
	{
		if (!_initted)
		{
			if (MonoSingletonNoCreate<DebugManager>.instance.dontLoadFromDatabaseOrUseLocalStorage)
			{
				recordAnalytics = false;
				recordModalAndCardAnalytics = false;
			}
			_initted = true;
			_stackModal = new Stack<URIObj>();
			_stackCards = new Stack<URIObj>();
			string analyticsURL = ConfControl.AnalyticsURL;
			// The configured URL is split at its last colon into host and port. For a value ending
			// in ":9000", _url keeps everything before that colon and _port becomes 9000.
			int num = analyticsURL.LastIndexOf(":");
			_url = analyticsURL.Substring(0, num);
			_port = int.Parse(analyticsURL.Substring(num + 1, analyticsURL.Length - 1 - num));
			_analyticsBatchControl = MonoSingletonNoCreate<BatchManagerControl>.instance.analyticsBatchControl;
		}
		URIObj.playerBVIdentifier = playerBVIdentifier;
		callBack.Invoke();
	}

	/// <summary>
	/// Sends only when a server call is allowed and the player is in their own den. Otherwise the
	/// cached entries are written to disk and kept for a later call.
	/// </summary>
	public static void saveData(float deltaTime)
	{
		if (!recordAnalytics) return;
		
		if (_analyticsBatchControl == null)
		{
			Debug.LogError("null analytics batch control");
			return;
		}
		if (!InternetConnectionControl.canAttemptServerCall() || !UserControl.IsMyDen)
		{
			_analyticsBatchControl.writeCachedLogEntriesToDisk(0f);
			return;
		}
		List<string> allEntries = _analyticsBatchControl.getAllEntries();
		if (allEntries != null && allEntries.Count > 0)
		{
			int num = 0;
			string text = string.Empty;
			using (List<string>.Enumerator enumerator = allEntries.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					// Stored entries use '|' between fields, which is turned into newlines here.
					// Each entry also ends with a newline.
					text = text + current.Replace("|", "\n") + "\n";
					num++;
					// Sends a chunk every BATCH_SIZE entries. With 120 entries that means sends of
					// 50 and 50, and the remaining 20 go out after the loop.
					if (num >= BATCH_SIZE)
					{
						AnalyticsControl.sendBatch(text);
						text = string.Empty;
						num = 0;
					}
				}
			}
			AnalyticsControl.sendBatch(text);
			// Stored entries are purged once every chunk has been handed to sendBatch.
			_analyticsBatchControl.purgeDataObjs();
		}
	}

	private static void sendBatch(string batch)
	{
		// Each send gets a new AsyncSocket. _sock only holds the most recent one.
		_sock = new AsyncSocket(_url, _port, batch);
	}

	private static void addToBatch(string entry)
	{
		if (!recordAnalytics) return;
		
		if (_analyticsBatchControl == null)
		{
			Debug.LogError("null analytics batch control");
			return;
		}
		_analyticsBatchControl.addEntryToBatch(string.Empty, entry);
	}

	/// <summary>
	/// Closes out the previous modal by computing its duration and storing its entry, then starts
	/// timing the new one. A modal is therefore logged only when it is replaced.
	/// </summary>
	public static void trackModal(string pageURI, bool pop = false)
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;
		if (_lastModalURI != null)
		{
			_lastModalURI.calculateDuration();
			AnalyticsControl.addToBatch(_lastModalURI.getURIFormatted());
		}
		_lastModalURI = new URIObj();
		_lastModalURI.init(pageURI, pop ? TYPE_POP : TYPE_NORMAL, false);
	}
	
	public static void trackCard(string pageURI, bool pop = false)
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;
		if (_lastCardURI != null)
		{
			_lastCardURI.calculateDuration();
			AnalyticsControl.addToBatch(_lastCardURI.getURIFormatted());
		}
		_lastCardURI = new URIObj();
		_lastCardURI.init(pageURI, pop ? TYPE_POP : TYPE_NORMAL, true);
	}

	/// <summary>
	/// Events are stored at once with no duration tracking. They need only recordAnalytics, not the
	/// modal and card flag.
	/// </summary>
	public static void trackEvent(string pageURI)
	{
		if (!recordAnalytics) return;
		URIObj uRIObj = new URIObj();
		uRIObj.init(pageURI, TYPE_EVENT, true);
		AnalyticsControl.addToBatch(uRIObj.getURIFormatted());
	}

	/// <summary>
	/// Pushes the current modal object itself, so popModal can track its fullURI again as a pop.
	/// </summary>
	public static void pushModal()
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;

		if (_stackModal != null && _lastModalURI != null)
		{
			_stackModal.Push(_lastModalURI);
			return;
		}
	}

	public static void popModal()
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;
		
		if (_stackModal != null && _stackModal.Count > 0)
		{
			URIObj uRIObj = _stackModal.Pop();
			AnalyticsControl.trackModal(uRIObj.fullURI, true);
			return;
		}
	}

	public static void pushCard()
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;
		
		if (_stackCards != null && _lastCardURI != null)
		{
			_stackCards.Push(_lastCardURI);
			return;
		}
	}

	public static void popCard()
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;
		
		if (_stackCards != null && _stackCards.Count > 0)
		{
			URIObj uRIObj = _stackCards.Pop();
			AnalyticsControl.trackCard(uRIObj.fullURI, true);
			return;
		}
	}
	
	/// <summary>
	/// Pops saved modals down to "/playModal". If that entry is found it stays on the stack and
	/// nothing is tracked. If the stack empties first, "/playModal" is tracked as a new normal
	/// view.
	/// </summary>
	public static void flushModal()
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;
		
		while (_stackModal.Count > 0)
		{
			URIObj uRIObj = _stackModal.Pop();
			if (uRIObj.fullURI == "/playModal")
			{
				_stackModal.Push(uRIObj);
				return;
			}
		}
		AnalyticsControl.trackModal("/playModal", false);
	}

	public static void flushCard()
	{
		if (!recordAnalytics || !recordModalAndCardAnalytics) return;
		
		while (_stackCards.Count > 0)
		{
			URIObj uRIObj = _stackCards.Pop();
			if (uRIObj.fullURI == "/playCard")
			{
				_stackCards.Push(uRIObj);
				return;
			}
		}
		AnalyticsControl.trackCard("/playCard", false);
	}
	
	/// <summary>
	/// Builds one finished line and sends it directly, ignoring recordAnalytics and the batch
	/// store. Its fields stay '|'-separated, and its last field is 2, the same value as TYPE_EVENT.
	/// </summary>
	public static void sendIncompatibleDeviceAnalytic()
	{
		string msg = "UDID_" + SystemInfo.deviceUniqueIdentifier 
			+ "|" + SceneControl.sessionId.ToString() 
			+ "|" + ((long)(EpochUtils.getNowUTCSeconds())).ToString() + "|-1" 
			+ "|/cantPlay|IncompatDevice/" + SystemInfo.deviceModel + "/" + SystemInfo.deviceType + "|2\n";
		AnalyticsControl.sendBatch(msg);
	}

	public static void sendNeedGameCenterAnalytic()
	{
		string msg = "UDID_" + SystemInfo.deviceUniqueIdentifier 
			+ "|" + SceneControl.sessionId.ToString() 
			+ "|" + ((long)(EpochUtils.getNowUTCSeconds())).ToString() + "|-1" 
			+ "|/cantPlay|Gamecenter|2\n";
		AnalyticsControl.sendBatch(msg);
	}
}
