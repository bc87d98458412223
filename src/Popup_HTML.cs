/*
 * Shows an HTML page in an embedded web view fitted to this popup's box collider on screen. The
 * caller must set type before Show; Show then picks the URL and title in setupPopupForType,
 * projects the collider's corners through the HUD camera to get screen margins, and creates, loads
 * and reveals a WebViewObject. Page messages reach CallBackEvent, which for the two share types
 * passes the result to FacebookControl and hides the popup. Exit_Popup, also run from OnDestroy,
 * resets type and destroys the web view.
 */
using UnityEngine;

public class Popup_HTML : Popup {
	//---------
	// Vars
	//---------
	public System.Action	closeCallback;
	public HTML_Popup_Type  type;
	public Texture2D		texScreenshot;
	
	private string		_url = string.Empty;
	
	private WebViewObject	_webViewObject;
	
	//---------
	// Popup mechanics
	//---------
	public override void Show() {
		if (type == HTML_Popup_Type.None) {
			Debug.LogError("*** You must set the popup type variable before calling show!");
			return;
		}
		
		// Regular popup calls
		base.Show();
		
		// Find the popup window position on the screen.
		BoxCollider boxCollider = (BoxCollider)GetComponent<Collider>();
		Vector3[] popupCorners = new Vector3[8];

		Vector3 center = boxCollider.center;
		Vector3 extents = boxCollider.extents;
		
		for (int i = 0; i < 8; i++) {
			Vector3 localPos = extents;
			// Each bit of i picks the sign on one axis (bit 0 for x, bit 1 for y, bit 2 for z), so
			// the eight values of i give the eight box corners; for i = 3 x and y are negated, for
			// i = 4 only z is.
			localPos.Scale(new Vector3((i & 1) == 0 ? 1 : -1, (i & 2) == 0 ? 1 : -1, (i & 4) == 0 ? 1 : -1));
			Vector3 localCorner = center + localPos;
			popupCorners[i] = transform.TransformPoint(localCorner);
			
			popupCorners[i] = HUDCamera.instance.camera.WorldToScreenPoint( popupCorners[i] );
		}

		// Setup based on type
		setupPopupForType(type);

		
		// Code that renders inline HTML5
		_webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		
		_webViewObject.Init((msg) => {
			CallBackEvent(msg);
		}, false, null);

			_webViewObject.LoadURL(_url);
		
		// popupCorners[3] == bottom left
		// popupCorners[4] == top right
		
		int left = (int)popupCorners[3].x;
		// Margins are distances from each screen edge and screen y grows upward, so right and top
		// are measured back from Screen.width and Screen.height. Example: on a 1024x768 screen
		// with corner 3 at (100,50) and corner 4 at (900,700), the margins are left 100, top 68,
		// right 124, bottom 50.
		int right = Screen.width - (int)popupCorners[4].x;
		int top = Screen.height - (int)popupCorners[4].y;
		int bottom = (int)popupCorners[3].y;

		_webViewObject.SetMargins(left, top, right, bottom );
		
	    _webViewObject.SetVisibility(true);
		
		UpdateUI();
	}
	
	private void CallBackEvent(string message) {
		Debug.Log(string.Format("CallFromJS[{0}]", message));
		
		switch (this.type) {
			case HTML_Popup_Type.FBShareScreenshot:
			{
				// Only messages carrying one of these two markers are acted on; the marker is
				// stripped, and the form variant URL-unescaped, before the rest is passed on,
				// while any other message is only logged.
				if (message.Contains("form?msg=") || message.Contains("AndroidMessage:"))
				{
					if (message.Contains("form?msg=")) {
						message = message.Replace("form?msg=", string.Empty);
						message = WWW.UnEscapeURL(message);
					}
					
					// Android Case
					if (message.Contains("AndroidMessage:")) {
						message = message.Replace("AndroidMessage:", string.Empty);
					}
						
					// We don't care if it's confirmed or not, just close this.
					MonoSingletonNoCreate<FacebookControl>.instance.ConfirmPostImageWebview(message);
					InstantHide();
				}

				break;
			}
			
			case HTML_Popup_Type.FBShareBirthAnnouncement:
			{
				if (message.Contains("form?msg=") || message.Contains("AndroidMessage:"))
				{
					if (message.Contains("form?msg=")) {
						message = message.Replace("form?msg=", string.Empty);
						message = WWW.UnEscapeURL(message);
					}
						
					// Android Case
					if (message.Contains("AndroidMessage:")) {
						message = message.Replace("AndroidMessage:", string.Empty);
					}
						
					// We don't care if it's confirmed or not, just close this.
					MonoSingletonNoCreate<FacebookControl>.instance.ConfirmPostImageWebview(message);
					InstantHide();
				}

				break;
			}
		}
	}
	
