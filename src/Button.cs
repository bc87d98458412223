/*
 * A touchable button that turns touch press and release into named actions and redraws its skin to
 * match its disabled and pressed state. TouchPress and TouchRelease update pressed, redraw through
 * UpdateDisplay, play a sound, and forward pressAction or releaseAction to targetResponder, or to
 * parent_Responder when no target is set. A release can also tell parent_Responder to hide. Toggle
 * buttons flip pressed on press, depress their linked toggleButtons and ignore release.
 * UpdateDisplay takes the texture or atlas sprite, label colour and icon offset from buttonSkin,
 * then syncs the notification badge.
 */
using UnityEngine;
using System;

public class Button : ButtonResponder
{
	public ButtonSkin buttonSkin;
	public NotificationBadge notificationBadge;
	
	/// <summary>
	/// When true, TouchPress and TouchRelease return false and UpdateDisplay uses the disabled
	/// skin. Start reads it once to force a first redraw.
	/// </summary>
	public bool disabled = false;
	
	/// <summary>
	/// When true, DelayedStart registers for touch on usesTouchLayerName and OnDisable unregisters.
	/// </summary>
	public bool registerAtStart;
	public string pressAction;
	public string releaseAction;
	/// <summary>
	/// Played in TouchPress when non-empty, taking priority over buttonSkin.pressSound.
	/// </summary>
	public string audioTouchRelease = string.Empty;
	public bool pressed;
	public bool isToggle;
	public bool toggleActivateOnShow=true;
	/// <summary>
	/// The other buttons of this toggle group. Each one gets DepressToggle when this toggle is
	/// pressed.
	/// </summary>
	public Button[] toggleButtons;
	/// <summary>
	/// closesParentAfterTween is checked before closesParent. Both act only when releaseAction is
	/// non-empty and parent_Responder is set.
	/// </summary>
	public bool closesParentAfterTween;
	public bool closesParent=true;
	
	public Camera hud_Camera;
	
	public Popup parent_Responder;
	public ButtonResponder targetResponder;
	
	public exSpriteBorder spriteBorder;
	public exSprite sprite;
	
	public TextMesh label;
	public TextMesh label2;
	
	public exSprite icon;
	public exSprite iconDisabled;
	
	/// <summary>
	/// Captured once, on the first UpdateDisplay that has both a skin and an icon. The pressed
	/// offset is added to this base, so a press never shifts the icon cumulatively.
	/// </summary>
	private Vector3 initialIconPosition;
	private bool initialIconPositionWasSet;
	
	public virtual void UpdateUI()
	{
	}
	
	public virtual void OnEnable()
	{
		// Touch registration waits until Core scene init has finished and then runs in
		// DelayedStart.
		StartWhenSceneInitFinished ( TTScene.Core );
	}
	
	public override void DelayedStart ( )
	{
		if(registerAtStart)
		{
			TouchRegister(usesTouchLayerName);
		}
	}
	
	public virtual void OnDisable()
	{
		// Unregistering is skipped when the InputManager singleton is absent or not initialised.
		if ( MonoSingletonNoCreate< InputManager >.NullOrNotInitted() )
			return;

		if(registerAtStart)
		{
			TouchUnregister();
		}
	}
	
	public void OnPopupShow()
	{
		// if this is a toggle and shows as "pressed" then call PressAction/ReleaseAction
		// this is so that the xml controlling this button's show and hide animations will
		// see the ReleaseAction and animate correctly. We do that here and not at init because
		// we only want this extra code execution when the popup appears.
		if(toggleActivateOnShow && isToggle && pressed)
		{
			PressAction();
			ReleaseAction();
		}
		
		UpdateDisplay();
	}
	
