/*
 * Counts hits on an electric ball and shows the sprites "ball2", "ball3" and "ball4" on the first
 * three breaks. On the fourth break, index reaches 5, so it spawns a random pooled explosion and
 * destroys itself.
 */
using UnityEngine;
using Rooster;

public class BallElectric : MonoBehaviour {

    private tk2dSprite ballSprite;
    private int index = 1;

	void Awake () {
        ballSprite = GetComponent<tk2dSprite>();
	}
	
	public void BreakBallElectric()
    {
        index += 1;
        if (index == 5)
        {
            // The int Random.Range(1, 6) yields 1 to 5, so the explosion is one of Type1 to Type5.
            int explosionIndex = Random.Range(1, 6);
            PoolUtils.Spawn<ExplosionAI>("[Explosion]Type" + explosionIndex, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        else
        {
            ballSprite.SetSprite("ball" + index);
        }
    }
}
