/*
 * Collections popup with no content logic of its own: Start shows it. On low-quality platforms,
 * Show makes the modal background opaque and disables the underground camera once that background
 * is fully visible. Exit_Popup stops that wait, restores the 0.4 background alpha and re-enables
 * the camera. The static instance is cleared on destroy unless the application is closing.
 */
using UnityEngine;
using System.Collections;

public class Popup_Collections : Popup
{
	public static Popup_Collections instance = null;
	
	public GameObject buttonTemplate;
	public Rubberband_Scroller scroller;

	// Overrides

	public override void Start()
	{
		Show();
		
		base.Start ();
	}

	void Awake()
	{
		instance = this;
	}
	
	public override void OnDestroy()
	{
		if (DataStateControl.applicationClosing == false)
		{
			instance = null;
			base.OnDestroy();
		}
	}

	public override void Show()
	{
		base.Show();
		if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
		{
			HUDManager.instance.modalPopupBG.maxAlpha = 1f;
			StartCoroutine(DisableCamera());
		}
	}
	
	IEnumerator DisableCamera()
	{
		while (HUDManager.instance.modalPopupBG.sprite.color.a != 1f)
			yield return null;
		MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = false;
	}
	
	public override void Exit_Popup()
	{
		if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
		{
			StopAllCoroutines();
			HUDManager.instance.modalPopupBG.maxAlpha = 0.4f;
			MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
		}
	}
}
