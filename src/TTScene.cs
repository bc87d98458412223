/// <summary>
/// The game's scenes; SceneControl.GetSceneName gives each one's build name.
/// </summary>
public enum TTScene
{
	Invalid,
	InitIntro,
	Intro,
	Control,
	Core,
	MainMenu,
	Main
}
