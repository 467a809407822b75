/*
 * The glued paddle variant: a ball ("shar" in its name) that hits it stays on the paddle, still and
 * kinematic, and moves with it until ReleaseBall sends it toward the other side. The held ball is
 * shared, so either player's Glue can release it; the ball let go is not caught again until it
 * has left the paddles.
 */
using UnityEngine;

public class Glue : MonoBehaviour 
{
    private static Rigidbody2D heldBall;
    private static Rigidbody2D releasedBall;
    private static Transform holder;
    private static Vector3 offset;

    void OnCollisionEnter2D(Collision2D other)
    {
        if(heldBall || !other.gameObject.name.Contains("shar") || other.gameObject.GetComponent<Rigidbody2D>() == releasedBall)
            return;

        heldBall = other.gameObject.GetComponent<Rigidbody2D>();
        heldBall.velocity = Vector2.zero;
        heldBall.isKinematic = true;
        holder = transform;
        offset = heldBall.transform.position - transform.position;
    }

    void Update()
    {
        if(heldBall && holder == transform)
            heldBall.transform.position = transform.position + offset;
        if(releasedBall && !Physics2D.OverlapCircle(releasedBall.transform.position, releasedBall.GetComponent<CircleCollider2D>().radius, 1 << gameObject.layer))
            releasedBall = null;
    }

    public void ReleaseBall()
    {
        if(!heldBall)
            return;

        heldBall.isKinematic = false;
        heldBall.AddForce(Vector2.right * (holder.position.x < 0 ? 1 : -1) * 27000);
        releasedBall = heldBall;
        heldBall = null;
    }
}
