/*
 * Runs a two-player picture lotto. SetTheme loads a theme's sprites from Resources, builds six
 * cards on each player panel and starts dealing two seconds later. Each dealt card slides to the
 * centre and stays shown for three seconds, counted in Update, then slides back while the next
 * image is dealt. Clicking a panel card whose name matches the shown card claims it, and
 * PlaceNewCard ends the game once a panel has opened all its cards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class LotoManager : MonoBehaviour
{
    public string[] themeNames;
    List<Sprite> cardImages;

	public Sprite cardBack;
	public GameObject cardsStack;
	[HideInInspector]
	public string cardName = string.Empty;
	GameObject card;
	public PlayerCardsPanel[] cardPanels;
	private float _timer;
	private bool isShown;

	public int themeId;
    private int currentImage;

    public WinPanelUI winPanel;

	void Awake () 
	{
	}

	public void SetTheme(int _id)
    {
        AudioManager.PlayOnce(AudioManager.instance.successSound);
        themeId = _id;
        Time.timeScale = 1f;
        InitCardStack();
        StartCoroutine(StartGame());
        Resources.UnloadUnusedAssets();
    }

	private IEnumerator StartGame()
	{
		InitPanels();

		_timer = 0f;
		yield return new WaitForSeconds (2f);
		PlaceNewCard ();
	}

	private void InitCardStack()
	{
		cardImages = Resources.LoadAll<Sprite>(themeNames[themeId]).ToList();
		StaticMethods.Shuffle(cardImages);
	}

	private void InitPanels()
    {
		for (int i = 0; i < 2; i++) 
		{
			for (int j = 0; j < 6; j++) 
			{
				GameObject newCard = Instantiate (cardsStack);
				newCard.transform.SetParent (cardPanels [i].transform, false);
				newCard.transform.Rotate (Vector3.forward, -90 * (i == 0 ? 1 : -1));

				newCard.GetComponent<Card> ().Turn ();
				int _temp = j + 6 * i;

				// Random.Range(0, 500) returns 0 to 499, so about 80% of player 1's cards reuse
				// player 0's image j. That image is added to the deck again so it can be dealt
				// once for each player.
				if(i > 0 && Random.Range(0, 500) > 100)
                {
					_temp = j;
					cardImages.Add(cardImages[_temp]);
				}

				newCard.GetComponent<Card> ().frontImage.sprite = cardImages [_temp];
				// TakeCard matches cards by this name against cardName.
				newCard.name = cardImages [_temp].name;
				newCard.GetComponent<Button>().interactable = true;
				newCard.GetComponent<Button> ().onClick.AddListener (delegate {
					TakeCard ();
				});
				cardPanels[i].maxCards = 6;
			}
		}
		StaticMethods.Shuffle (cardImages);
	}

	private void PlaceNewCard()
	{
        // After a claim the card belongs to a panel, so a full panel ends the game, and the
        // panel's name decides the winner.
        if (card != null && card.transform.parent.GetComponent<PlayerCardsPanel>() != null) {

			if (card.transform.parent.GetComponent<PlayerCardsPanel>().openedCards >= card.transform.parent.GetComponent<PlayerCardsPanel> ().maxCards) 
			{
				winPanel.Win (card.transform.parent.name.Contains ("0") ? 0 : 1);
				return;
			}
		}
		
		if (card != null)
		{
			// After DestroyImmediate, card compares equal to null at once, so a fresh card is
			// always cloned below.
			DestroyImmediate (card);
		}
		isShown = false;

		if (card == null)
		{
			card = Instantiate (cardsStack, cardsStack.transform.position, cardsStack.transform.rotation);
			card.transform.SetParent (cardsStack.transform.parent, true);
		}       
        // Wraps around to the first image, so the deck cycles until every image is claimed.
        if (currentImage >= cardImages.Count)
        {
          	currentImage = 0;
        }
        if (cardImages == null || cardImages.Count -1 < currentImage)
		{
			return;
		}
        card.name = cardImages[currentImage].name;
        card.GetComponent<Card>().frontImage.sprite = cardImages[currentImage];
        card.GetComponent<Card> ().Turn ();

  		StartCoroutine (Move (card.transform.position, new Vector3 (0f, 0f, card.transform.position.z), 0.4f));
	}

	private IEnumerator Move(Vector3 initPos, Vector3 targetPos, float t)
	{
		AudioManager.PlayOnce (AudioManager.instance.pickSound);
		float _t = 0f;
		while (_t < 1f)
		{
			_t += Time.deltaTime / t;
			card.transform.position = Vector3.Lerp(initPos, targetPos, _t);
			yield return null;
		}
		// isShown flips on each leg: arriving at the centre marks the card shown and publishes
		// cardName, and returning to the stack advances to the next image and deals it.
		isShown = !isShown;
		if (!isShown)
        {
            currentImage = (currentImage + 1) % cardImages.Count;
            PlaceNewCard ();
			_timer = 0f;
		}
		else
		{
			cardName = card.name;
		}
	}

	private IEnumerator MoveHome(Vector3 initPos, Transform targetObj, float t)
	{
		AudioManager.PlayOnce (AudioManager.instance.jumpSound);
		Vector3 targetPos = targetObj.position;

		float _t = 0f;
		while (_t < 1f)
		{
			_t += Time.deltaTime / t;
			card.transform.position = Vector3.Lerp(initPos, targetPos, _t);
			yield return null;
		}

		targetObj.GetComponent<Card> ().TurnBack ();

		PlaceNewCard ();
	}

	public void TakeCard()
	{
		if (EventSystem.current.currentSelectedGameObject.name == cardName) 
		{
			AudioManager.PlayOnce (AudioManager.instance.successSound);
			_timer = 0f;
			isShown = false;
			// After the removal, currentImage already points at the following image, so MoveHome
			// deals it without incrementing.
			cardImages.RemoveAt (currentImage);
			cardName = string.Empty;
			Transform takenCard = EventSystem.current.currentSelectedGameObject.transform;
			takenCard.GetComponent<Button> ().interactable = false;
			takenCard.parent.GetComponent<PlayerCardsPanel> ().openedCards++;
			card.transform.SetParent (takenCard.parent, true);
			card.GetComponent<LayoutElement> ().ignoreLayout = true;
			card.GetComponent<Card> ().Turn ();
			StartCoroutine (MoveHome (card.transform.position, takenCard, 0.5f));
		}  
		else
		{
			AudioManager.PlayOnce (AudioManager.instance.wrongSound);
		}
	}


	public void HideCardBack()
	{
		card.transform.SetSiblingIndex(1);
		// cardName is cleared first, so the card cannot be claimed while it travels back.
		cardName = string.Empty;
		card.GetComponent<Card> ().Turn ();
		StartCoroutine (Move (card.transform.position, cardsStack.transform.position, 1f));
	}

	void Update()
	{
		if (winPanel.gameObject.activeSelf) 
		{
			return;
		}
		if (isShown) 
		{
			_timer += Time.deltaTime;
		}
		if (_timer > 3f) 
		{
			HideCardBack ();
			_timer = 0f;
		}
	}
}
