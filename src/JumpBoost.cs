/*
 * Power-up that multiplies the player's jump force by 1.3 on contact and divides it back by 1.3
 * when the base timer ends the effect.
 */
using UnityEngine;

public class JumpBoost : Boosts
{
    public override void Effect()
    {
        player.jumpForce = player.jumpForce * 1.3f;
        base.Effect();
    }

    public override void EndEffect()
    {
        player.jumpForce = player.jumpForce / 1.3f;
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
