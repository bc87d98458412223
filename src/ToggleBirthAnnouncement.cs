/*
 * Forwards a toggle's change to its owning birth-announcement panel, along with the toggle's
 * species definition and position.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleBirthAnnouncement : MonoBehaviour
{
	public UI_BirthAnouncements uiBirthAnnouncement;

	public Toggle toggle;

	public BreedSpeciesDef def;

	public int index;

	public void OnBunnyToggle()
	{
		uiBirthAnnouncement.OnBunnyToggle(this);
	}
}
