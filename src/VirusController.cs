/*
 * Runs a two-player territory game on a staggered grid of colored cells. Each player starts in an
 * opposite corner, and picking a color captures the unowned neighbouring cells of that color.
 * SetTheme sets the board size and the number of colors, then calls StartGame to build the field
 * and hand out the first turn. SelectColour starts DoSelect, which locks both color panels, grows
 * the territory through PlayerPollute, animates the change and updates the scores. It then checks
 * for a full board before SetNextMove unlocks the other player's panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VirusController : MonoBehaviour 
{
	public GameObject cellObject;
	public GameObject[,] cellsAll;

	public int maxWidth = 12;
	public int maxHeight = 9;
	private const int cellWidth = 128;
	private const int cellHeight = 96;
	public Color[] cellColors;

	public int[] playerCount = new int[2];
	public AvatarsManager am;
	/// <summary>
	/// Starts at 1, so the first SetNextMove gives the turn to player 0.
	/// </summary>
	public int playerId = 1;
	public Transform[] playerPanel;
	public List<List<Cell>> cellsPolluted;
	public PanelCount panelCount;

	private int maxColorLimit = 6;
	public List<Cell> tempPolluted;
	public WinPanelUI winPanel;

	bool oneMovePossible = true, movePossible;
	private void StartGame()
	{
		Resources.UnloadUnusedAssets();
		am = FindObjectOfType<AvatarsManager>();
		InitField(maxWidth, maxHeight);
		SetNextMove ();
	}


	private void InitField (int _maxWidth, int _maxHeight) 
	{
		cellsAll = new GameObject[_maxWidth, _maxHeight];
		for (int i = 0; i < _maxWidth; i++) 
		{
			for (int t = 0; t < _maxHeight; t++) 
			{
				GameObject tempCell = Instantiate (cellObject);
				// Odd rows shift half a cell to the right around a centred origin. For example,
				// with width 12, column 0 sits at x = -704 on even rows and at -640 on odd rows.
				tempCell.transform.position = new Vector3 (-1f * (cellWidth) * _maxWidth / 2f + cellWidth / 2f + cellWidth * i + cellWidth / 2f * (t % 2), -1f * (cellHeight * _maxHeight / 2f) + cellHeight / 2f + cellHeight * t, 0);
				tempCell.transform.SetParent (transform);
				tempCell.GetComponent<Cell> ().colorId = Random.Range (0, maxColorLimit);
				tempCell.GetComponent<Cell> ().cellSprite.color = cellColors [tempCell.GetComponent<Cell> ().colorId];
				tempCell.GetComponent<Cell> ().isPolluted = false;
				tempCell.GetComponent<Cell> ().eyes.enabled = false;
				tempCell.GetComponent<Cell> ().neighbourCells = new List<Cell> ();
				cellsAll [i, t] = tempCell;
			}
		}

		// Scales the board so its rows total 500 units high; 9 rows of 96 give a factor of
		// 500/864, about 0.58.
		transform.localScale *= 500f / (cellHeight * _maxHeight);


		cellsPolluted = new List<List<Cell>> ();
		List<Cell> list1 = new List<Cell> ();
		list1.Add (cellsAll [0, 0].GetComponent<Cell> ());
		List<Cell> list2 = new List<Cell> ();
		// Player 1 starts in the corner opposite player 0.
		list2.Add (cellsAll [maxWidth - 1, maxHeight - 1].GetComponent<Cell> ());
		cellsPolluted.Add (list1);
		cellsPolluted.Add (list2);
		for (int i = 0; i < 2; i++) 
		{
			cellsPolluted [i][0].isPolluted = true;
			cellsPolluted [i][0].eyes.enabled = true;

			cellsPolluted [i][0].eyes.sprite = am.avatarImage [i].sprite;


			cellsPolluted [i][0].eyes.transform.localScale *= 256 / am.avatarImage[i].sprite.bounds.size.x;
		}

		SetNeighbours ();	
	}


	public void SelectColour(int colourNumber)
	{
		AudioManager.PlayOnce (AudioManager.instance.pressSound);
		StartCoroutine (DoSelect (colourNumber));
	}


	private IEnumerator DoSelect(int _colorId)
	{
		playerPanel[0].GetComponent<CanvasGroup> ().alpha = 0.5f;
		playerPanel[1].GetComponent<CanvasGroup> ().alpha = 0.5f;
		foreach (Transform _colorBucket in playerPanel[0].transform)
		{
			_colorBucket.GetComponent<UnityEngine.UI.Button> ().enabled = false;
		}
		foreach (Transform _colorBucket in playerPanel[1].transform)
		{
			_colorBucket.GetComponent<UnityEngine.UI.Button> ().enabled = false;
		}
		PlayerPollute (_colorId);

		foreach (Cell _cell in cellsPolluted [playerId])
		{
			_cell.eyes.enabled = true;
			_cell.eyes.sprite = am.avatarImage [playerId].sprite;
			_cell.cellSprite.color = cellColors [_colorId];
			AudioManager.PlayOnce (AudioManager.instance.flipSound);
			// Each cell waits maxWidth / 6 / count seconds, so the whole sweep takes about
			// maxWidth / 6 seconds whatever the territory size; on a 12-wide board that is 2 s.
			yield return new WaitForSeconds (maxWidth / 6f / cellsPolluted [playerId].Count);
		}

		playerCount[playerId] = cellsPolluted [playerId].Count;
		panelCount.UpdateScore (playerCount[0], playerCount[1]);


		// PlayerPollute skips cells that are already owned, so once both counts cover every cell,
		// the board is settled.
		if (playerCount[0] + playerCount[1] >= maxWidth * maxHeight) 
		{
			StartCoroutine (InitWin ());
		}
		SetNextMove ();
	}


	/// <summary>
	/// Links each cell to its side neighbours and to two diagonals. The diagonals point right on
	/// odd rows and left on even rows, matching the half-cell shift, so inner cells get six
	/// neighbours.
	/// </summary>
	private void SetNeighbours()
	{
		for (int i = 0; i < maxWidth; i++) 
		{
			for (int t = 0; t < maxHeight; t++) 
			{
				if ((i + 1) < maxWidth) 
					cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i + 1, t].GetComponent<Cell> ());
				if ((i - 1) >= 0) 
					cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i - 1, t].GetComponent<Cell> ());

				if ((t + 1) < maxHeight) 
					cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i, t+1].GetComponent<Cell> ());
				if ((t - 1) >= 0) 
					cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i, t-1].GetComponent<Cell> ());

				if (t % 2 == 1) 
				{
					if ((i + 1) < maxWidth && (t + 1) < maxHeight) 
						cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i + 1, t+1].GetComponent<Cell> ());
					if ((i + 1) < maxWidth && (t - 1) >= 0) 
						cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i + 1, t-1].GetComponent<Cell> ());
						
				} else 
				{
					if ((i - 1) >= 0 && (t + 1) < maxHeight) 
						cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i -1, t + 1].GetComponent<Cell> ());
					if ((i - 1) >= 0 && (t - 1) >= 0) 
						cellsAll [i, t].GetComponent<Cell> ().neighbourCells.Add (cellsAll [i - 1, t - 1].GetComponent<Cell> ());
				}
			}
		}
	}
	public void PlayerPollute(int colourId)
	{
		tempPolluted = new List<Cell> ();
		foreach (Cell c in cellsPolluted[playerId])
		{
			foreach (Cell _nCell in c.neighbourCells) 
			{
				if (_nCell.colorId == colourId && !_nCell.isPolluted) 
				{
					_nCell.Pollute (colourId);
				}
			}
		}
		// AddRange copies the cells collected in tempPolluted, so clearing the list afterwards
		// keeps them in the player's territory.
		cellsPolluted[playerId].AddRange (tempPolluted);
		tempPolluted.Clear ();
	}

	public void SetTheme(int _id)
	{
		maxHeight =maxWidth = _id;
		// For example, 12 gives 6 colors, while 6 gives 3 and is raised to 4, capped by
		// cellColors.Length.
		maxColorLimit = Mathf.Clamp((maxWidth + 1) / 2, 4, cellColors.Length);
		Time.timeScale = 1f;
		AudioManager.PlayOnce (AudioManager.instance.successSound);
		StartGame ();

		for (int i = 0; i < 2; i++)
		{
			foreach (Transform child in playerPanel [i]) 
			{
				// Destroys the color buttons past the colors in play.
				if (child.GetSiblingIndex() >= maxColorLimit) 
				{
					Destroy (child.gameObject);
				}
			}
		}
	}

	public void Awake()
	{
	}

	public void SetNextMove()
	{
		playerPanel[playerId].GetComponent<CanvasGroup> ().alpha = 0.5f;
		playerId = (playerId + 1) % 2;

		foreach (Transform _colorBucket in playerPanel[playerId].transform)
		{
			_colorBucket.GetComponent<UnityEngine.UI.Button> ().enabled = true;
		}
		foreach (Transform _colorBucket in playerPanel[(playerId + 1) % 2].transform)
		{
			_colorBucket.GetComponent<UnityEngine.UI.Button> ().enabled = false;
		}
		playerPanel[playerId].transform.GetComponent<CanvasGroup> ().alpha = 1f;
	}

	private IEnumerator InitWin()
	{
		yield return new WaitForSeconds (1f);
		if (playerCount [0] == playerCount [1]) 
		{
			winPanel.Draw ();
		} else 
		{
			winPanel.Win (playerCount [0] > playerCount [1] ? 0 : 1);
		}
	}
	// Update is called once per frame
	void Update () 
	{

	}
}
