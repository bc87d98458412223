// Stand-in for the Fyber SDK for Unity (FyberPlugin): rewarded video offers and the virtual-currency
// server. No ad network is reached: once the SDK is started every rewarded-video request offers one
// video (none while Fyber.OfferVideos(false) is in force: a network without fill), which plays for
// Fyber.videoSeconds of game time and finishes; each finished video earns one unit of the virtual
// currency, reported by the next currency answer. Answers come through FyberCallback
// on a later frame (SdkAnswers), as the SDK delivers them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
	public enum AdFormat { REWARDED_VIDEO, INTERSTITIAL, OFFER_WALL }
	public enum AdStatus { OK, Error }

	public class Ad
	{
		public AdFormat AdFormat { get; private set; }
		internal VirtualCurrencyRequester currencyRequester;
		bool _started;

		internal Ad(AdFormat format) { AdFormat = format; }

		/// <summary>Plays the video: started now, finished after Fyber.videoSeconds.</summary>
		public void Start()
		{
			if (_started) return;
			_started = true;
			SdkAnswers.Post(0f, () => FyberCallback.FireAdStarted(this));
			SdkAnswers.Post(Fyber.videoSeconds, () =>
			{
				Fyber.unclaimedCurrency++;
				FyberCallback.FireAdFinished(new AdResult(AdFormat, AdStatus.OK, "CLOSE_FINISHED"));
				if (currencyRequester != null) currencyRequester.Request();
			});
		}
	}

	public class AdResult
	{
		public AdFormat AdFormat { get; private set; }
		public AdStatus Status { get; private set; }
		public string Message { get; private set; }
		internal AdResult(AdFormat format, AdStatus status, string message) { AdFormat = format; Status = status; Message = message; }
	}

	public class RequestError
	{
		public string Description { get; private set; }
		internal RequestError(string description) { Description = description; }
	}

	public class VirtualCurrencyResponse
	{
		public double DeltaOfCoins { get; internal set; }
		public string LatestTransactionId { get; internal set; }
		public string CurrencyId { get; internal set; }
		public string CurrencyName { get; internal set; }
	}

	public class VirtualCurrencyErrorResponse
	{
		public string Type { get; internal set; }
		public string Code { get; internal set; }
		public string Message { get; internal set; }
	}

	public class Fyber
	{
		/// <summary>Game seconds a rewarded video plays before it finishes.</summary>
		public static float videoSeconds = 3f;
		internal static bool offerVideos = true;
		internal static bool started;
		internal static int unclaimedCurrency;
		internal static int transactionCount;

		string _appId;
		string _userId;

		public static Fyber With(string appId) { return new Fyber { _appId = appId }; }
		public Fyber WithUserId(string userId) { _userId = userId; return this; }
		public Fyber WithSecurityToken(string securityToken) { return this; }

		/// <summary>Whether requests are offered a video (an ad network with or without fill); returns the setting.</summary>
		public static bool OfferVideos(bool offer)
		{
			offerVideos = offer;
			return offerVideos;
		}

		public void Start()
		{
			started = true;
			Debug.Log("Fyber stand-in started for app " + _appId + " user " + _userId);
		}
	}

	public class RewardedVideoRequester
	{
		VirtualCurrencyRequester _currencyRequester;

		public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }

		public RewardedVideoRequester WithVirtualCurrencyRequester(VirtualCurrencyRequester requester)
		{
			_currencyRequester = requester;
			return this;
		}

		public void Request()
		{
			if (!Fyber.started)
			{
				SdkAnswers.Post(0f, () => FyberCallback.FireRequestFail(new RequestError("The SDK was not started")));
				return;
			}
			if (!Fyber.offerVideos)
			{
				SdkAnswers.Post(0f, () => FyberCallback.FireAdNotAvailable(AdFormat.REWARDED_VIDEO));
				return;
			}
			Ad ad = new Ad(AdFormat.REWARDED_VIDEO) { currencyRequester = _currencyRequester };
			SdkAnswers.Post(0f, () => FyberCallback.FireAdAvailable(ad));
		}
	}

	public class VirtualCurrencyRequester
	{
		public static VirtualCurrencyRequester Create() { return new VirtualCurrencyRequester(); }

		/// <summary>Asks the currency server what was earned since the last answer.</summary>
		public void Request()
		{
			if (!Fyber.started)
			{
				SdkAnswers.Post(0f, () => FyberCallback.FireVirtualCurrencyError(new VirtualCurrencyErrorResponse { Type = "ERROR", Code = "SDK_NOT_STARTED", Message = "The SDK was not started" }));
				return;
			}
			int earned = Fyber.unclaimedCurrency;
			Fyber.unclaimedCurrency = 0;
			Fyber.transactionCount++;
			VirtualCurrencyResponse response = new VirtualCurrencyResponse
			{
				DeltaOfCoins = earned,
				LatestTransactionId = "transaction-" + Fyber.transactionCount,
				CurrencyId = "coins",
				CurrencyName = "coins"
			};
			SdkAnswers.Post(0f, () => FyberCallback.FireVirtualCurrencySuccess(response));
		}
	}

	public class FyberCallback : MonoBehaviour
	{
		public static event Action<Ad> AdAvailable;
		public static event Action<AdFormat> AdNotAvailable;
		public static event Action<RequestError> RequestFail;
		public static event Action<Ad> AdStarted;
		public static event Action<AdResult> AdFinished;
		public static event Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
		public static event Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;

		internal static void FireAdAvailable(Ad ad) { if (AdAvailable != null) AdAvailable(ad); }
		internal static void FireAdNotAvailable(AdFormat format) { if (AdNotAvailable != null) AdNotAvailable(format); }
		internal static void FireRequestFail(RequestError error) { if (RequestFail != null) RequestFail(error); }
		internal static void FireAdStarted(Ad ad) { if (AdStarted != null) AdStarted(ad); }
		internal static void FireAdFinished(AdResult result) { if (AdFinished != null) AdFinished(result); }
		internal static void FireVirtualCurrencySuccess(VirtualCurrencyResponse response) { if (VirtualCurrencySuccess != null) VirtualCurrencySuccess(response); }
		internal static void FireVirtualCurrencyError(VirtualCurrencyErrorResponse error) { if (VirtualCurrencyError != null) VirtualCurrencyError(error); }
	}
}
