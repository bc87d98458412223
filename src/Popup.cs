// Popup.cs
//
// An information popup for the game.
//
using UnityEngine;
using System.Collections.Generic;

public class Popup : ButtonResponder
{
	public string	managerOption	= string.Empty;

	private bool inited		= false;
	private TouchBlocker	modalBackdrop;

	public Transform followTransform;
	public bool followUsingCollider = false;
	public exSpriteBorder spriteBubble;
	public exSprite spriteArrow;
	public TextMesh titleLabel;
	public bool fadesIn		= true;
	public bool hidesVertically = true;
	public bool deactivatesOnClose = true;
	public bool shown		= false;
	public bool offscreen	= false;
	public bool movesIn = false;
	public string audioShow = string.Empty;
	public string audioHide = string.Empty;
	public List<TweenPosition>	showHideTweens	= new List<TweenPosition>();
	public GameObject[] showObjectsOnShow;
	public Vector2 showPosition;
	public Vector2 hidePosition;
	public bool isActive = false;

	// Popup Manager
	[HideInInspector] public bool	isManaged		= false;
	[HideInInspector] public bool	isSequential	= false;
	[HideInInspector] public bool	isDrilldown		= false;
	public string previousPopup;
	[HideInInspector] public bool	hasModalBackdrop = false;

	public Button buttonRewardVideo = null;

	private float alphaSpeed = 8.0f;
	private float toAlpha = 0.0f;
	private float cAlpha = 0.0f;

	public TextFitToBox fitTitleToBox;

	/// <summary>
	/// Show can be called again while already shown: tweens, movement, sound and position replay
	/// each time, but the fade setup, activation, button notification and registration run only
	/// while shown is false.
	/// </summary>
	public virtual void Show()
	{
		// Init does its work only once, so calling it here lets Show run correctly even before
		// Start.
		Init();

		isActive = true;
		if ( followTransform != null )
		{
			if ( titleLabel != null ) titleLabel.text = followTransform.gameObject.name;
			if ( fitTitleToBox != null ) fitTitleToBox.UpdateTextFit();
		}

		// Use hide/show tweens for animation?
		if ( showHideTweens.Count > 0 )
		{
			foreach ( TweenPosition tP in showHideTweens )
			{
				// Clears any InstantHide callback left by HideWithTween, so the forward play does
				// not hide the popup again when it finishes.
				tP.callWhenFinished = string.Empty;
				tP.Reset();
				tP.PlayForward();
			}
		}

		if ( movesIn )
		{
			iTween.MoveTo( gameObject, iTween.Hash( "x", showPosition.x, "y", showPosition.y, "time", 0.5f ) );
		}

		foreach ( GameObject obj in showObjectsOnShow ) obj.SetActiveRecursively( true );

		if ( audioShow != string.Empty ) AudioManager.PlaySound( audioShow );

		UpdatePosition();
		toAlpha = 1.0f;

		// After a completed hide cAlpha is 0, so direct children start transparent and UpdateAlpha
		// then ramps them toward the new toAlpha of 1.
		if ( !shown )
		{
			if ( fadesIn )
			{
				foreach ( Transform children in transform )
				{
					exSprite sprite = children.GetComponent<exSprite>();
					if ( sprite != null )
					{
						sprite.color = new Color(1.0f, 1.0f, 1.0f, cAlpha);
					}
					else
					{
						exSpriteBorder spriteB = children.GetComponent<exSpriteBorder>();

						if ( spriteB != null )
						{
							spriteB.color = new Color(1.0f, 1.0f, 1.0f, cAlpha);
						}
					}
				}
			}

			if ( gameObject != null ) gameObject.SetActiveRecursively( true );

			foreach ( Transform popupButtonTrans in transform )
			{
				Button leafButton = popupButtonTrans.GetComponent<Button>();
				if ( leafButton != null ) leafButton.OnPopupShow();
			}

			// Popups that move in registered their touchables once in Init and keep them, so only
			// the other popups register here.
			if ( !movesIn ) RegisterButtons();

			shown = true;
		}
	}

	/// <summary>
	/// Leaves the title unchanged when no label is assigned.
	/// </summary>
	public void UpdateTitle( string inTitle )
	{
		if ( titleLabel != null ) titleLabel.text = inTitle;
	}

