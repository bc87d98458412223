using UnityEngine;

/// <summary>
/// To be attached to a card view prefab
/// </summary>
public class Button_Daily_Bonus_Item : MonoBehaviour
{
	public GameObject bgToday;
	public GameObject bgNotToday;
	public GameObject bgComplete;
	public GameObject groupToday;
	public GameObject groupTomorrow;
	public GameObject iconCheckbox;
	public TextMesh labelCount;
	public GameObject iconGems;
	public GameObject iconStars;
	public TextureLoader iconLoader;
}
