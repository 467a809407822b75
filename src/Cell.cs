/*
 * A grid cell that spreads a new colour to connected cells of the same colour by a recursive flood
 * fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cell : MonoBehaviour {

	public SpriteRenderer cellSprite;

	public int colorId;

	public bool isPolluted;

	public SpriteRenderer eyes;

	public List<Cell>neighbourCells;

	VirusController vc;

	void Start () 
	{
		vc=FindObjectOfType<VirusController>();
	}
	
	public void Pollute(int _newColourId)
	{
		vc.tempPolluted.Add(this);

		// Set before recursing, so cells whose neighbour lists form a cycle are not visited twice.
		isPolluted=true;

		eyes.transform.localScale*=256f/vc.am.avatarImage[vc.playerId].sprite.bounds.size.x;

		colorId=_newColourId;

		foreach(var neighbour in neighbourCells)
		{
			if(neighbour.colorId==colorId && !neighbour.isPolluted)
			{
				neighbour.Pollute(_newColourId);
			}
		}
	}

	void Update ()
	{
		
	}
}