	public virtual void UpdateUI()
	{

	}

	/// <summary>
	/// dispatchClose runs before the shown check, so close subscribers fire (if isActive) and both
	/// subscription tables are cleared even on a popup that is already hidden.
	/// </summary>
	public virtual void Hide()
	{
		dispatchClose();

		if ( !shown ) return;
		isActive = false;

		// With fading, the hide finishes later: UpdateAlpha lowers cAlpha each LateUpdate and
		// calls InstantHide when it reaches 0.
		if ( fadesIn )
		{
			toAlpha = 0.0f;
		}
		else
		{
			InstantHide();
		}
	}

	public virtual void InstantHide()
	{
		dispatchClose();

		if ( !shown ) return;

		if ( showHideTweens.Count > 0 )
		{
			foreach ( TweenPosition tP in showHideTweens )
			{
				// Drops the InstantHide callback set by HideWithTween, so a tween finishing after
				// this hide does not run InstantHide a second time.
				tP.callWhenFinished = string.Empty;
			}
		}

		shown = false;

		if ( modalBackdrop != null )
		{
			// Unparenting first keeps the backdrop out of this popup's hierarchy, so it is not
			// deactivated along with the popup while it fades out.
			modalBackdrop.transform.parent = null;
			modalBackdrop.FadeOut();
			modalBackdrop = null;
		}

		isActive = false;

		// A drilldown reopens its previous popup below, so it skips the hide sound.
		if ( ( audioHide != string.Empty ) && ( !isDrilldown ) ) AudioManager.PlaySound( audioHide );

		foreach ( GameObject obj in showObjectsOnShow ) obj.SetActiveRecursively( false );

		if ( deactivatesOnClose )
		{
			gameObject.SetActiveRecursively( false );
		}
		else
		{
			// With deactivatesOnClose false and movesIn true, the popup slides to hidePosition and
			// DeactivateAfterMove turns it off when the iTween completes.
			if ( movesIn )
			{
				iTween.MoveTo( gameObject, iTween.Hash( "x", hidePosition.x, "y", hidePosition.y, "time", 0.5f, "oncomplete", "DeactivateAfterMove" ) );
			}
		}

		// Resetting the alpha makes the next Show fade in from fully transparent.
		if ( fadesIn ) cAlpha = 0.0f;

		if ( !movesIn ) UnregisterButtons();

		// Exit_Popup is the subclass cleanup hook and runs on every completed hide.
		Exit_Popup();

		if ( hasModalBackdrop )
		{
			HUDManager.instance.HideModalBackdrop();
		}

		// Popup manager
		if ( isManaged ) HUDManager.instance.ClearActivePopup( true );
		if ( isSequential ) MonoSingleton<SequentialPopupManager>.instance.NextPopup();

		// If this was a drilldown, show the previous popup spawned with Hide/WithPreviousPopup
		if ( isDrilldown ) HUDManager.instance.ShowPopup( previousPopup, true, false );
	}

	public void DeactivateAfterMove()
	{
		gameObject.SetActiveRecursively( false );
	}

	public virtual void Exit_Popup()
	{

	}

	public virtual void Init_Popup()
	{

	}

	/// <summary>
	/// Walks the whole hierarchy depth first, so every descendant Button, not only direct children,
	/// gets this popup as parent_Responder.
	/// </summary>
	public void SetParentResponders( Transform inTrans )
	{
		Button tmpButton = inTrans.GetComponent<Button>();
		if ( tmpButton != null )
		{
			tmpButton.parent_Responder = this;
		}

		foreach ( Transform child in inTrans )
		{
			SetParentResponders( child );
		}
	}

	/// <summary>
	/// Recursive like SetParentResponders; inRegister false undoes registration for every Touchable
	/// under inTrans.
	/// </summary>
	public void RegisterTouchables( Transform inTrans, bool inRegister = true )
	{
		Touchable touchElement = inTrans.GetComponent<Touchable>();
		if ( touchElement != null )
		{
			if ( inRegister )
			{
				touchElement.TouchRegister( usesTouchLayerName );
			}
			else
			{
				touchElement.TouchUnregister();
			}
		}

		foreach ( Transform child in inTrans )
		{
			RegisterTouchables( child, inRegister );
		}
	}

	public virtual void Start()
	{
		Init();
	}

