using UnityEngine;

/// <summary>
/// Owns the player's log batches, kept in the player's save folder: analytics (sent by
/// AnalyticsControl to the analytics server) and metrics (LoggingControl's lines, sent to the
/// gateway as command "mL" every metricsAnalyticsIteration seconds).
/// </summary>
public class BatchManagerControl : MonoSingletonNoCreate<BatchManagerControl>
{
	public LogEntryBatchControl analyticsBatchControl;
	public LogEntryBatchControl metricsBatchControl;

	public override void InitFromSingleton()
	{
		string bvId = UserControl.bvIdOfCurrentPlayer;
		string saveDir = getSaveDir(bvId);

		analyticsBatchControl = new LogEntryBatchControl();
		analyticsBatchControl.init("analytics", string.Empty, null, -1, saveDir, "analyticsA.log", "analyticsB.log", true);

		metricsBatchControl = new LogEntryBatchControl();
		metricsBatchControl.init("metrics", "mL", MonoSingletonNoCreate<NetworkControl>.instance.sendData, ConfControl.metricsAnalyticsIteration, saveDir, "metricsA.log", "metricsB.log", true);
	}

	/// <summary>
	/// The player's bvId changed (linked or unlinked account): the batches move to the new folder.
	/// </summary>
	public void switchBvId(string newBvId)
	{
		string saveDir = getSaveDir(newBvId);
		analyticsBatchControl.switchDir(saveDir);
		metricsBatchControl.switchDir(saveDir);
		URIObj.playerBVIdentifier = newBvId;
	}

	private string getSaveDir(string bvId)
	{
		SaveLoadManager saveLoadManager = MonoSingletonNoCreate<SaveLoadManager>.instance;
		return saveLoadManager.basePath + bvId + saveLoadManager.dirSlash;
	}
}
