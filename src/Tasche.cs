/*
 * Acts as a pocket trigger. The player ball is returned to a fixed start position, and other balls
 * below a size limit are destroyed and counted off.
 */
using UnityEngine;

public class Tasche : MonoBehaviour
{
    public SpielStand ss;
    static public Vector3 startpos = new Vector3(3.131584f, 0, 5);
    public bool klein;
    private void OnTriggerEnter2D(Collider2D collider)
    {
        GameObject ball = collider.gameObject;
        if (ball.tag == "spieler")
        {
            // Small pockets ignore the player ball entirely.
            if (klein)
                return;
            Rigidbody2D rb = ball.GetComponent<Rigidbody2D>();
            rb.velocity = Vector2.zero;
            rb.transform.position = startpos;
            SpielStand.singleton.drop.Play();
        }else if(ball.tag == "ball")
        {
            CircleCollider2D cc = ball.GetComponent<CircleCollider2D>();
            // Small pockets take only balls at most 0.4 wide, and every pocket only takes balls
            // narrower than 1.
            if (klein)
            {
                if (cc.bounds.size.x > 0.4)
                    return;
            }
            if(cc.bounds.size.x < 1f)
            {
                Destroy(ball);
                SpielStand.singleton.drop.Play();
                SpielStand.DecrementBallZahl();
            }
        }
    }
}
