/*
 * A buddy-list card that shows a buddy's network icon, level, name and profile picture, and
 * handles the Gift and Visit buttons. Gift first puts the buddy on the gifting blacklist, then
 * sends one star and logs an analytics event. Visit bumps friend quests and then visits the buddy.
 * A profile picture is requested while the card is enabled unless a custom one is already set or a
 * request is pending. ReceiveProfileTexture applies a texture only when the card is active and the
 * account matches, and disabling the card restores the default image.
 */
using UnityEngine;

public class Button_BuddyItem : Button_RubberBandBase
{
	public Popup_Buddy_Items popupBuddyItems;
	public BVBuddy  userDef;
	
	public GameObject  		buttonGift;
	public GameObject  		buttonVisit;
	public exSprite spriteUserIcon;
	public exSprite levelIcon;
	public GameObject  		iconFacebook;
	public GameObject  		iconGameCenter;
	public TextMesh    		labelUserName;
	public TextMesh    		labelUserLevel;
	public TextFitToBox		nameFitToBox;
	/// <summary>
	/// Shown instead of userDef.level when the account type is "d" and the alias is "Peck".
	/// </summary>
	public string           PeckLevel = "30";
	
	private bool _hasCustomProfilePic;
	private bool _hasDefaultProfilePic;
	private bool _waitingForProfilePic;
	
	private bool _textureActive;
	private bool _hasEverEnabled;
	
	public override void ButtonRelease(string inAction)
	{
		switch( inAction )
		{
		case "Gift":
			// Needs at least one star gift plus GiftingControl's permission for this account type
			// and ID.
			if( PlayerData.instance.starGifts > 0 && MonoSingletonNoCreate< GiftingControl >.instance.canGiftToPlayer( userDef.socialAccountType, userDef.socialId ) )
			{
				// disable future gifting to buddy before request even goes out
				MonoSingletonNoCreate< GiftingControl >.instance.addToPermissionsBlackList( userDef.socialAccountType, userDef.socialId );
				
				MonoSingletonNoCreate< GiftingControl >.instance.sendGift( userDef.socialAccountType, userDef.socialId, GiftTypes.Star, 1 );
					 
				AnalyticsControl.trackEvent("/buddyList/gift");
			}
			break;
			
		case "Visit":
			foreach(PlayerQuestDef questDef in MonoSingleton< QuestData >.instance.playerQuestDefs)
			{
				// Each quest with isFriends of 1 or more is incremented by one per visit.
				if(questDef.isFriends >= 1)
					MonoSingleton< QuestData >.instance.IncrementQuestWithID(questDef.questID, 1, -1);
			}
			
			SceneControl.VisitBuddy(userDef.socialAccount);
			break;
		}
		// Every action, handled or not, is also passed to the base class.
		base.ButtonRelease(inAction);
	}
	
    public override void UpdateUI() 
	{
		if( userDef == null ) return;
		
		// ICON
		if( userDef.socialAccountType == "fb" )
		{
			iconFacebook.SetActiveRecursively( true );
			iconGameCenter.SetActiveRecursively( false );
		}
		else if( userDef.socialAccountType == "gc" )
		{
			iconGameCenter.SetActiveRecursively( true );
			iconFacebook.SetActiveRecursively( false );
		}
		else
		{
			iconGameCenter.SetActiveRecursively( false );
			iconFacebook.SetActiveRecursively( false );
		}
		
		// GIFT
		if( PlayerData.instance.starGifts < 1 || !MonoSingletonNoCreate< GiftingControl >.instance.canGiftToPlayer( userDef.socialAccountType, userDef.socialId ) )
			buttonGift.GetComponent<Button>().Disable(true);
		else
			buttonGift.GetComponent<Button>().Enable(true);
			
		// LEVEL
		if( userDef.level >= 0 )
		{
			// Levels below zero leave the label unchanged.
			if((userDef.socialAccountType == "d") && (userDef.alias == "Peck"))
			{
                this.labelUserLevel.text = PeckLevel;
			}
			else
			{
				labelUserLevel.text = userDef.level.ToString();
			}
		}
		
		// NAME
		if( userDef.displayName != null )
		{
	        // The alias is shortened to HUDManager's maxNameLength. The fit-to-box component is
	        // enabled here and disabled again in OnDisable.
	        labelUserName.text = SocialControl.GetAdjustedSocialAlias( userDef.displayName, HUDManager.instance.maxNameLength );
			if( nameFitToBox != null ) nameFitToBox.enabled = true;	// requires text to be center-aligned!
		}
		else
			labelUserName.text = string.Empty;
		
		// force refresh on Items popup, and only the first time for each card
		if(!_hasEverEnabled) UpdateProfilePic();
	}
	
	public void UpdateProfilePic()
	{
		// _waitingForProfilePic blocks a second request until a matching texture arrives or the
		// card is disabled. Any SOCIAL_PROFILE_IMAGES_DISABLED value of 1 or more blocks all
		// requests.
		if( BuddyControl.SOCIAL_PROFILE_IMAGES_DISABLED < 1 && !_hasCustomProfilePic && userDef != null && !_waitingForProfilePic)
		{
			_waitingForProfilePic = true;
			userDef.RequestProfilePic(new BVModels.SocialAccount( userDef.socialAccountType, userDef.socialId, userDef.alias ));
		}
	}
	
	public void DisableProfilePic()
	{
		// Clearing both flags lets the next OnEnable request the picture again.
		_waitingForProfilePic = _hasCustomProfilePic = false;
		
		// The default image is not applied while the application is closing or pausing.
		if( DataStateControl.applicationClosing == false && DataStateControl.applicationPausing == false && 
			BuddyControl.instance.defImage != null && spriteUserIcon != null )
				spriteUserIcon.gameObject.GetComponent< Renderer >().material.mainTexture = BuddyControl.instance.defImage;
	}
	
	public void ReceiveProfileTexture( BVModels.SocialAccount socialAccount, Texture2D texture )
	{
		try{
			// Textures whose account type or social ID differ from the current userDef are
			// ignored, as is anything that arrives while the card is inactive.
			if( BuddyControl.SOCIAL_PROFILE_IMAGES_DISABLED < 1 && _textureActive == true && spriteUserIcon != null && userDef != null && 
				socialAccount.accountType == userDef.socialAccountType && socialAccount.socialId == userDef.socialId )
			{
				//now we have a custom image
				_hasCustomProfilePic = true;
				_waitingForProfilePic = false;
				
				spriteUserIcon.gameObject.GetComponent< Renderer >().material.mainTexture = texture;
			}
		}catch( System.Exception e){ 
			// Exceptions are logged and not rethrown.
			Debug.LogError ("ReceiveProfileTexture ERROR:" + e.Message);
		}
	}
	
	public override void OnEnable()
	{
		// Once _hasEverEnabled is set, UpdateUI no longer requests the picture itself, because
		// OnEnable already does so here.
		_textureActive = _hasEverEnabled = true;
		
		base.OnEnable();
		UpdateProfilePic();
	}
	
	public override void OnDisable()
	{
		// Cleared before the base call, so a texture that arrives while the card is disabled is
		// ignored.
		_textureActive = false;
		
		base.OnDisable();
		DisableProfilePic();
		if( nameFitToBox != null ) nameFitToBox.enabled = false;
	}
}
