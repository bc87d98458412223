/// <summary>
/// The account action that a confirm popup asks the player to approve.
/// </summary>
public enum ConfirmAccountPopupType
{
	LinkAccount,
	UnLinkAccount,
	LoadExisting,
	LoginAccount
}
