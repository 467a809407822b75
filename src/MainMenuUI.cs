/*
 * Animates the game chooser. Selecting a game enables every game button, disables the chosen one,
 * slides it to the play button's position and shows its title and description. In the same
 * coroutine, the previously chosen button slides back to where it started. isSelecting stays true
 * while this runs, so MainMenu can ignore clicks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour 
{
    public Button[] avatars;
    public InputField[] names;

    public Button[] gameButtons;
    public Button playButton;
    /// <summary>
    /// Button that the last finished selection moved to the play spot; null until the first one.
    /// </summary>
    private Button oldButton;

    /// <summary>
    /// oldPos is oldButton's home position; currentPos is where the button now moving started.
    /// </summary>
    private Vector3 oldPos;
    private Vector3 currentPos;
    
    public bool isSelecting;
    
    /// <summary>
    /// Indexed by game id together with gameDescriptions and gameButtons, so all three must keep
    /// the same order and length.
    /// </summary>
    private string[] gameNames = new string[]{"ЛОТО","ДОМИНО","НАСТОЛЬНАЯ ИГРА","РИСУЕМ ВМЕСТЕ",
                                              "АЭРОХОККЕЙ", "ЗАХВАТИ ПОЛЕ"};

    private string[] gameDescriptions = new string[]{"Лото с карточками","Домино цепочкой","Кто первым прибежит домой в муравейник",
                                                     "Нарисуй свои стикеры и расставь на фоне","Не зевай, защищай свои ворота",
                                                     "Захвати большую территорию"};
    public Text gameName;
    public Text gameDescription;


    public void ShowPlayers()
    {
        names[0].text = GlobalManager.instance.players[0].name;
        names[1].text = GlobalManager.instance.players[1].name;

        avatars[0].image.sprite = GlobalManager.instance.avatarSprites[ GlobalManager.instance.players[0].avatarId ];
        avatars[1].image.sprite = GlobalManager.instance.avatarSprites[ GlobalManager.instance.players[1].avatarId ];
    }

    public void SelectGame(int _gameId)
    {
        foreach(Button b in gameButtons)
        {
            b.interactable = true;
        }

        gameButtons[_gameId].interactable = false;

        StartCoroutine(GoToMiddle(gameButtons[_gameId].transform));

        gameName.text = gameNames[_gameId];
        gameDescription.text = gameDescriptions[_gameId];
    }

    IEnumerator GoToMiddle(Transform _butt)
    {
        isSelecting = true;
        currentPos = _butt.position;

        float _t = 0f;
        while(_t < 1f)
        {
            // A speed of 4 makes the slide take about a quarter of a second; _t can pass 1 on the
            // last frame, and Lerp clamps it.
            _t += Time.deltaTime * 4f;
            _butt.position = Vector3.Lerp(currentPos, playButton.transform.position, _t);

            if(oldButton!=null)
            {
                oldButton.transform.position = Vector3.Lerp(playButton.transform.position, oldPos, _t);
            }

            yield return null;
        }

        // Set only after the slide ends, so the next selection knows which button to send back and
        // where.
        oldButton = _butt.GetComponent<Button>();
        oldPos = currentPos;

        isSelecting = false;
    }


    public void SwitchAvatar(int _avatarId, int _playerId)
    {
        // Only swaps the sprite; MainMenu handles the name text.
        avatars[ _playerId ].image.sprite = GlobalManager.instance.avatarSprites[ _avatarId ];
    }

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
