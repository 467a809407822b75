/*
 * Drives the main menu. Awake has the global manager read player profiles, then Start unloads
 * unused assets and has MainMenuUI show both players. Avatar and name edits go into the shared
 * GlobalManager player data, and choosing a game loads the scene named after the chosen enum
 * value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{

    public MainMenuUI mu;

    void Start()
    {
        Resources.UnloadUnusedAssets();
        mu.ShowPlayers();
    }

    void Awake()
    {
        GlobalManager.instance.ReadPlayersProfiles();
    }

    public void SelectGame(int _gameId)
    {
        // Ignores the click while the UI's button slide is still running.
        if(mu.isSelecting)return;

        GlobalManager.instance.selectedGame = (GlobalManager.Games)_gameId;

        AudioManager.PlayOnce(AudioManager.instance.clickSound);

        StartGame();

        GameAnalytics.LevelLoaded(_gameId);
    }

    public void SwitchAvatar(int _playerId)
    {
        int newAvatarId = GlobalManager.instance.GetNextAvatar(_playerId);
        mu.SwitchAvatar(newAvatarId, _playerId);
        
        AudioManager.PlayOnce(AudioManager.instance.sweepSound);

        // Replaces the name with the new avatar's default name only if the player has not typed
        // one.
        if(!GlobalManager.instance.wasEdited[_playerId])
            mu.names[ _playerId ].text = GlobalManager.instance.names[ newAvatarId ];
    }

    public void SetName(int _playerId)
    {
        GlobalManager.instance.wasEdited[_playerId] = true;

        // An emptied field falls back to the current avatar's default name and clears the edited
        // flag, so later avatar switches rename it again.
        if(mu.names[_playerId].text == string.Empty)
        {
            mu.names[_playerId].text = GlobalManager.instance.names[ GlobalManager.instance.players[_playerId].avatarId ];
            GlobalManager.instance.wasEdited[_playerId] = false;
        }

        GlobalManager.instance.players[_playerId].name = mu.names[_playerId].text;
    }


    public void StartGame()
    {
        AudioManager.PlayOnce(AudioManager.instance.butPlaySound);

        GlobalManager.instance.players[0].name = mu.names[0].text;
        GlobalManager.instance.players[1].name = mu.names[1].text;

        // Each Games value needs a scene with exactly the enum member's name.
        SceneManager.LoadScene( GlobalManager.instance.selectedGame.ToString() );
    }


    // Update is called once per frame
    void Update () 
    {
	
	}
}
