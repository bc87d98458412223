/*
 * Top HUD bar singleton that shows the viewed den's name, level, XP progress, bunny count, gems
 * and stars, and lays those labels out along the top of the screen. Gem and star rewards can count
 * up: setGemCounter or setStarCounter stores a negative offset that UpdatePlayerUI adds to the
 * real totals, and Update shrinks it toward zero each frame after an optional delay, refreshing
 * the labels as it goes. Labels are written only when checkUpdatePlayerUIError finds every needed
 * reference, and then the layout is redone to fit the new text widths.
 */
using UnityEngine;

public class HUD_TopBar : MonoSingleton<HUD_TopBar> 
{
    /////////////////////////////////////////////////////////////////
	// Constants
	/////////////////////////////////////////////////////////////////

	const float GEM_COUNTER_TIME = 1f;
	const float STAR_COUNTER_TIME = 3f;

	/////////////////////////////////////////////////////////////////
	// Vars
	/////////////////////////////////////////////////////////////////

	public Transform backgroundBar;

	public TextMesh labelName;
	public TextMesh labelLevel;
	public TextMesh labelXP;
	public TextMesh labelBunnies;
	public TextMesh labelGems;
	public TextMesh labelStars;

	public exSprite iconBunnies;
	public exSprite iconFurniture;
	public exSprite iconGems;
	public exSprite iconStars;
	
	public Animation animationGemHop;
	public Animation animationStarHop;

	public float labelPadding = 5f;
	public float labelY = -18;
	public float progressY = -16;
	public float iconY = -16;
	public bool repositionXP = true;
	public ProgressBar progressXP;
	public GameObject burrowName;
	public GameObject storeCatagory;

	/// <summary>
	/// Negative while a gem count-up runs, holding the amount still hidden from the gem label; zero
	/// means the label shows the real total.
	/// </summary>
	private int _gemCounter;
	private int _gemCounterTotalEarned;
	private float _gemCounterDelay;

	private int _starCounter;
	private int _starCounterTotalEarned;
	private float _starCounterDelay;

	/////////////////////////////////////////////////////////////////
	#region HELPER METHODS
	/////////////////////////////////////////////////////////////////
	
	void Update()
	{
		if(storeCatagory!=null && burrowName!=null)
		{
			// The den name is hidden whenever the store category is active in the hierarchy, so
			// the two never show at the same time.
			burrowName.SetActive(!storeCatagory.activeInHierarchy);
		}
		
		if (_gemCounter < 0)
		{
			if (_gemCounterDelay <= 0)
			{
				animationGemHop.Play();

				// Each frame adds a share of the total in proportion to frame time, at least 1,
				// and the result is clamped at 0 so the count ends exactly on the real total.
				// Example: 120 gems, 0.02 s frames and a 1 s time give (int)2.4 = 2 per frame, so
				// about 60 frames.
				int counterTick =(int)Mathf.Max(_gemCounterTotalEarned * (Time.deltaTime / GEM_COUNTER_TIME), 1);
				_gemCounter = Mathf.Min(_gemCounter + counterTick, 0);

				AudioManager.PlaySound("Gem Counter");

				UpdatePlayerUI();
			}
			else
			{
				// The delay counts down first; the frame on which it reaches zero fires the icon
				// particles once, and counting starts on the next frame.
				_gemCounterDelay -= Time.deltaTime;

				//pop some particles after the counter delay
				if (_gemCounterDelay <= 0 && FXManager.instance != null)
				{
					FXManager.instance.CreateDroppedEffect("HUD_Icon", 0f, 2f, 2f, iconGems.transform.position, Quaternion.identity);
				}

			}
		}
		if (_starCounter < 0)
		{
			if (_starCounterDelay <= 0)
			{
				animationStarHop.Play();
				int counterTick =(int)Mathf.Max(_starCounterTotalEarned * (Time.deltaTime / STAR_COUNTER_TIME), 1);
				_starCounter = Mathf.Min(_starCounter + counterTick, 0);
				AudioManager.PlaySound("Star Counter");
				UpdatePlayerUI();
			}
			else
			{
				_starCounterDelay -= Time.deltaTime;
				
				//pop some particles after the counter delay
				if (_starCounterDelay <= 0)
				{
					FXManager.instance.CreateDroppedEffect("HUD_Icon", 0f, 2f, 2f, iconStars.transform.position, Quaternion.identity);
				}
				
			}
		}
	}
	
	public void setGemCounter(int inGems, float inGemCounterDelay = 0f)
	{
		// Stored as a negative offset so the gem label starts inGems below the real total; an
		// inGems of zero starts no count-up.
		_gemCounter = -inGems;
		_gemCounterDelay = inGemCounterDelay;
		_gemCounterTotalEarned = inGems;
	}

	public void setStarCounter(int inStars, float inStarCounterDelay = 0f)
	{
		_starCounter = -inStars;
		_starCounterDelay = inStarCounterDelay;
		_starCounterTotalEarned = inStars;
	}
	