	public void UpdateDisplay()
	{
		if(buttonSkin != null && icon != null && !initialIconPositionWasSet)
		{
			initialIconPosition = new Vector3( icon.transform.localPosition.x, icon.transform.localPosition.y, icon.transform.localPosition.z );
			initialIconPositionWasSet = true;
		}
		
		if(buttonSkin != null)
		{
			// Skin visuals are redrawn only when all three textures are set. The badge is still
			// updated at the end.
			if(buttonSkin.disabledTex != null && buttonSkin.normalTex != null && buttonSkin.pressedTex != null)
			{
				if(disabled)
				{
					// Without an atlas the texture is set on the renderer's material. With an
					// atlas, the texture's name is looked up and the sprite is set to that index,
					// and an index of -1 only logs an error.
					if(buttonSkin.iconAtlas == null)
					{
						if(renderer != null && renderer.material != null) 
						{
							renderer.material.SetTexture("_MainTex",buttonSkin.disabledTex);
						}					
					}
					else
					{
						int index = buttonSkin.iconAtlas.GetIndexByName(buttonSkin.disabledTex.name);
						if(index == -1)
						{
							Debug.LogError("Can't find icon in buttonskin atlas "+buttonSkin.name);
						}
						else
						{
							if(sprite != null) sprite.SetSprite(buttonSkin.iconAtlas,index,false);
						}
					}
					
					if(label != null)
					{
						label.color = buttonSkin.disabledLabelColor;
					}
					
					if(iconDisabled != null)
					{
						// When disabled, the disabled icon is shown at the unpressed position and
						// the normal icon is hidden. These enabled-flag changes happen only while
						// this object is active in the hierarchy.
						if(gameObject.activeInHierarchy && iconDisabled.isActiveAndEnabled != true) iconDisabled.enabled = true;
						iconDisabled.transform.localPosition = initialIconPosition;
					}
					if(icon != null && gameObject.activeInHierarchy && icon.isActiveAndEnabled == true)
					{
						icon.enabled = false;
					}
				}
				else
				{
					if(iconDisabled != null && gameObject.activeInHierarchy && iconDisabled.isActiveAndEnabled == true) iconDisabled.enabled = false;
					if(icon != null && gameObject.activeInHierarchy && icon.isActiveAndEnabled != true) icon.enabled = true;
					
					if(pressed)
					{
						if(buttonSkin.iconAtlas == null)
						{
							if(renderer != null && renderer.material != null) 
							{
								renderer.material.SetTexture("_MainTex",buttonSkin.pressedTex);
							}					
						}
						else
						{
							int index = buttonSkin.iconAtlas.GetIndexByName(buttonSkin.pressedTex.name);
							if(index == -1)
							{
								Debug.LogError("Can't find icon in buttonskin atlas "+buttonSkin.name);
							}
							else
							{
								if(sprite != null) sprite.SetSprite(buttonSkin.iconAtlas,index,false);
							}
						}
						
						if(label != null)
						{
							label.color = buttonSkin.pressedLabelColor;
						}
						if( icon != null )
						{
							// For example, an initial position of (0,0,0) with a pressedOffset of
							// (0,-2,0) puts the icon at (0,-2,0). The unpressed branch puts it
							// back at the initial position.
							icon.transform.localPosition = initialIconPosition + buttonSkin.pressedOffset;
						}
					}
					else
					{
						if(buttonSkin.iconAtlas == null)
						{
							if(renderer != null && renderer.material != null) 
							{
								renderer.material.SetTexture("_MainTex",buttonSkin.normalTex);
							}					
						}
						else
						{
							int index = buttonSkin.iconAtlas.GetIndexByName(buttonSkin.normalTex.name);
							if(index == -1)
							{
								Debug.LogError("Can't find icon in buttonskin atlas "+buttonSkin.name);
							}
							else
							{
								if(sprite != null) sprite.SetSprite(buttonSkin.iconAtlas,index,false);
							}
						}
						
						if(label != null)
						{
							label.color = buttonSkin.normalLabelColor;
						}
						
						if(icon != null) 
							icon.transform.localPosition = initialIconPosition;
					}
				}
			}
		}
		
		UpdateNotificationBadge();
	}
	
	public virtual void Disable(bool forceUpdate = false)
	{
		// Without forceUpdate, a call that changes nothing returns before the redraw.
		if( disabled == true && forceUpdate == false ) return;
		
		disabled = true;
		UpdateDisplay();
	}
	
	public virtual void Enable(bool forceUpdate = false)
	{
		if( disabled == false && forceUpdate == false )	return;
		
		disabled = false;
		UpdateDisplay();
	}
	
