/// <summary>
/// Called when the connection to the game's servers is found up or down.
/// </summary>
public delegate void delagateInternetStateChange(bool internetConnectionActive);
