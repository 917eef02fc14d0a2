/*
 * A brick loses one hit per ball collision, ball trigger or bullet trigger, moving through its
 * damage sprites until the count runs out. Then it drops a pooled item, notifies the game and
 * level managers, explodes and destroys itself. IsTrigger switches its collider between solid and
 * trigger, which decides whether the ball's collision or trigger callbacks fire. DestroyDirect
 * runs the same destruction steps without counting.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class Brick : MonoBehaviour {

    public string[] hitSprites;
    private int timesHits;
    private Transform trans;
    tk2dSprite brickSprite;
    BoxCollider2D boxCollider;

    void Start()
    {
        trans = transform;
        brickSprite = GetComponent<tk2dSprite>();
        // The hit count equals the number of damage sprites, with a minimum of one, so a brick
        // without sprites breaks on its first hit.
        if (hitSprites.Length == 0)
            timesHits = 1;
        else
            timesHits = hitSprites.Length;
        boxCollider = GetComponent<BoxCollider2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ball")
        {
            HandleHits();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Bullet")
        {
            HandleHits();
            // The bullet goes back to the pool once it has damaged the brick.
            PoolUtils.Despawn(col.transform);
        }
        if (col.tag == "Ball")
        {
            HandleHits();
        }
    }

    void HandleHits()
    {
        timesHits--;
        SoundManager.Instance.PlaySound("ball_collide");
        if (timesHits > 0)
        {
            // Sprites advance from index 1: with three sprites, the hits leave 2 and then 1
            // remaining and show indices 1 and 2; the third hit destroys the brick, so index 0 is
            // never set here.
            brickSprite.SetSprite(hitSprites[hitSprites.Length - timesHits]);
        }
        if (timesHits <= 0)
        {
            // The item drop, counters and effect all run before Destroy, while trans is still
            // valid.
            var prefab = SingletonGame<LevelManager>.Instance.GetBrickItem();
            PoolUtils.Spawn<BrickItem>(prefab.transform, trans.position, Quaternion.identity);
            SingletonGame<GameManager>.Instance.UpdateBrick();
            ExplosionEffect();
            SingletonGame<LevelManager>.Instance.UpdateNumberBrick();
            Destroy(gameObject);
        }
        else
        {
            HitEffect();
        }
    }

    void HitEffect()
    {
        // The int range gives 1 to 3, so hit effects use three prefabs, while ExplosionEffect
        // picks from five.
        int index = Random.Range(1, 4);
        PoolUtils.Spawn<ExplosionAI>("[Hit]Type" + index, trans.position, Quaternion.identity);
    }

    void ExplosionEffect()
    {
        int index = Random.Range(1, 6);
        PoolUtils.Spawn<ExplosionAI>("[Explosion]Type" + index, trans.position, Quaternion.identity);
    }

    public void IsTrigger(bool trigger)
    {
        // Needs Start to have cached boxCollider first.
        boxCollider.isTrigger = trigger;
    }

    /// <summary>
    /// Skips the hit count and the sound that HandleHits performs.
    /// </summary>
    public void DestroyDirect()
    {
        var prefab = SingletonGame<LevelManager>.Instance.GetBrickItem();
        PoolUtils.Spawn<BrickItem>(prefab.transform, trans.position, Quaternion.identity);
        SingletonGame<GameManager>.Instance.UpdateBrick();
        ExplosionEffect();
        SingletonGame<LevelManager>.Instance.UpdateNumberBrick();
        Destroy(gameObject);
    }

    


}
