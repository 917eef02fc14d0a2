/*
 * A dropped item falls at 5 units per second until Action applies its effect to the paddle
 * singleton, based on type. Action then plays the pickup sound and returns the item to the pool.
 * timeData is passed as the duration argument for the timed effects.
 */
using UnityEngine;
using Rooster;

public class BrickItem : MonoBehaviour {

    public BrickItemType type;
    public float timeData;
    private Transform trans;

    void Awake()
    {
        trans = transform;
    }
    
    void Update () {
        // Moves in local space, so the fall follows the item's own rotation; items are spawned
        // with identity rotation.
        trans.Translate(Vector3.down * 5f * Time.deltaTime);
	}

    public void Action()
    {
        switch (type)
        {
            case BrickItemType.Coin:
                SingletonGame<Paddle>.Instance.AddCoin();
                break;
            case BrickItemType.Expand:
                // Expand and Collapse differ only in the width value passed: 200 or 100.
                SingletonGame<Paddle>.Instance.SetWidth(200, timeData);
                break;
            case BrickItemType.Collapse:
                SingletonGame<Paddle>.Instance.SetWidth(100, timeData);
                break;
            case BrickItemType.Life:
                SingletonGame<Paddle>.Instance.AddLife();
                break;
            case BrickItemType.Rocket:
                SingletonGame<Paddle>.Instance.SetBullet(timeData);
                break;
            case BrickItemType.X3:
                SingletonGame<Paddle>.Instance.X3Ball();
                break;
            case BrickItemType.BulletFire:
                SingletonGame<Paddle>.Instance.BulletFire(timeData);
                break;
            case BrickItemType.ProtectedShield:
                SingletonGame<Paddle>.Instance.ShowProtected(timeData);
                break;
            default:
                break;
        }
        // Sound and despawn run for every type, including unmatched ones that fall to default.
        SoundManager.Instance.PlaySound("get_item");
        PoolUtils.Despawn(trans);
    }
}
