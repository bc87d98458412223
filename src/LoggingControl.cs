using UnityEngine;

/// <summary>
/// Metrics of the player's economy: currency earned and spent, inventory moves, goals completed
/// and real-money purchases. Each is one pipe-joined line in the metrics batch, which
/// BatchManagerControl sends to the gateway. Recorded while recordMetrics is on (the server's
/// system properties set it).
/// </summary>
public class LoggingControl
{
	public static bool recordMetrics;

	public static void logCurrencyAction(LogCurrencyType currencyType, int amount, int balance, LogCurrencySourceType sourceType, LogCurrencySourceId sourceId, string defID = "-1")
	{
		addEntry("currency|" + currencyType + "|" + amount + "|" + balance + "|" + sourceType + "|" + sourceId + "|" + defID);
	}

	public static void logInventoryAction(int guid, LogInvItemType itemType, string defID, LogInvAction action, int cost = 0, int targetGuid = -1)
	{
		addEntry("inventory|" + guid + "|" + itemType + "|" + defID + "|" + action + "|" + cost + "|" + targetGuid);
	}

	public static void logGoalAction(string defID)
	{
		addEntry("goal|" + defID);
	}

	public static void logInAppPurchases(string itemId, string productId)
	{
		addEntry("iap|" + itemId + "|" + productId);
	}

	private static void addEntry(string entry)
	{
		if (!recordMetrics || !UserControl.IsMyDen)
		{
			return;
		}
		BatchManagerControl batchManager = MonoSingletonNoCreate<BatchManagerControl>.instance;
		if (batchManager == null || batchManager.metricsBatchControl == null)
		{
			Debug.LogError("null metrics batch control");
			return;
		}
		batchManager.metricsBatchControl.addEntryToBatch("m", UserControl.bvIdOfCurrentPlayer + "|" + SceneControl.sessionId + "|" + (long)EpochUtils.getNowUTCSeconds() + "|" + entry);
	}
}
