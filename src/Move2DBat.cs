/*
 * Lets each finger drag one paddle up and down. A touch that begins on a paddle collider claims
 * that paddle's parent for its fingerId and moves it by the finger's change in world y, clamped to
 * ±230. Lifting the finger releases any ball held by an active Glue child.
 */
using UnityEngine;

public class Move2DBat : MonoBehaviour {
    private Ray ray;

    public LayerMask myMask;

    public Collider2D hit;
    /// <summary>
    /// Per-finger slots indexed by fingerId, five at most (a finger with a higher id drags
    /// nothing): hits holds the dragged paddle and oldY_touch the finger's last world y.
    /// </summary>
    public Transform[] hits;
    float oldX, oldY;
    private float[] oldY_touch;
    public bool drag = false;
    const float limitY = 230;

    void Awake(){
		hits = new Transform[5];
		oldY_touch = new float[5];
		for (int i = 0; i < 5; i++)
        {
            hits[i] = null;
			oldY_touch[i] = 0;
		}
	}


    void Update () {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId >= hits.Length) continue;
                if (touch.phase == TouchPhase.Began)
                {
                    hit= Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(touch.position),20,myMask.value);
                   
                    if (hit)
                    {
                        // The parent is stored so the whole paddle moves, carrying all of its
                        // variant children.
                        hits[touch.fingerId]= hit.transform.parent;
                        oldY_touch[touch.fingerId] = Camera.main.ScreenPointToRay(touch.position).origin.y;
                    }                   
                }

				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
					if(hits[touch.fingerId]!=null){
						// Lifting the finger lets go of a ball held by the active glued variant.
						foreach (Transform child in hits[touch.fingerId].transform) {
							if (child.gameObject.activeSelf && child.GetComponent<Glue> ())
								child.GetComponent<Glue> ().ReleaseBall ();
						}
					}
                    hits[touch.fingerId] = null;
					oldY_touch[touch.fingerId] = 0;
				}


                if (hits[touch.fingerId] != null)
                {
					if (touch.phase == TouchPhase.Moved)
					{
	                    // The paddle moves by the change in y since the last recorded finger
	                    // position: a finger going from 100 to 130 moves it up 30 units.
	                    hits[touch.fingerId].transform.Translate(0, Camera.main.ScreenPointToRay(touch.position).origin.y - oldY_touch[touch.fingerId], 0);
	                    Vector3 temp = hits[touch.fingerId].position;                    
						// When the paddle is clamped, oldY is kept, so later moves are measured
						// from the last unclamped finger position.
						if (Mathf.Abs(temp.y) > limitY)
	                    {
	                        temp = new Vector3(temp.x, limitY * Mathf.Sign(temp.y), temp.z);
	                        hits[touch.fingerId].position = temp;
	                    }
	                    else{
	                        oldY_touch[touch.fingerId] = Camera.main.ScreenPointToRay(touch.position).origin.y;
						}
					}
                }
            }
        }

	}

}