	/// <summary>
	/// The inited flag makes this idempotent, so both Start and Show may call it.
	/// </summary>
	public virtual void Init()
	{
		if ( !inited )
		{
			SnapToScreenEdge stse = GetComponent<SnapToScreenEdge>();
			if ( stse != null ) stse.UpdatePos();

			// Shifts both targets by the gap between 768 and the screen height, e.g. a resolution
			// height of 640 lowers showPosition.y and hidePosition.y by 128.
			showPosition.y -= (768f - MonoSingletonNoCreate<PlatformManager>.instance.resolution.y);
			hidePosition.y -= (768f - MonoSingletonNoCreate<PlatformManager>.instance.resolution.y);

			// When true, both positions share the current x, so the popup slides only vertically;
			// otherwise hidePosition takes the current y and the slide is horizontal.
			if ( hidesVertically )
			{
				showPosition.x = transform.position.x;
				hidePosition.x = transform.position.x;
			}
			else
			{
				showPosition.x = transform.position.x;
				hidePosition.y = transform.position.y;
			}


			// The subclass hook runs before parent responders are wired and before a moving popup
			// is placed at its start position.
			Init_Popup();
			SetParentResponders( transform );

			if ( movesIn )
			{
				RegisterButtons();

				// Puts a moving popup at the end of the slide that matches its current shown
				// state, so the first Show or hide tween starts from the right place.
				if ( !shown )
				{
					transform.position = new Vector3( hidePosition.x, hidePosition.y, transform.position.z );
				}
				else
				{
					transform.position = new Vector3( showPosition.x, showPosition.y, transform.position.z );
				}
			}

			inited = true;
		}
	}

	public void RegisterButtons()
	{
		RegisterTouchables( gameObject.transform );
	}

	public void UnregisterButtons()
	{
		RegisterTouchables( gameObject.transform, false );
	}

	/// <summary>
	/// Runs from LateUpdate every frame and from Show; it returns at once when nothing is followed.
	/// </summary>
	public void UpdatePosition()
	{
		if ( followTransform == null ) return;

		Vector2 hudPos;

		if ( !followUsingCollider )
		{
			hudPos = MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint( followTransform.position );
		}
		else
		{
			// Uses the top of the collider's bounds at the object's x and z; the followed object
			// needs a Collider here.
			hudPos = MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint( new Vector3(followTransform.position.x, followTransform.GetComponent<Collider>().bounds.max.y, followTransform.position.z) );
		}

		Vector2 hudPos2 = new Vector2(hudPos.x, hudPos.y);

		transform.position = new Vector3( hudPos2.x, hudPos2.y, transform.position.z );

		if ( spriteArrow != null )
		{
			// hudPos2 is a copy of hudPos, so this sets the arrow's local x to 0.
			spriteArrow.transform.localPosition = new Vector3( hudPos.x - hudPos2.x, spriteArrow.transform.localPosition.y, spriteArrow.transform.localPosition.z );
		}
	}

	/// <summary>
	/// Moves cAlpha toward toAlpha at alphaSpeed per second and clamps it there; e.g. with a
	/// deltaTime of 0.016 the step is 0.128, so a fade from 0 to 1 takes 8 frames.
	/// </summary>
	private void UpdateAlpha()
	{
		float oldAlpha = cAlpha;

		if ( cAlpha < toAlpha )
		{
			cAlpha += alphaSpeed * Time.deltaTime;

			if ( cAlpha > toAlpha )
			{
				cAlpha = toAlpha;
			}
		}
		else if ( cAlpha > toAlpha )
		{
			cAlpha -= alphaSpeed * Time.deltaTime;

			if ( cAlpha < toAlpha )
			{
				cAlpha = toAlpha;
			}

			// Reaching 0 on the way down ends the hide; the return skips the colour write because
			// InstantHide has already handled the popup.
			if ( cAlpha <= 0.0f )
			{
				InstantHide();
				return;
			}
		}

		// Colours are rewritten only when alpha changed, so a settled popup does no per-child
		// work.
		if ( oldAlpha != cAlpha )
		{
			foreach ( Transform children in transform )
			{
				exSprite sprite = children.GetComponent<exSprite>();
				if ( sprite != null )
				{
					sprite.color = new Color(1.0f, 1.0f, 1.0f, cAlpha);
				}
				else
				{
					exSpriteBorder spriteB = children.GetComponent<exSpriteBorder>();

					if ( spriteB != null )
					{
						spriteB.color = new Color(1.0f, 1.0f, 1.0f, cAlpha);
					}
				}
			}
		}
	}

