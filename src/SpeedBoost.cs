/*
 * Power-up that doubles the player's move force on contact and halves it again when the base timer
 * ends the effect.
 */
using UnityEngine;

public class SpeedBoost : Boosts
{
    public override void Effect()
    {
        player.moveForce = player.moveForce * 2f;
        base.Effect();
    }

    public override void EndEffect()
    {
        player.moveForce = player.moveForce / 2f;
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