	//----------------
	// Popup events
	//----------------
	public delegate void closeMeCallback();
	public closeMeCallback CloseMeCallback;
	
	public override void
	ButtonRelease(string inAction)
	{
		switch(inAction)
		{
			case "Close":
			{
				// closeCallback fires at most once per assignment because it is cleared after the
				// call, while CloseMeCallback is kept and fires on every Close.
				if (null != closeCallback) {
					closeCallback();
					closeCallback = null;
				}
				
				if (null != CloseMeCallback) {
					CloseMeCallback();
				}
			} break;
		}
		
		// Call super
		base.ButtonRelease(inAction);
	}
	
	//---------------
	// UI
	//---------------
	public override void
	UpdateUI()
	{
		
	}
	
	//---------------------
	// Popup Exit handling
	//---------------------
	public GameObject fullScreenCloseButton;
	
	// Destroy the HTML stuff once leaving (eh)
	public override void Exit_Popup() {
		// Resetting type makes a later Show refuse to run until the caller sets the type again.
		this.type = HTML_Popup_Type.None;
		if (_webViewObject != null) {
			Destroy(_webViewObject.gameObject);
		}
		closeCallback = null;
		
		base.Exit_Popup();
	}

	void OnDestroy() {
		this.Exit_Popup();
	}

	//---------------------
	
	public string GetUrl (){
		return _url;
	}
	
	private int screenshotCacheNum = 0;
	public void setupPopupForType(HTML_Popup_Type type){
		
		string strLang = LocalizationData.GetFieldNameFromSystemLanguage (LocalizationData.instance.currentLanguage);

		switch (type) {
		case HTML_Popup_Type.Newspaper:
		{
			_url = ConfControl.NewsURL;
			// Inserts the language field name before every "/ingame" in the URL, so ".../ingame"
			// becomes ".../<lang>/ingame".
			_url = _url.Replace("/ingame", "/" + strLang + "/ingame" );
			this.titleLabel.text = LocalizationData.GetString("4287");
			break;
		}
		case HTML_Popup_Type.Feedback:
		{
			_url = ConfControl.FeedbackURL.Replace("/ingame", "/" + strLang + "/ingame");
			
			this.titleLabel.text = LocalizationData.GetString("4309");
			break;	
		}
		case HTML_Popup_Type.FBShareScreenshot:
		{
			// The counter rises on every screenshot setup, so each load of the same local file
			// uses a different query string.
			screenshotCacheNum++;
			_url = "file://"+ ScreenshotManager.GetFBShareScreenshotWebviewPath() + "?screenshotCacheNum="+screenshotCacheNum;
			this.titleLabel.text = LocalizationData.GetString("4310");
			break;
		}
		case HTML_Popup_Type.FBShareBirthAnnouncement:
		{
			screenshotCacheNum++;
			_url = "file://"+ ScreenshotManager.GetFBShareScreenshotWebviewPath() + "?screenshotCacheNum="+screenshotCacheNum;
			this.titleLabel.text = LocalizationData.GetString("4257");
			break;
		}
		default:
		{
			_url = "http://game.example";
			this.titleLabel.text = "Tunnel Town";
			break;
		}
		}
		
		
		Debug.Log ("HTML URL:" + _url);
	}
}