	public override bool TouchPress()
	{
		if(disabled ) return false;
		if(isToggle == false && pressed == true) return false; //Already pressed
		if(isToggle == true && pressed == true && toggleButtons.Length > 0) return false; //Bail if it's already pressed and has more than one toggle button. Not sure if we need this condition.
		
		// A toggle sends its release action here on press and then flips pressed. TouchRelease
		// ignores toggles, so this is where a touched toggle's release action fires.
		if(isToggle )
		{
			foreach(Button button in toggleButtons )
			{
				button.DepressToggle();
			}
			ReleaseAction();	// magical sauce (probably changes PopupAnimations)
			pressed = !pressed;
		}
		else
		{
			pressed = true;
		}
		
		UpdateDisplay();
		
		// Only one sound plays: audioTouchRelease if set, otherwise the skin's pressSound.
		bool playedSound = false;
		if( audioTouchRelease != string.Empty )
		{
			AudioManager.PlaySound( audioTouchRelease );
			playedSound = true;
		}
		if( !playedSound && buttonSkin != null && buttonSkin.pressSound != String.Empty )
		{
			AudioManager.PlaySound( buttonSkin.pressSound );
			playedSound = true;
		}
		
		PressAction();
		return true;
	}
	
	public void PressAction()
	{
		if(pressAction != string.Empty)
		{
			// targetResponder takes priority over parent_Responder. With neither set, the action
			// is silently dropped.
			ButtonResponder recipient = targetResponder;
			if(recipient == null) recipient = parent_Responder;
			if(recipient == null) return;
			
			recipient.ButtonPress(pressAction);
		}
	}
	
	public void setVisible( bool visible )
	{
		gameObject.SetActive( visible );
	}
	
	public bool isVisible()
	{
		return gameObject.activeInHierarchy;
	}
	
	public virtual void ReleaseAction()
	{
		if(releaseAction != string.Empty)
		{
			ButtonResponder recipient = targetResponder;
			if(recipient == null) recipient = parent_Responder;
			if(recipient == null) return;
			
			recipient.ButtonRelease(releaseAction);
			
			// The parent is told to hide only after the release action has been delivered.
			if(closesParentAfterTween && parent_Responder != null)
			{
				parent_Responder.ButtonRelease("HideWithTween");
			}
			else if(closesParent && parent_Responder != null)
			{
				parent_Responder.ButtonRelease("HideInstant");
			}
		}
	}
	
	public void PressToggle()
	{
		pressed = true;
		UpdateDisplay();
	}
	
	public void DepressToggle()
	{
		pressed = false;
		UpdateDisplay();
	}
	
	public override bool TouchRelease()
	{
		// Toggles return false here because their state changes on press.
		if( disabled || isToggle) return false;
		
		pressed = false;
		UpdateDisplay();
		
		ReleaseAction();	// magical sauce (probably changes PopupAnimations)
		return true;
	}
	
	public void Awake()
	{
		// Takes the first direct child that has a TextMesh as the label, replacing any value set
		// in the inspector. spriteBorder and sprite are likewise replaced by this object's own
		// components.
		foreach(Transform child in transform)
		{
			TextMesh mesh = child.GetComponent<TextMesh>();
			if(mesh != null)
			{
				label = mesh;
				break;
			}
		}
		
		spriteBorder = gameObject.GetComponent<exSpriteBorder>();
		sprite = gameObject.GetComponent<exSprite>();
		
		UpdateNotificationBadge();
	}
	
	public virtual void Start()
	{
		// make sure our images (such as the Enabled version) are shown, if necessary.
		if(disabled ) 
			Disable(true);
		else
			Enable(true);
	}
	
	public virtual void ReleaseMemory()
	{
	}
	
	public void SetBadgeText( string text )
	{
		if ( notificationBadge == null ) 
			return;
		
		notificationBadge.setText( text );
		
		UpdateNotificationBadge();
	}
	
	private void UpdateNotificationBadge()
	{
		if ( notificationBadge != null )
		{
			// A badge whose text is "0" is hidden. Otherwise it is hidden while disabled and shown
			// while enabled, and it changes only when its current activeInHierarchy differs.
			if ( notificationBadge.label.text == "0" && notificationBadge.gameObject.activeInHierarchy )
			{
				notificationBadge.gameObject.SetActiveRecursively( false );
			}
			else if ( ( disabled && notificationBadge.gameObject.activeInHierarchy ) || 
					!disabled && !notificationBadge.gameObject.activeInHierarchy && notificationBadge.label.text != "0" )
			{
				notificationBadge.gameObject.SetActiveRecursively( !disabled );
			}
		}
	}
}
