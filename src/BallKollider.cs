/*
 * Splits a ball into two smaller ones when it hits the object carrying this script, or removes it
 * once it is already small. The hit ball is halved in scale and cloned, the clone is registered
 * with SpielStand so its motion is tracked, and the two are pushed apart along the contact
 * tangent.
 */
using UnityEngine;

public class BallKollider : MonoBehaviour
{
	private void OnCollisionEnter2D(Collision2D collision)
	{
		Debug.Log(collision.collider.tag);
		if(collision.collider.tag == "ball")
		{
			SpielStand.singleton.blip.Play();
			GameObject ball1 = collision.collider.gameObject;
			Rigidbody2D ball1_r = ball1.GetComponent<Rigidbody2D>();
			CircleCollider2D ball1_c = ball1.GetComponent<CircleCollider2D>();
			// Only balls whose collider width is above this threshold are split; smaller ones are
			// destroyed and taken off the ball count, which may end the game.
			if(ball1_c.bounds.size[0] > 0.08807373f)
			{
				ball1.transform.localScale = ball1.transform.localScale / 2f;
			}else
			{
				Destroy(ball1);
				SpielStand.DecrementBallZahl();
				return;
			}
			float halbdurchmesser = ball1_c.bounds.size[0];
			GameObject ball2 = Instantiate(ball1);
			Vector2 normal = collision.contacts[0].normal;
			// Rotating the contact normal by 90 degrees gives the tangent, e.g. normal (0,1) gives
			// (1,0), so the halves fly sideways rather than back.
			Vector2 rot1 = new Vector2(normal.y, -normal.x);
			Vector3 rot = new Vector3(normal.y, -normal.x, 0);
			Rigidbody2D ball2_r = ball2.GetComponent<Rigidbody2D>();
			SpielStand.singleton.rb_bälle.Add(ball2_r);
			SpielStand.singleton.explode.Play();
			SpielStand.IncrementBallZahl();
			ball1.transform.position = ball1.transform.position + rot * halbdurchmesser / 2f;
			ball2.transform.position = ball2.transform.position - rot * halbdurchmesser / 2f;
			// Each half gets half the impact speed, in opposite directions along the tangent.
			ball1_r.velocity = rot1 * collision.relativeVelocity.magnitude / 2f;
			ball2_r.velocity = -rot1 * collision.relativeVelocity.magnitude / 2f;
		}
	}
}
