/*
 * Shows two scores as "a : b" in the Text on the same object, starting at 0 : 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCount : MonoBehaviour 
{
    private Text scoreText;

	// Use this for initialization
	void Start () 
    {
        scoreText = GetComponent<Text>();
        UpdateScore(0,0); 
	}

    public void UpdateScore(int _score1, int _score2)
    {
        scoreText.text = _score1 + " : " + _score2;
    }

}