	/// <summary>
	/// Returns true when a label, the XP bar, the level table or the current level's entry is null,
	/// after reporting each missing piece; a level index outside the table throws, and
	/// UpdatePlayerUI catches it.
	/// </summary>
	bool checkUpdatePlayerUIError()
	{
		bool hasError = false;
		if(labelName == null || 
		   labelGems == null || 
		   labelStars == null || 
		   labelBunnies == null || 
		   progressXP == null ||
		   (PlayerData.instance.levelDefs == null) || (PlayerData.instance.levelDefs[PlayerData.instance.level] == null))
		{
			hasError = true;
			string errorMsg = "HUD_TopBar.UpdatePlayerUI()";
			if (labelName == null) errorMsg += ", labelName = null";
			if (labelGems == null) errorMsg += ", labelGems = null";
			if (labelStars == null) errorMsg += ", labelStars = null";
			if (labelBunnies == null) errorMsg += ", labelBunnies = null"; 
			if (progressXP == null) errorMsg += ", progressXP = null"; 
			if (progressXP == null) errorMsg += ", progressXP = null"; 
			if (PlayerData.instance.levelDefs == null) errorMsg += ", PlayerData.instance.levelDefs = null";
			if (PlayerData.instance.levelDefs != null && PlayerData.instance.levelDefs[PlayerData.instance.level] == null) errorMsg += ", PlayerData.instance.levelDefs[PlayerData.instance.level] = null";
			
			DebugManager.instance.handleErrorPrevention(errorMsg, this);
		}

		return hasError;
	}

	public void UpdatePlayerUI()
	{
		try
		{
			//if the game isn't fully loaded or the application is closing/pausing, don't attempt to check/update player ui
			if (SceneControl.gameFullyLoaded && !DataStateControl.applicationClosing && !DataStateControl.applicationPausing)
			{
				if (!checkUpdatePlayerUIError()) // Will do nothing if error is detected.
				{
					labelName.text = UserControl.SaveAliasOfDenBeingViewed;
					// Adding the negative counter shows the total from before the reward during a
					// count-up; for example 500 gems with _gemCounter at -120 shows 380.
					labelGems.text = (PlayerData.instance.gems + _gemCounter).ToString("N0");
					labelStars.text = (PlayerData.instance.stars + _starCounter).ToString("N0");

					//NOTE- reading via the zone value directly. Arguably this should happen when starting visit instead, except numbunnies count isn't there anymore
					labelBunnies.text = (Zone.instance.numBunniesInWorld + Zone.instance.numEggsInWorld + Zone.instance.numFetusesInWorld).ToString() + "/" + PlayerData.instance.maxBunnies;

					if (progressXP != null)
					{
						// The "demo_viewer" alias gets a fixed level text and a half-filled bar
						// instead of real data.
						if (UserControl.SaveAliasOfDenBeingViewed == "demo_viewer")
						{
							labelLevel.text = "Level 100";
							progressXP.percentage = .5f;
						}
						else
						{
							labelLevel.text = LocalizationData.GetString("4174") + " " + PlayerData.instance.level;
							if (PlayerData.instance.level + 1 < PlayerData.instance.levelDefs.Length)
							{
								if(PlayerData.instance.levelDefs[PlayerData.instance.level+1]==null)
								{
									progressXP.percentage =.1f;
								}
								else
								{
									// Fraction of the way from the current level's threshold to
									// the next one; for example thresholds 100 and 200 with 150 XP
									// give 0.5.
									progressXP.percentage = (float)(PlayerData.instance.experience - PlayerData.instance.levelDefs[PlayerData.instance.level].requiredExperience) /
									                         (float)(PlayerData.instance.levelDefs[PlayerData.instance.level + 1].requiredExperience - PlayerData.instance.levelDefs[PlayerData.instance.level].requiredExperience);
								}
							}
							else
							{
								progressXP.percentage = 0;
							}
						}

						progressXP.InitProgressBarOnSelect();
					}
					else
					{
						DebugManager.instance.handleErrorPrevention("HUD_TopBar.UpdatePlayerUI() progressXP == null", this);
					}
					
					// Runs after the text changes because the layout depends on the rendered
					// widths of the labels.
					UpdatePositions();
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError("HUD_TopBar.UpdatePlayerUI() exception");
			DebugManager.instance.handleClientSilentlyException(e, this);
		}
	}

	public void UpdatePositions()
	{
		//resize my collider bounds so the hotspot is the right size
		BoxCollider nameCollider = (BoxCollider)labelName.GetComponent<Collider>();
		// The name's collider spans the rendered text width and is centred at half that width, so
		// the tap area matches the current name.
		nameCollider.size = new Vector2(labelName.GetComponent<Renderer>().bounds.size.x, nameCollider.size.y);
		nameCollider.center = new Vector3(labelName.GetComponent<Renderer>().bounds.size.x/2, 0f, 0f);

        Vector2 resolution = PlatformManager.instance.resolution;
		// The bar sits at x 1000, and its y is the resolution height minus the bar's vertical
		// scale.
		backgroundBar.position = new Vector3(1000, resolution.y + -backgroundBar.localScale.y, backgroundBar.position.z);
		if (repositionXP)
		{
			// Name, level and XP bar are chained left to right: each starts after the previous
			// one's rendered width, scaled by this object's x scale, plus labelPadding, and the
			// level label gets 10 extra.
			labelName.transform.position = new Vector3(1008, resolution.y + iconY, backgroundBar.position.z - 1);
			labelLevel.transform.position = new Vector3(labelName.transform.position.x + (labelName.GetComponent<Renderer>().bounds.size.x * transform.localScale.x) + labelPadding + 10, resolution.y + labelY, backgroundBar.position.z - 1);
			progressXP.transform.position = new Vector3(labelLevel.transform.position.x + (labelLevel.GetComponent<Renderer>().bounds.size.x * transform.localScale.x) + labelPadding, resolution.y + progressY, backgroundBar.position.z - 1);
		}
	}
	#endregion 
}
