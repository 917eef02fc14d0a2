/*
 * Breaking a bomb spawns a random explosion effect and destroys every Brick caught in the blast.
 * It then destroys the bomb, so it breaks on its first hit.
 */
using UnityEngine;
using Rooster;

public class Bomb : MonoBehaviour {

    private tk2dSprite bombSprite;
    private int index = 1;

    void Awake()
    {
        bombSprite = GetComponent<tk2dSprite>();
    }

    public void BreakBomb()
    {
        // The int range 1 to 6 excludes 6, so one of five explosion prefabs is chosen.
        int explosionIndex = Random.Range(1, 6);
        PoolUtils.Spawn<ExplosionAI>("[Explosion]Type" + explosionIndex, transform.position, Quaternion.identity);

        // Every Brick within radius 1 on the "Brick" layer is destroyed through DestroyDirect.
        var overlaps = Physics2D.OverlapCircleAll(transform.position, 1f, 1 << LayerMask.NameToLayer("Brick"));
        if(overlaps.Length > 0)
        {
            for (int i = 0; i < overlaps.Length; i++)
            {
                // Other colliders on the Brick layer that have no Brick component are skipped.
                if(overlaps[i].GetComponent(typeof(Brick)))
                {
                    overlaps[i].GetComponent<Brick>().DestroyDirect();
                }
            }
        }
        Destroy(gameObject);
    }
}
