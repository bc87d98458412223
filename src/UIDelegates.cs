using UnityEngine;

// Callbacks of the UI and social classes.
public delegate void delegateButtonRelease();
public delegate void delegatePopupClose();
public delegate void delegateTextureLoaded(Texture2D texture);
public delegate void delegateSocialWaitingForLogin();
