/*
 * Plays a hit sound when a ball touches this object, without restarting it while it is still
 * playing.
 */
using UnityEngine;

public class OtherBallKollider : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "ball" && !SpielStand.singleton.blip_zwischen.isPlaying)
        {
            SpielStand.singleton.blip_zwischen.Play();
        }
    }
}
