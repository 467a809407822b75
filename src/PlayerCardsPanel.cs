using UnityEngine;

public class PlayerCardsPanel : MonoBehaviour 
{
    public int openedCards;
    public int maxCards;

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
