/*
 * Keeps a ball's speed near a target set by the controller's bonus type, and pushes it sideways
 * when its horizontal motion stalls for five seconds. Collisions record the bat that last hit it.
 * Update does nothing while the controller is stopped, and oldX, deltaX and _timer carry the stall
 * check from frame to frame.
 */
using UnityEngine;

public class BallSpeedController : MonoBehaviour
{
    ArkanoidController ac;

    public int playerId;

    float deltaX;
    float oldX;
    float _timer=5f;

    void Start()
    {
        oldX=transform.position.x;
        ac=FindObjectOfType<ArkanoidController>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.name.Contains("bita"))
        {
            playerId=other.gameObject.GetComponent<SetPlayer>().playerId;

            AudioManager.PlayOnce(AudioManager.instance.takeSound);
        }
        else
        {
            AudioManager.PlayOnce(AudioManager.instance.jumpSound);
        }
    }

	void Update ()
    {
        if(ac.isStopped) return;

        if(ac.gameType==ArkanoidController.BonusType.None)
        {
            // Each frame the velocity shrinks by 5% above the target and grows by 5% below it, so
            // the speed swings around initialVelocity rather than settling on it.
            if(GetComponent<Rigidbody2D>().velocity.magnitude>ac.initialVelocity)
            {
                GetComponent<Rigidbody2D>().velocity*=.95f;
            } 
            else 
            {
                GetComponent<Rigidbody2D>().velocity*=1.05f;
            }
        } 

        if(ac.gameType==ArkanoidController.BonusType.SpeedBall)
        {
            if(GetComponent<Rigidbody2D>().velocity.magnitude>ac.initialVelocity*1.5f)
            {
                GetComponent<Rigidbody2D>().velocity*=.95f;
            } 
            else 
            {
                GetComponent<Rigidbody2D>().velocity*=1.1f;
            }
        }

        if(Mathf.Abs(transform.position.x-oldX)<20)
        {
            // Adds distance weighted by frame time. Moving 1 unit per frame at 60 fps for 5
            // seconds adds only 300 × 1 × 1/60 = 5, which stays under the 80 threshold.
            deltaX+=Mathf.Abs(transform.position.x-oldX)*Time.deltaTime;

            _timer-=Time.deltaTime;        
        }
        else 
        {
            _timer=5f;
            deltaX=0;
        }

        if(_timer<=0)
        {
            if(deltaX<80)
            {
                // The push direction comes from the controller's playerId, not this ball's.
                GetComponent<Rigidbody2D>().AddForce(Vector2.right*(ac.playerId>0 ? -1 : 1)*5000f); 

                deltaX=0;
            }

            _timer=5f;
       }

        oldX=transform.position.x;
	}
}
