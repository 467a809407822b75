using UnityEngine;

public class GlobalManager : MonoBehaviour 
{
    public static GlobalManager instance;

    // The names are the game scenes' names, in the order of the menu's games.
    public enum Games
    {
        Loto,
        Domino,
        Field,
        Painter,
        Arkanoid,
        Virus
    }

    [System.Serializable]
    public class Player
    {
        public string name;
        public int avatarId;
        public WayPoint waypoint;
        public bool isSleeping;
    }

    public Sprite[] avatarSprites;
    public string[] names;
    public Player[] players;
    public bool[] wasEdited = new bool[2];
    public Games selectedGame;

    void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Nothing saves the profiles, so they are set up once and kept while the program runs.
    public void ReadPlayersProfiles()
    {
        if(players != null && players.Length == 2)
            return;

        players = new Player[2];
        for(int i = 0; i < 2; i++)
        {
            players[i] = new Player { name = names[i], avatarId = i };
        }
    }

    public int GetNextAvatar(int _playerId)
    {
        Player player = players[_playerId];
        do
        {
            player.avatarId = (player.avatarId + 1) % avatarSprites.Length;
        }
        while(player.avatarId == players[(_playerId + 1) % 2].avatarId);

        return player.avatarId;
    }
}
