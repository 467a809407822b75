using UnityEngine;

public class MyNumber : MonoBehaviour 
{

    public SpriteRenderer myNumber;

	// Use this for initialization
	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
