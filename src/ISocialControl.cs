/// <summary>
/// A sign-in service the player can link the den to (Facebook, Game Center); SocialControl picks
/// one by account type.
/// </summary>
public interface ISocialControl
{
	bool IsLoggedIn();
	void LinkAccount();
	void UnLinkAccount();
	void LoadAlreadyExisting();
}
