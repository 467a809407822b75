/*
 * Builds a board-game track from the points of a PolyLine, with a colored cell on each inner point
 * and a connector between neighbours, and runs turns for two player tokens held in fishki.
 * SetNextMove opens the rotator, and DoMove passes its colorId to JumpColor, which steps the token
 * to the next cell of that color. ShowCellInfo then applies that cell's effect through JumpSteps
 * or a skipped turn, and the turn comes back to SetNextMove. Every coroutine reads and advances
 * the same shared state: playerId, currentPlayer and the players' waypoint fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Field : MonoBehaviour 
{
	public List<WayPoint> wayPoints;
	public PolyLine pl;
	public GameObject cellPrefab;
	public Sprite[] colorSprites;

	public Color[] cellColors;
	public Sprite[] numbers;


	public GameObject connector;
	public string[] colorInfo;
	public int playerId;
	public GameObject[] fishki;
	public string[] playerNames;

	public Rotator rotator;
	public GlobalManager.Player currentPlayer; 
	/// <summary>
	/// Keeps the previous waypoint's raw step value, taken before it is cut to its sign, so
	/// GenerateSteps can avoid repeats.
	/// </summary>
	private int _oldSteps = -1;

	public WinPanelUI winPanel;
	public TextPanel textPanel;

	void Awake()
	{
			
		textPanel.gameObject.SetActive (false);
		wayPoints = new List<WayPoint> ();
		int _number = 0;
		foreach (Vector3 _pos in pl.linePoints) 
		{
			WayPoint wp = new WayPoint (_pos);
			wp.number = _number;
			// The first four points always get 1 to 3 steps, and the point three from the end is
			// forced to 0.
			if (_number > 3) 
			{
				if (_number == pl.linePoints.Count - 3) 
				{
					wp.steps = 0;
				} else 
				{
					wp.steps = GenerateSteps (_oldSteps);
				}
			} else 
			{
				wp.steps = Random.Range (1, 4);
			}
			_oldSteps = wp.steps;

			// Only the direction is kept, so -2 becomes -1 and 2 becomes 1, and every cell effect
			// is a single step.
			if(wp.steps !=0)
				wp.steps = (int)Mathf.Sign (wp.steps);
			

			if (_number > 0 && _number < pl.linePoints.Count - 1) 
			{
				GenerateCell (wp);
			}

			wayPoints.Add (wp);
			_number++;
		}
		// The start and finish get no cell, so they are overwritten here to 1.
		wayPoints[0].steps = wayPoints[wayPoints.Count - 1].steps = 1;
		for (int i = 0; i < wayPoints.Count - 1; i++) 
		{

			wayPoints [i].nextPoint = wayPoints[i+1];

			Vector3 _dir = wayPoints[i + 1].place - wayPoints[i].place;
			Instantiate (connector, (wayPoints [i].place + wayPoints [i + 1].place) / 2, Quaternion.LookRotation (Vector3.forward, _dir));

		}

		fishki [0].GetComponent<SpriteRenderer> ().sprite = GlobalManager.instance.avatarSprites [GlobalManager.instance.players [0].avatarId];
		fishki [1].GetComponent<SpriteRenderer> ().sprite = GlobalManager.instance.avatarSprites [GlobalManager.instance.players [1].avatarId];

		// Multiplies the scale by 256 over the sprite width, so avatars of different sizes give
		// tokens of the same size.
		fishki [0].transform.localScale *= 256 / fishki [0].GetComponent<SpriteRenderer> ().sprite.bounds.size.x;
		fishki [1].transform.localScale *= 256 / fishki [1].GetComponent<SpriteRenderer> ().sprite.bounds.size.x;

		playerNames [0] = GlobalManager.instance.players [0].name;
		playerNames [1] = GlobalManager.instance.players [1].name;

		GlobalManager.instance.players [0].waypoint = GlobalManager.instance.players [1].waypoint = wayPoints [0];
		SetNextMove ();


	}	

	public void SetNextMove()
	{
		playerId = (playerId + 1) % 2;
		currentPlayer = GlobalManager.instance.players [playerId];
		// A sleeping player loses this turn: the flag is cleared and the turn passes back. If both
		// players sleep, both flags clear and the recursion ends on the third call.
		if (currentPlayer.isSleeping) 
		{
			currentPlayer.isSleeping = false;
			SetNextMove ();
			return;
		}

		rotator.namePlayer.text = playerNames[playerId];

		rotator.imageAvatar.sprite = fishki [playerId].GetComponent<SpriteRenderer> ().sprite;

		rotator.transform.parent.parent.gameObject.SetActive (true);
		rotator.isAllowed = true;
		rotator.textInfo.gameObject.SetActive (false);
		rotator.cell.gameObject.SetActive (false);
		fishki [playerId].GetComponent<SpriteRenderer> ().sortingOrder = 11;
		fishki [(playerId + 1) % 2].GetComponent<SpriteRenderer> ().sortingOrder = 10;
	}

	/// <summary>
	/// Moves the token one waypoint back over a quarter second, because t grows by 4 per second. On
	/// waypoint 0 it only passes the turn.
	/// </summary>
	private IEnumerator StepBack()
	{
		int waypointNumber = currentPlayer.waypoint.number;
		if(waypointNumber <= 0)
		{
			SetNextMove ();
			yield break;
		}

		Vector3 initScale = fishki [playerId].transform.localScale;

		AudioManager.PlayOnce (AudioManager.instance.wrongSound);
		float t = 0f;
		while (t < 1f)
		{
			t += Time.deltaTime * 4f;
			// The 10-unit offset is to the right for player 0 and to the left for player 1, so the
			// two tokens never overlap.
			fishki [playerId].transform.position = Vector3.Lerp(currentPlayer.waypoint.place + Vector3.right * (playerId == 0 ? 1 : -1) * 10f, wayPoints[waypointNumber -1].place+ Vector3.right * (playerId == 0 ? 1 : -1) * 10f, t);
			// PingPong(t, 0.5) peaks at t = 0.5, so the token swells to 1.5 times its size
			// mid-jump and shrinks back.
			fishki [playerId].transform.localScale = initScale * (1f + Mathf.PingPong(t, 0.5f));
			yield return null;
		}
		fishki [playerId].transform.localScale =initScale;


		currentPlayer.waypoint = wayPoints [waypointNumber - 1];

		if (currentPlayer.waypoint.number <= 0) 
		{

			SetNextMove ();
		}
	}

	public void DoMove()
	{
		AudioManager.PlayOnce (AudioManager.instance.clickSound);
		StartCoroutine (JumpColor (rotator.colorId));
	}
	
	

	/// <summary>
	/// A zero cell shows panel 1 and sets isSleeping, so the next turn is skipped. Otherwise panel
	/// 2 (forward) or panel 0 (back) is shown, and JumpSteps starts without being awaited, so the
	/// panel hides right away.
	/// </summary>
	public IEnumerator ShowCellInfo () 
	{
		if (currentPlayer.waypoint.steps == 0) 
		{
			textPanel.UpdateInfo (1);

			AudioManager.PlayOnce (AudioManager.instance.pressSound);
			currentPlayer.isSleeping = true;
			yield return new WaitForSeconds (1.5f);

			SetNextMove ();
		} 
		else 
		{
			if(currentPlayer.waypoint.steps > 0)
			{
				AudioManager.PlayOnce (AudioManager.instance.successSound);
			}
			else
			{
				AudioManager.PlayOnce (AudioManager.instance.wrongSound);
			}
			textPanel.UpdateInfo (currentPlayer.waypoint.steps > 0 ? 2 : 0);
			yield return new WaitForSeconds (1f);
			StartCoroutine (JumpSteps (currentPlayer.waypoint.steps));
		}
		textPanel.gameObject.SetActive (false);
	}

	/// <summary>
	/// The step value of the cell reached is never read again, so effects do not chain; only
	/// landing on a zero cell puts the player to sleep.
	/// </summary>
	public IEnumerator JumpSteps(int steps)
	{
		if (steps > 0) 
		{
			for (int i = steps; i > 0; i--)
			{
				yield return StartCoroutine (Step ());
			}	
		}
		else
		{
			for (int i = Mathf.Abs(steps); i > 0; i--)
			{
				yield return StartCoroutine (StepBack ());
			}	
		}
		fishki [playerId].transform.Translate (Vector3.right * (playerId == 0 ? 1 : -1) * 5f);


		if (currentPlayer.waypoint.steps == 0) 
		{
			currentPlayer.isSleeping = true;
			AudioManager.PlayOnce (AudioManager.instance.pressSound);
		}

		yield return new WaitForSeconds (1f);

		SetNextMove ();
	}

	/// <summary>
	/// Takes half a second per waypoint. Arriving at the last waypoint calls winPanel.Win, and any
	/// later call from there just calls Win again and stops.
	/// </summary>
	private IEnumerator Step()
	{
		int waypointNumber = currentPlayer.waypoint.number;
		if (waypointNumber >= wayPoints.Count-1) 
		{
			winPanel.Win (playerId);
			yield break;
		}

		Vector3 initScale = fishki [playerId].transform.localScale;

		AudioManager.PlayOnce (AudioManager.instance.jumpSound);
		float t = 0f;
		while (t < 1f)
		{
			t += Time.deltaTime * 2f;
			fishki [playerId].transform.position = Vector3.Lerp(currentPlayer.waypoint.place + Vector3.right * (playerId == 0 ? 1 : -1) * 10f, wayPoints[waypointNumber+1].place + Vector3.right * (playerId == 0 ? 1 : -1) * 10f, t);
			fishki [playerId].transform.localScale = initScale * (1f + Mathf.PingPong(t, 0.5f));
			yield return null;
		}
		fishki [playerId].transform.localScale =initScale;
		currentPlayer.waypoint = wayPoints [waypointNumber + 1];

		if (currentPlayer.waypoint.number >= wayPoints.Count-1) 
		{
			winPanel.Win (playerId);
		}
	}

	/// <summary>
	/// Looks ahead for the first waypoint with the spun color. For example, from 4 with a match at
	/// 7, the token makes 3 Steps. The search starts after the current point, so index stays 0 only
	/// when nothing matched, and the token then runs to the end.
	/// </summary>
	public IEnumerator JumpColor(int _colorId)
	{
		int waypointNumber = currentPlayer.waypoint.number;
		int index = 0;
		
		for (int i = waypointNumber + 1; i < wayPoints.Count; i++) 
		{
			if (wayPoints [i].colorId == _colorId) 
			{
				index = i;
				break;
			}
		}
		if (index == 0) 
		{
			index = wayPoints.Count - 1;
		}
		int _number = index - waypointNumber;

		for(int i = _number; i > 0; i--)
		{
			yield return StartCoroutine (Step ());
		}	
		StartCoroutine (ShowCellInfo ());
	}

	/// <summary>
	/// Draws a value from -2 to 3 and maps 3 to 0, which doubles the chance of 0. Unity's
	/// Mathf.Sign returns 1 for 0, so the first check only rejects a negative after a negative, and
	/// the second check rejects a zero after a zero; each rejection retries by recursion.
	/// </summary>
	public int GenerateSteps(int _oldSteps)
	{

		int _steps = Random.Range (-2, 4);
		if (_steps == 3) 
		{
			_steps = 0;
		} 
		if (_steps != 0) 
		{
			_steps *= Random.Range (1, 2);
		}

		if (Mathf.Sign (_steps) == Mathf.Sign (_oldSteps) && Mathf.Sign (_steps) <= 0) 
		{
			_steps = GenerateSteps (_oldSteps);
		} 
		if (_steps == _oldSteps && _steps == 0) 
		{
			_steps = GenerateSteps (_oldSteps);
		}
		return _steps;
	}

	/// <summary>
	/// The color index follows the step sign: 0 for back, 1 for sleep, 2 for forward. JumpColor
	/// compares the rotator's colorId against this index. The digit is hidden on sleep cells and
	/// set upright by resetting its rotation.
	/// </summary>
	private void GenerateCell(WayPoint _wp)
	{
		GameObject _obj = Instantiate (cellPrefab, _wp.place, cellPrefab.transform.rotation);
		if (_wp.steps != 0) 
		{
			_obj.GetComponent<MyNumber>().myNumber.sprite = numbers [Mathf.Abs(_wp.steps)];
		} else 
		{
			_obj.GetComponent<MyNumber>().myNumber.enabled = false;
		}
		if (_wp.steps == 0) 
		{
			_wp.colorId = 1;
			_obj.GetComponent<SpriteRenderer> ().sprite = colorSprites [1];
		} else if (_wp.steps < 0) 
		{
			_wp.colorId = 0;
			_obj.GetComponent<SpriteRenderer> ().sprite = colorSprites [0];
			_obj.GetComponent<MyNumber>().myNumber.color = cellColors [0];
		} else 
		{
			_wp.colorId = 2;
			_obj.GetComponent<SpriteRenderer> ().sprite = colorSprites [2];
			_obj.GetComponent<MyNumber>().myNumber.color = cellColors [2];
		}
		_obj.GetComponent<MyNumber>().myNumber.transform.rotation = Quaternion.identity;
	}
	private void Start()
	{
		Resources.UnloadUnusedAssets();
	}

	private void Update()
	{
	}
}
