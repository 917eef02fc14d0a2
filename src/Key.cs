/*
 * BreakKey spawns a random pooled explosion, Type1 to Type5, where the key stood, then destroys
 * it.
 */
using UnityEngine;
using Rooster;

public class Key : MonoBehaviour
{
    public void BreakKey()
    {
        int explosionIndex = Random.Range(1, 6);
        PoolUtils.Spawn<ExplosionAI>("[Explosion]Type" + explosionIndex, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
