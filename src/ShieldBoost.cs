/*
 * Power-up that makes the player immortal on contact and clears the flag when the base timer ends
 * the effect.
 */
using UnityEngine;

public class ShieldBoost : Boosts
{
    public override void Effect()
    {
        player.immortality = true;
        base.Effect();
    }

    public override void EndEffect()
    {
        player.immortality = false;
        base.EndEffect();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Effect();
            timer = 10f;
            used = true;
        }
    }
}