	public virtual void Update()
	{

	}

	/// <summary>
	/// Runs after every Update in the frame, so the fade and the follow position use the frame's
	/// final positions.
	/// </summary>
	public void LateUpdate()
	{
		if ( fadesIn ) UpdateAlpha();
		UpdatePosition();
	}

	public override void ButtonRelease( string inCommand )
	{
		// Hiding clears the subscribers and marks the pop-up inactive, so a hiding command's
		// subscribers run before it.
		bool hides = inCommand.StartsWith( "Hide" ) || ( inCommand == "Toggle" && shown );
		if ( hides ) dispatchButtonRelease(inCommand);

		switch ( inCommand )
		{
			case "Show":
				Show();
				break;

			case "Hide":
				Hide();
				break;

			// Reverse-plays every show tween and has each one send InstantHide to this object when
			// it finishes; without tweens the hide is immediate.
			case "HideWithTween":
				if ( showHideTweens.Count > 0 )
				{
					foreach ( TweenPosition tP in showHideTweens )
					{
						tP.eventReceiver = gameObject;
						tP.callWhenFinished = "InstantHide";
						tP.PlayReverse();
					}
				}
				else
				{
					InstantHide();
				}
				break;

			case "HideInstant":
				InstantHide();
				break;

			case "Toggle":
				if ( shown )
				{
					InstantHide();
				}
				else
				{
					Show();
				}
				break;

		}

		// Other commands' subscribers run after the built-in command, so they see the pop-up
		// already shown.
		if ( !hides ) dispatchButtonRelease(inCommand);
	}
	
	/// <summary>
	/// Pushes an analytics modal and tracks its URI only for the popup names listed here; other
	/// popups send nothing.
	/// </summary>
	public virtual void OnEnable()
	{
		switch(this.name)
		{
	    	case "Popup_Quest_Items":
			case "Popup_Bugs":
			case "Popup_Buddy_List":
			case "Popup_Level_Up":
			case "Popup_Star_Gift_To_Share":
			case "Popup_Star_Gift_From_Friend":
			case "Popup_Conflicting_States":
			case "Popup_Gift":
				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal(getAnalyticURI(this.name), false);
				break;

			default:
				break;
		}
	}
	
