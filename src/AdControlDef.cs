using System;

/// <summary>
/// One row of the ad control chart: reward video timers and rewards, graduated by minLevel.
/// </summary>
[Serializable]
public class AdControlDef : CSVReaderItemBase
{
	public int minLevel;
	public bool dontUseTimer;
	public bool useRewardTimer;
	public bool useGroupTimer;
	public bool showRewardCount;
	public int rewardGroupCount;
	public int rewardValue;
	public int rewardVideoTimer;
	public int rewardGroupTimer;

	public override void LoadEntry()
	{
		minLevel = LoadInt("MinLevel");
		dontUseTimer = LoadBool("DontUseTimer");
		useRewardTimer = LoadBool("UseRewardTimer");
		useGroupTimer = LoadBool("UseGroupTimer");
		showRewardCount = LoadBool("ShowRewardCount");
		rewardGroupCount = LoadInt("RewardGroupCount");
		rewardValue = LoadInt("RewardValue");
		rewardVideoTimer = LoadInt("RewardVideoTimer");
		rewardGroupTimer = LoadInt("RewardGroupTimer");
	}
}
