using UnityEngine;

public class SortAbove : MonoBehaviour 
{
    public int sortingId;

	// Use this for initialization
	void Start () 
    {
        GetComponent<Renderer>().sortingOrder = sortingId;
	}
	


	// Update is called once per frame
	void Update () 
    {
	}
}
