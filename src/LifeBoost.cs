/*
 * Power-up that adds one life on contact and raises the cap first when lives already equal it. It
 * then rebuilds the life icons for the new count.
 */
using UnityEngine;

public class LifeBoost : Boosts
{
    public GameObject lifePrefab;

    public override void Effect()
    {
        if (player.lifes == player.maxLifes)
        {
            player.maxLifes += 1;
            SavePlayerStats.maxlifes = player.maxLifes;
        }

        player.DestroyLifes();
        player.lifes += 1;
        // Array cannot grow, so the old icons are destroyed and a new array sized to the new count
        // replaces the old one before CreateLifes fills it.
        player.myLifes = new Array<GameObject>(player.lifes);
        player.CreateLifes();

        base.Effect();
    }

    public override void EndEffect()
    {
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
