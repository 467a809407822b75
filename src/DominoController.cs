/*
 * Runs a two-player domino game on a UI board. SetTheme picks a graphics set and starts a round:
 * the play panel's children become drop slots, the middle slot is the starting point, tiles are
 * dealt, and SetNextMove hands over the turn. After each placed tile, a slot updates leftSideId,
 * rightSideId and the two slot indices and calls SetNextMove. SetNextMove repoints the active
 * slots, lets only the current player drag tiles, and checks for a win or a blocked game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DominoController : MonoBehaviour {

	private const float fullStep = 50;
   
	public GameObject[] panelPlayer;
	public GameObject panelHome;

	Vector2 rightAdd;
	float rightAddAngle;

	Vector2 leftAdd;
	float leftAddAngle;

	public GameObject dominoPrefab;

	public GameObject shadowPrefab1;
	public GameObject shadowPrefab2;

	public GameObject playPanel;

	List<GameObject> allDominoes = new List<GameObject>();
	public List<GameObject>homeDominoes = new List<GameObject>();
	public List<GameObject>player0Dominoes = new List<GameObject>();
	public List<GameObject>player1Dominoes = new List<GameObject>();

	[System.Serializable]
	public class DominoeSprites
	{
		public List<Sprite>myList;
	} 

	public List<DominoeSprites>graphSets=new List<DominoeSprites>();
	public int currentSetId; 

	/// <summary>
	/// Values at the open ends of the chain; -1 means the board is empty and any tile may be
	/// played.
	/// </summary>
	public int leftSideId=-1;
	public int rightSideId=-1;

	public List<GameObject>fieldShadows;

	/// <summary>
	/// Indices into fieldShadows of the next slot on each side; both start at the middle and move
	/// apart as tiles are placed.
	/// </summary>
	public int leftShadowId;
	public int rightShadowId;

	/// <summary>
	/// Starts at 1 so that the first SetNextMove switches to player 0.
	/// </summary>
	public int playerId=1;

	public WinPanelUI winPanel;

	bool movePossible;

	public void SetTheme(int _id)
	{
		Resources.UnloadUnusedAssets();

		currentSetId=_id; 

		Time.timeScale=1f;

		StartGame();

		AudioManager.PlayOnce(AudioManager.instance.successSound);    
	}

	public void Awake()
	{
	}

	void StartGame()
	{
		fieldShadows=new List<GameObject>();

		// With 15 slots, both indices start at 7 and slots 0 to 6 get myId 1, which makes them
		// update rightSideId when a tile lands.
		leftShadowId=rightShadowId=playPanel.transform.childCount/2;

		for(int i=0; i<playPanel.transform.childCount; i++)
		{
			fieldShadows.Add(playPanel.transform.GetChild(i).gameObject);

			if(i<leftShadowId)
			{
				fieldShadows[i].GetComponent<CatchDomino>().myId=1;
			}
		}

		shadowPrefab1=shadowPrefab2=fieldShadows[leftShadowId];

		foreach(var shad in fieldShadows)
		{
			shad.SetActive(false);
		}

		InitDominoes();

		SetNextMove();
	}

	public void CheckShadows(int _left, int _right)
	{
		foreach(var shad in fieldShadows)
		{
			shad.SetActive(false);
			// Rotations are reset first because the flips below multiply onto the current
			// rotation.
			shad.transform.rotation=shad.GetComponent<CatchDomino>().initRot;
		}

		if(leftSideId==-1)
		{
			shadowPrefab1.SetActive(true);
			return;
		}

		// The first slot takes the tile as it is when its left value matches, or turned 180
		// degrees when its right value matches; the second slot mirrors this.
		if(leftSideId==_left)
		{
			shadowPrefab1.SetActive(true);
		}

		else if(leftSideId==_right)
		{
			shadowPrefab1.SetActive(true);
			shadowPrefab1.transform.rotation*=Quaternion.Euler(0, 0, 180);
		}

		if(rightSideId==_right)
		{
			shadowPrefab2.SetActive(true);
		}

		else if(rightSideId==_left)
		{
			shadowPrefab2.SetActive(true);

			shadowPrefab2.transform.rotation*=Quaternion.Euler(0, 0, 180);
		}
	}

	public void SetNextMove()
	{
		// The slot at rightShadowId takes tiles matching leftSideId, and the slot at leftShadowId
		// takes tiles matching rightSideId.
		shadowPrefab1=fieldShadows[rightShadowId];
		shadowPrefab2=fieldShadows[leftShadowId];

		shadowPrefab1.GetComponent<CatchDomino>().hotId=leftSideId;
		shadowPrefab2.GetComponent<CatchDomino>().hotId=rightSideId;

		panelPlayer[playerId].GetComponent<CanvasGroup>().alpha=.5f;

		playerId=(playerId+1)%2;

		if(playerId==0)
		{
			foreach(var _itemPl0 in player0Dominoes)
			{
            	_itemPl0.GetComponent<MoveDomino>().enabled=true;     
			}

			foreach(var _itemPl1 in player1Dominoes)
			{
            	_itemPl1.GetComponent<MoveDomino>().enabled=false;     
			}
		}
		else
		{
			foreach(var _itemPl1 in player1Dominoes)
			{
            	_itemPl1.GetComponent<MoveDomino>().enabled=true;     
			}

			foreach(var _itemPl0 in player0Dominoes)
			{
            	_itemPl0.GetComponent<MoveDomino>().enabled=false;     
			}
		}

		panelPlayer[playerId].GetComponent<CanvasGroup>().alpha=1;

		CheckMoves();

		// A placed tile is reparented out of its player's panel, so an empty panel means that
		// player has played every tile.
		if(panelPlayer[0].transform.childCount==0)
		{
			winPanel.Win(0);
			enabled=false;
		}
		else if(panelPlayer[1].transform.childCount==0)
		{
			winPanel.Win(1);
			enabled=false;
		}
	}

	public void CheckMoves()
	{
		movePossible=false;

		foreach(Transform _dmn in panelPlayer[playerId].transform)
		{
			if(leftSideId==-1) 
			{
				movePossible=true;
				break;
			}    

			if(_dmn.GetComponent<Domino>().left==leftSideId || _dmn.GetComponent<Domino>().left==rightSideId || _dmn.GetComponent<Domino>().right==leftSideId || _dmn.GetComponent<Domino>().right==rightSideId)
			{
				_dmn.GetComponent<Domino>().backImage1.color=Color.white;
				_dmn.GetComponent<Domino>().backImage2.color=Color.white;

				movePossible=true;
			}
			else 
			{
				_dmn.GetComponent<Domino>().backImage1.color=new Color(.8f,.8f,.8f,1f);
				_dmn.GetComponent<Domino>().backImage2.color=new Color(.8f,.8f,.8f,1f);
			}
		}

		// The draw pile is shown only when the current player has no playable tile.
		panelHome.SetActive(!movePossible);

		// If the player is blocked and the pile is empty, the other player wins after two seconds.
		if(!movePossible && panelHome.transform.childCount==0)
		{
			StartCoroutine(InitWin());
		}
	}

	IEnumerator InitWin()
	{
		yield return new WaitForSeconds(2f);
		winPanel.Win((playerId+1)%2);
	}

	void InitDominoes()
	{
		// Pairs with i ≤ j give 7 + 6 + … + 1 = 28 tiles, from (0,0) to (6,6).
		for(int i=0; i<7; i++)
		{
			for(int j=i; j<7; j++)
			{
				GameObject _new=Instantiate(dominoPrefab);
				_new.GetComponent<Domino>().Init(i,j);

				_new.GetComponent<MoveDomino>().enabled=false;
				_new.GetComponent<PickDomino>().enabled=false;

				_new.GetComponent<Domino>().TurnFront();

				allDominoes.Add(_new);
			}	
		}

		StaticMethods.Shuffle(allDominoes);

		for(int i=0; i<7; i++)
		{
			allDominoes[i].transform.SetParent(panelPlayer[0].transform, false);

			player0Dominoes.Add(allDominoes[i]);

			// Dealt tiles can only be dragged. Pile tiles below keep PickDomino and lose
			// MoveDomino, so they can only be picked.
			Destroy(allDominoes[i].GetComponent<PickDomino>());
		}

		for(int i=7; i<14; i++)
		{
			allDominoes[i].transform.SetParent(panelPlayer[1].transform, false);

			player1Dominoes.Add(allDominoes[i]);

			Destroy(allDominoes[i].GetComponent<PickDomino>());
		}

		for(int i=14; i<allDominoes.Count; i++)
		{ 
			allDominoes[i].transform.SetParent(panelHome.transform, false);

			homeDominoes.Add(allDominoes[i]);

			allDominoes[i].GetComponent<PickDomino>().enabled=true;

			Destroy(allDominoes[i].GetComponent<MoveDomino>());
		}
	}

	void Update () {
		
	}
}
