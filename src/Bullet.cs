/*
 * A pooled bullet flies upward at 15 units per second until it enters a "Bound" trigger and is
 * despawned.
 */
using UnityEngine;
using Rooster;

public class Bullet : MonoBehaviour {

    private Transform trans;

	void Awake () {
        trans = transform;
	}
	
	void Update () {
        trans.Translate(Vector3.up * 15 * Time.deltaTime);
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Bound")
        {
            PoolUtils.Despawn(trans);
        }
    }
}
