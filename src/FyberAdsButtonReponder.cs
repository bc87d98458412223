/// <summary>
/// Takes the reward video buttons' and popups' actions to the ads control.
/// </summary>
public class FyberAdsButtonReponder : ButtonResponder
{
	public override void ButtonRelease(string inAction)
	{
		SponsorPaySDK ads = MonoSingleton<SponsorPaySDK>.instance;
		switch (inAction)
		{
		case "WatchAd":
			ads.ShowAdRequestPopup();
			break;
		case "Yes":
			ads.startMBE();
			break;
		case "RewardStars":
			ads.RewardStars();
			break;
		case "Close":
		case "CloseWarning":
			ads.CloseWarning();
			break;
		}
	}
}
