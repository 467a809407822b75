/*
 * Shows the end-of-game panel. Win fills the first avatar and the name of one player, while Draw
 * shows both avatars and a draw message. Enabling the panel runs OnEnable's particles and win
 * sound, and GoHome restores normal time and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinPanelUI : MonoBehaviour 
{
	public Image[] avatar;
	public Text textWinner;
	public GameObject particles;
	public Text greetText;
	public void GoHome()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);

		AudioManager.PlayOnce (AudioManager.instance.pressSound);
	}

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable ()
	{
		particles.SetActive (true);
		AudioManager.PlayOnce (AudioManager.instance.winSound);
	}

	public void Win(int _id)
	{
		avatar[0].sprite = GlobalManager.instance.avatarSprites[GlobalManager.instance.players[_id].avatarId];
		textWinner.text = GlobalManager.instance.players[_id].name;

		gameObject.SetActive (true);
	}

	public void Draw()
	{
		avatar[0].sprite = GlobalManager.instance.avatarSprites[GlobalManager.instance.players[0].avatarId];
		avatar[1].sprite = GlobalManager.instance.avatarSprites[GlobalManager.instance.players[1].avatarId];
		// Only a draw activates the second avatar.
		avatar[1].gameObject.SetActive (true);
		greetText.text = "Draw";

		textWinner.gameObject.SetActive (false);
		gameObject.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
