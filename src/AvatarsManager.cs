/*
 * Copies the two players' avatar sprites and names from GlobalManager.instance into the scene's UI
 * slots on Awake; both arrays need at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarsManager : MonoBehaviour 
{

	public Image[] avatarImage;
	public Text[] playerNames;

	// Use this for initialization
	void Awake () 
	{
		avatarImage[0].sprite = GlobalManager.instance.avatarSprites [GlobalManager.instance.players [0].avatarId];
		avatarImage[1].sprite = GlobalManager.instance.avatarSprites [GlobalManager.instance.players [1].avatarId];

		playerNames[0].text = GlobalManager.instance.players [0].name;
		playerNames[1].text = GlobalManager.instance.players [1].name;
	}

	void Update () 
	{

	}
}
