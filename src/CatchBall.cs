/*
 * A trigger zone that removes any ball entering it and reports the loss for its playerId. Extra
 * balls are destroyed, but the one named exactly "shar" is only deactivated, and a new ball is
 * requested once no extra balls remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatchBall : MonoBehaviour {

	ArkanoidController ac;

	public int playerId;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.name.Contains("shar"))
		{
			ac.LooseBall(playerId);

			AudioManager.PlayOnce(AudioManager.instance.wrongSound);

			if(ac.tripleBalls.Count>0) ac.tripleBalls.Remove(other.gameObject);

			if(other.gameObject.name!="shar")
			{
				Destroy(other.gameObject);
			}
			else
			{
				other.gameObject.SetActive(false);
			}

			if(ac.tripleBalls.Count==0)

			ac.StartCoroutine(ac.InitNewBall());
		}
	}

	// Use this for initialization
	void Start () 
	{
		ac=FindObjectOfType<ArkanoidController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
