/*
 * A pooled effect that returns itself to the pool one second after each enable.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public class ExplosionAI : MonoBehaviour {

    private float timeDestroy = 1;
    
    void OnEnable()
    {
        StartCoroutine("DestroyExplosion");
    }

    void OnDisable()
    {
        // Stops a pending timer if the object is despawned early, so a stale coroutine cannot
        // despawn it again after reuse.
        StopAllCoroutines();
    }

    IEnumerator DestroyExplosion()
    {
        yield return new WaitForSeconds(timeDestroy);
        PoolUtils.Despawn(transform);
    }
}
