/*
 * Shows one randomly chosen bonus object at a time, fading it in and out on a timer.
 * GenerateNewBonus picks the next index and a delay of 4 to 8 seconds. Once that delay has passed,
 * Update fades the chosen object in if it is hidden, or fades it out and picks the next one if it
 * is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusController : MonoBehaviour {

	public List<GameObject>bonusObjects;
	public List<int >positionsY;

	private float _timer;
	private float maxTime;

	public int bonusId;

	public bool isGenerated;

	// Use this for initialization
	void Start () 
	{
		foreach(var b in bonusObjects)
		{
			b.SetActive(false);
		}

		isGenerated=false;

		maxTime=GenerateNewBonus();
	}

	public float GenerateNewBonus()
	{
		_timer=0f;

		isGenerated=true;	
	
		bonusId=Random.Range(0, bonusObjects.Count);

		return Random.Range(4, 8f);
	}

	IEnumerator Fade(GameObject _bonus, bool _dir)
	{
		SpriteRenderer _sr=_bonus.GetComponent<SpriteRenderer>();
		_bonus.SetActive(true);

		// The collider is off during a fade-in and on during a fade-out, and is then set to match
		// the final visibility.
		_bonus.GetComponent<Collider2D>().enabled=!_dir;

		float _t=0f;

		while(_t<1f)
		{
			_t+=Time.deltaTime;

			if(_dir==false)
			{
				_sr.color=Color.Lerp(Color.white, new Color(1,1,1,0), _t); 		
			}
			else 
			{
				_sr.color=Color.Lerp(new Color(1,1,1,0), Color.white, _t); 		
			}

			yield return null;
		}

		_bonus.GetComponent<Collider2D>().enabled=_dir;

		_bonus.SetActive(_dir);

		if(_dir==false)
		{
			// By now Update has already called GenerateNewBonus and changed bonusId, so this moves
			// the next bonus to a random row before it appears.
			bonusObjects[bonusId].transform.position=new Vector3(bonusObjects[bonusId].transform.position.x, positionsY[Random.Range(0,positionsY.Count)], 0);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		_timer+=Time.deltaTime;

		if(_timer>maxTime)
		{
			if(isGenerated)
			{
				if(bonusObjects[bonusId].activeSelf)
				{				
					StartCoroutine(Fade(bonusObjects[bonusId], false));

					maxTime=GenerateNewBonus();
				}
				else
				{
					StartCoroutine(Fade(bonusObjects[bonusId], true));

					_timer=0f;
				}
			}
			else 
			{
				maxTime=GenerateNewBonus();
			}
		}
	}
}