	/// <summary>
	/// Pops the analytics modal for the names listed here.
	/// </summary>
	public virtual void OnDisable()
	{
		switch(this.name)
		{
	    	case "Popup_Quest_Items":
			case "Popup_Bugs":
			case "Popup_Buddy_List":
			case "Popup_Level_Up":
			case "Popup_Quest_Complete_Coins_XP":
			case "Popup_Star_Gift_To_Share":
			case "Popup_Star_Gift_From_Friend":
			case "Popup_Conflicting_States":
			case "Popup_Description":
			case "Popup_Gift":
				AnalyticsControl.popModal();
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Maps a popup name to its analytics path; e.g. level-up at player level 5 gives
	/// "/popup#levelUp/5", and unmapped names are logged and get "/unknown".
	/// </summary>
	private string getAnalyticURI(string inName)
	{
		switch(inName)
		{
			case "Popup_Quest_Items":
				return "/popup#goalLog";
			case "Popup_Bugs":
				return "/popup#bugCollection";
			case "Popup_Buddy_List":
				return "/buddyList";
			case "Popup_Level_Up":
				return "/popup#levelUp/" + PlayerData.instance.level;
			case "Popup_Star_Gift_To_Share":
				return "/popup#giftStarAvailable";
			case "Popup_Star_Gift_From_Friend":
				return "/popup#giftStarReceived";
			case "Popup_Conflicting_States":
				return "/popup#conflictingGameStates";
			case "Popup_Gift":
				return "/popup#giftReceived";
			default:
				Debug.Log("** No analytic URI for popup inName=" + inName);
				return "/unknown";
		}
	}
	
	// subscriptions
	// ------------------------------------------------------------------------
	private Dictionary<object, Dictionary<string,delegateButtonRelease> > _popupButtonReleaseSubscribers;
	/// <summary>
	/// Each subscriber holds at most one callback per action; subscribing again for the same action
	/// replaces the callback.
	/// </summary>
	public void subscribeToButtonRelease(object subscriber, string action, delegateButtonRelease callBack)
	{
		if(_popupButtonReleaseSubscribers == null)
		{
			_popupButtonReleaseSubscribers = new Dictionary<object, Dictionary<string, delegateButtonRelease>>();
		}
		
		if(!_popupButtonReleaseSubscribers.ContainsKey(subscriber))
		{
			_popupButtonReleaseSubscribers[subscriber] = new Dictionary<string, delegateButtonRelease>();
		}
		
		_popupButtonReleaseSubscribers[subscriber][action] = callBack;
	}

	/// <summary>
	/// Leaves a null entry instead of removing the key, and dispatch skips null entries.
	/// </summary>
	public void unSubscribeToButtonRelease(object subscriber, string action, delegateButtonRelease callBack)
	{
		if(_popupButtonReleaseSubscribers != null && _popupButtonReleaseSubscribers.ContainsKey(subscriber) &&
			_popupButtonReleaseSubscribers[subscriber].ContainsKey(action))
		{
			_popupButtonReleaseSubscribers[subscriber][action] = null;
		}
	}
	
	/// <summary>
	/// True while button subscribers run, so a dispatchClose triggered from inside one of them does
	/// not clear the dictionary being enumerated.
	/// </summary>
	private bool isDispatching = false;
	private void dispatchButtonRelease(string action)
	{
		// Nothing is dispatched while the popup is inactive.
		if(isActive && _popupButtonReleaseSubscribers != null)
		{
			isDispatching = true;
			foreach(KeyValuePair<object, Dictionary<string,delegateButtonRelease>> pair in _popupButtonReleaseSubscribers)
			{
				if(pair.Value.ContainsKey(action) && pair.Value[action] != null)
				{
					pair.Value[action]();
				}
			}
			isDispatching = false;
			// If a subscriber hid the popup, the table clear skipped during the loop is done now.
			if(!shown)
			{
				dispatchClose();
			}
		}
	}
	
	private Dictionary<object, delegatePopupClose> _popupCloseSubscribers;
	/// <summary>
	/// Only the first callback registered for a subscriber is kept; an existing entry, even a null
	/// one left by unsubscribing, stays until the next clear.
	/// </summary>
	public void subscribeToPopupClose(object subscriber, delegatePopupClose callBack)
	{
		if(_popupCloseSubscribers == null)
		{
			_popupCloseSubscribers = new Dictionary<object, delegatePopupClose>();
		}
		
		if(!_popupCloseSubscribers.ContainsKey(subscriber))
		{
			_popupCloseSubscribers[subscriber] = callBack;
		}
	}

	public void unSubscribeToPopupClose(object subscriber, delegatePopupClose callBack)
	{
		if(_popupCloseSubscribers != null && _popupCloseSubscribers.ContainsKey(subscriber))
		{
			_popupCloseSubscribers[subscriber] = null;
		}
	}
	
	/// <summary>
	/// Close callbacks fire only while isActive, and both subscription tables are then emptied, so
	/// each subscription lasts until the next close.
	/// </summary>
	private void dispatchClose()
	{
		if(_popupCloseSubscribers != null)
		{
			// do not dispatch this if the popup is not currently active.  This can happen when the app is on the home screen
			// or the user is visiting someone elses den and the popup is still active and a tab change or some other event
			// happens.  We don't want to trigger any popup close events in that since the close event should be a separate
			// action from the app just not being visibile
			if(isActive)
			{
				foreach(KeyValuePair<object, delegatePopupClose> pair in _popupCloseSubscribers)
				{
					if(pair.Value != null)
					{
						pair.Value();
					}
				}
			}
			
			_popupCloseSubscribers.Clear();
		}
		
		// only clear out the _popupButtonReleaseSubscribers if it has not already been done via the ButtonRelease dispatch
		if(!isDispatching && _popupButtonReleaseSubscribers != null)
		{
			_popupButtonReleaseSubscribers.Clear();
		}
	}
	// ------------------------------------------------------------------------

	public virtual void OnRewardVideoCallback()
	{
	}

}
