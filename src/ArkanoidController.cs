/*
 * Runs a two-player paddle match. Start waits until SetTargetCount clears isStopped, then
 * InitNewBall serves; LooseBall scores each lost ball and ends the match at targetCount.
 * SetBonusType swaps which paddle variant each player has active, spawns extra balls or starts a
 * countdown, and Update ticks that countdown and reverts to no bonus when it runs out. isStopped
 * is the shared gate: while it is true, Update does nothing and InitNewBall returns without
 * serving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ArkanoidController : MonoBehaviour {
    public enum BonusType{
        None,
        BigBat,
        ShortBat,
        GluedBat,
        SpeedBall,
        TripleBall
    }
    BonusController bc;
    public GameObject ball;
    public float initBallColliderRadius;
    public float initialVelocity = 900;
    /// <summary>
    /// Each array holds one paddle variant per player, at index 0 and 1. In the paddle-changing
    /// cases SetBonusType leaves exactly one variant active per player.
    /// </summary>
    public GameObject[] bat, bigBat, shortBat, gluedBat;
    private const float bonusTime = 5f;         
    public List<GameObject> tripleBalls = new List<GameObject>();
    public Sprite regularBallSprite;
    public Sprite speedBallSprite;
    public Sprite tripleBallSprite;
    public Slider bonusSlider;
    private float _timer;
    public BonusType gameType = BonusType.None;
    public Image bonusImage;

    public int  targetCount = 5;
    /// <summary>
    /// Scores indexed by player 0 and 1; LooseBall credits the opponent of the player who lost the
    /// ball.
    /// </summary>
    public int[] playerCount;
    public bool isStopped = true;   
    public WinPanelUI winPanel;
    public PanelCount panelCount;
    public void SetTargetCount(int count){
        isStopped=false;
        targetCount = count;
    }
    public  int playerId;
    public void SetBonusType(BonusType _bonusType, int _playerId){
        // Leaving the glued bonus releases the held ball first, while the glued paddle is still
        // active; the cases below then deactivate it.
        if (gameType == BonusType.GluedBat && _bonusType!=BonusType.GluedBat)
            gluedBat[0].GetComponent<Glue>().ReleaseBall();
        gameType = _bonusType;              
        // The None case ignores _playerId, which is why Start, InitNewBall and Update pass -1.
        switch (_bonusType) {
        
	        case BonusType.None:
                bigBat[0].SetActive(false);
                shortBat[0].SetActive(false);

                bat[0].SetActive(true);
                gluedBat[0].SetActive(false);

                bigBat[1].SetActive(false);
                shortBat[1].SetActive(false);

                bat[1].SetActive(true);
                gluedBat[1].SetActive(false);
                bonusImage.enabled = false;
		        break;	

	        case BonusType.BigBat:
                bigBat[0].SetActive(false);
                shortBat[0].SetActive(false);
                bat[0].SetActive(false);
                gluedBat[0].SetActive(false);

                bigBat[1].SetActive(false);
                shortBat[1].SetActive(false);
                bat[1].SetActive(false);
                gluedBat[1].SetActive(false);

                // (_playerId+1)%2 is the other player: collector 0 gets the big paddle and player
                // 1 a normal one, and the reverse for collector 1.
                bigBat[_playerId].SetActive(true);
                bat[(_playerId+1)%2].SetActive(true);
                // Setting maxValue and _timer together starts the slider full; Update then counts
                // the 7.5 s down before reverting.
                bonusSlider.maxValue = _timer = 7.5f;
                break;

	        case BonusType.ShortBat:
                bigBat[0].SetActive(false);
                shortBat[0].SetActive(false);
                bat[0].SetActive(false);
                gluedBat[0].SetActive(false);

                bigBat[1].SetActive(false);
                shortBat[1].SetActive(false);
                bat[1].SetActive(false);
                gluedBat[1].SetActive(false);

                // ShortBat works the other way round: the opponent's paddle shrinks while the
                // collector keeps the normal one.
                shortBat[(_playerId+1)%2].SetActive(true);
                bat[_playerId].SetActive(true);
                bonusSlider.maxValue = _timer = bonusTime;
                break;

            case BonusType.GluedBat:
                bigBat[0].SetActive(false);
                shortBat[0].SetActive(false);
                bat[0].SetActive(false);
                gluedBat[0].SetActive(false);

                bigBat[1].SetActive(false);
                shortBat[1].SetActive(false);
                bat[1].SetActive(false);
                gluedBat[1].SetActive(false);

                gluedBat[_playerId].SetActive(true);
                bat[(_playerId+1)%2].SetActive(true);
                bonusSlider.maxValue = _timer = 7.5f;
                break;   
                

        // Only the countdown starts here; the paddles are left as they are.
        case BonusType.SpeedBall:
                 bonusSlider.maxValue = _timer = bonusTime;
                break;

        case BonusType.TripleBall:
                // Two clones of the main ball start at the collected bonus object's position, and
                // one is pushed left and one up. They are tracked in tripleBalls alongside the
                // original until InitNewBall resets the list.
                GameObject b1 = Instantiate(ball);
                GameObject b2 = Instantiate(ball);
                b1.transform.position = b2.transform.position = b1.transform.position = bc.bonusObjects[bc.bonusId].transform.position;
                b1.name = b2.name = "sharik";
                b1.SetActive(true);
                b2.SetActive(true);
                b1.GetComponent<Rigidbody2D>().AddForce(-Vector2.right*50000);
                b2.GetComponent<Rigidbody2D>().AddForce(Vector2.up*50000);
                tripleBalls.Add(b1);
                tripleBalls.Add(b2);
                break;	         
        }   
    }
    
    /// <summary>
    /// Start runs as a coroutine so it can poll every frame until SetTargetCount clears isStopped.
    /// </summary>
    IEnumerator Start(){
        Resources.UnloadUnusedAssets();
       
        isStopped = true;
        bc = FindObjectOfType<BonusController>();
        SetBonusType(BonusType.None, -1);
        while (isStopped)
            yield return null;

        yield return StartCoroutine(InitNewBall());
    }
       
    /// <summary>
    /// Serve sequence: the ball is frozen at the origin, shown after one second and launched two
    /// seconds later.
    /// </summary>
    public IEnumerator InitNewBall(){    
        if (isStopped) yield break;   
        SetBonusType(BonusType.None, -1);
        _timer = 0;
        // While kinematic and asleep, the ball is not moved by physics as it waits at the origin.
        ball.GetComponent<Rigidbody2D>().isKinematic = true;
        ball.GetComponent<Rigidbody2D>().Sleep();
        ball.transform.position = Vector3.zero;
        yield return new WaitForSeconds(1f);      
        ball.SetActive(true);
        yield return new WaitForSeconds(2f);
        tripleBalls.Clear ();
        tripleBalls.Add(ball);
        ball.GetComponent<BallSpeedController>().playerId = 0;
        ball.GetComponent<Rigidbody2D>().isKinematic = false;
        ball.GetComponent<Rigidbody2D>().WakeUp();
        // The serve direction follows the last player to lose a ball. playerId 1 gives a force of
        // (-27000, 0), and playerId 0 gives (27000, 0).
        ball.GetComponent<Rigidbody2D>().AddForce((Vector3.right * (playerId > 0 ? -1 : 1)) * 27000);
        yield return null;
	}

    /// <summary>
    /// A tie shows a draw; otherwise the higher score wins.
    /// </summary>
    IEnumerator InitWin(){
        isStopped = true;
        if (playerCount[0] == playerCount[1]) winPanel.Draw();
        else winPanel.Win(playerCount[0] > playerCount[1] ? 0 : 1);
        yield return null;
    }
    public void LooseBall(int _playerId){
        // Example: player 0 loses the ball, so playerCount[1] goes up by one.
        playerCount[(_playerId+1)%2]++;
        panelCount.UpdateScore(playerCount[0], playerCount[1] );
        playerId = _playerId;
        // With targetCount 5, the match ends on the loss that brings either score to 5.
        if (playerCount[0] >= targetCount || playerCount[1] >= targetCount)
            StartCoroutine(InitWin());
    }

    void Update(){
        if (isStopped) return;
        // The slider shows the seconds left against the maxValue set when the bonus started.
        bonusSlider.value = _timer;        
        if (_timer > 0){
            _timer -= Time.deltaTime;                
        }   
        if (_timer <= 0 && gameType != BonusType.None){
            SetBonusType(BonusType.None, -1);
        }
	}
}
