/*
 * Applies a bonus when a ball touches it. An object whose name contains "shar" sets off a sound
 * and passes this bonus type and the ball's player id to ArkanoidController. The controller's
 * current bonus object then moves to a random listed height, this object hides, and its sprite
 * shows as the bonus image.
 */
using UnityEngine;

public class SetBonus : MonoBehaviour 
{
    private ArkanoidController ac;
    private BonusController bc;
    public ArkanoidController.BonusType myBonusType;

	// Use this for initialization
	void Start () 
    {
        ac = FindObjectOfType<ArkanoidController>();
        bc = FindObjectOfType<BonusController>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Skips triggers while this object's own collider is disabled.
        if(!GetComponent<Collider2D>().enabled)return;

        if(other.gameObject.name.Contains("shar"))
        {
            AudioManager.PlayOnce(AudioManager.instance.successSound);

            ac.SetBonusType(myBonusType, other.gameObject.GetComponent<BallSpeedController>().playerId );
            // Moves the object selected by bonusId, which may not be this one; the int
            // Random.Range picks any index of positionsY.
            bc.bonusObjects[bc.bonusId].transform.position = new Vector3(bc.bonusObjects[bc.bonusId].transform.position.x, 
                                                                         bc.positionsY[Random.Range(0,bc.positionsY.Count)],
                                                                         0f);
            gameObject.SetActive(false);
            ac.bonusImage.enabled = true;
            // Shows this object's sprite as the current bonus icon.
            ac.bonusImage.sprite = GetComponent<SpriteRenderer>().sprite;
        }
    }

	// Update is called once per frame
	void Update () 
    {
	}
}
