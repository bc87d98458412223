using UnityEngine;

/* 
 * 
 * The Point of this class right now is to make sure that people have not modified the date of their device (e.g. their clock) in order
 * to game our system
 * besides that...we may want to calculate the drift of their clock an use it incase we need to test certain times
 * 
 * */
public class TimeKeeperControl
{
	/// <summary>
	/// 6 × 60 × 60 = 21600 seconds.
	/// </summary>
	public const double infractionAmountThreshold = 6.0 * 60.0 * 60.0;// if over 6 hours over the last clock update in THIS quest...
	public const int infractionCountThreshold = 3;	// if over 3 in THIS quest


	/// <summary>
	/// Detects only a device clock set back behind the time saved at the last sync, so a forward
	/// change always passes. Exactly one of the two callbacks runs.
	/// </summary>
	static public void checkTimeInfractions(System.Action passCallBack, delegateTimeKeeperCheck failCallBack)
	{
		// Don't perform this check if we are looking at someone elses den...
		if(!UserControl.IsMyDen)
		{
			passCallBack();
			return;
		}

		// get the last known device time as udpated by the last sync
		double lastKnownDeviceTime = (GlobalDataControl.instance.dataManager as GlobalDataManager).voItems.lastSystemTime;

		// add a fake cheat to trigger the client dialog
		if(ConfControl.environment != "prod")
		{	
			if( MonoSingletonNoCreate<DebugManager>.instance.fakeTimeCheat)
			{
				// Outside prod, the fake cheat pushes the saved time 25000 seconds (about 6.9
				// hours) ahead, so the check below fails.
				lastKnownDeviceTime = lastKnownDeviceTime + 25*1000;
			}
		}

		// get the current time
		if(EpochUtils.getNowUTCSeconds() < lastKnownDeviceTime && (lastKnownDeviceTime - EpochUtils.getNowUTCSeconds()) > 300)
		{
			// Up to 300 seconds behind is tolerated. For example, saved 10000 and now 9600 gives
			// 400 seconds, which counts and is added to the running totals.
			double timediff = lastKnownDeviceTime - EpochUtils.getNowUTCSeconds();
			
			(GlobalDataControl.instance.dataManager as GlobalDataManager).voItems.timeInfractionCount ++;
			(GlobalDataControl.instance.dataManager as GlobalDataManager).voItems.timeInfractionAmount += timediff;
			Debug.Log("CHEATER CHEATER CHEATER CHEATER difference:" + timediff);
			Debug.Log("CHEATER CHEATER CHEATER CHEATER amount:" + (GlobalDataControl.instance.dataManager as GlobalDataManager).voItems.timeInfractionAmount);
			Debug.Log("CHEATER CHEATER CHEATER CHEATER count :" + (GlobalDataControl.instance.dataManager as GlobalDataManager).voItems.timeInfractionCount);
			// call the fail back as it is runnning late...
			failCallBack(timediff);
		}
		// valid time...let go for now
		else
		{								
			passCallBack();
		}				

	}

}
