/*
 * Collects a coin when the player's collider touches it: it adds to the coin count, and to mission
 * progress during a SingleCoin mission, then floats the coin up and fades it out before destroying
 * it.
 */
using DG.Tweening;
using UnityEngine;

public class Coin : MonoBehaviour
{
    void OnEnable()
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (GameManager.instance.CurrentMission == MissionType.SingleCoin)
            {
                GameManager.instance.MissionProgress++;
            }
            // Disabled first so further overlaps during the half-second fade cannot count the same
            // coin again.
            this.gameObject.GetComponent<BoxCollider2D>().enabled=false;
            GameManager.instance.Coin++;
            AudioManager.PlaySound(4, false);
            transform.DOMoveY(transform.position.y +2, 0.5f).OnComplete(()=> { Destroy(this.gameObject); });
            // Only alpha is tweened to 0, keeping the current RGB, for this sprite and for its
            // first child's.
            gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(gameObject.GetComponent<SpriteRenderer>().color.r, gameObject.GetComponent<SpriteRenderer>().color.g, gameObject.GetComponent<SpriteRenderer>().color.b, 0), 0.5f);
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color.r, transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color.g, transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color.b, 0), 0.5f);
        }


    }
}
