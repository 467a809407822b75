using UnityEngine;

public class SetPlayer : MonoBehaviour 
{
    public int playerId;

	// Use this for initialization
	void Start () 
    {
        
    }

    
    // Update is called once per frame
    void Update () 
    {
	
	}
}
