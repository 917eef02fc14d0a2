using UnityEngine;
using Rooster;

/// <summary>
/// Holds the brick item prefabs and counts the bricks left; the last one clears the level.
/// </summary>
public class LevelManager : SingletonGame<LevelManager>
{
    public GameObject[] brickItems;
    private int numberBrick;

    void Start()
    {
        numberBrick = FindObjectsOfType<Brick>().Length;
    }

    public GameObject GetBrickItem()
    {
        return brickItems[Random.Range(0, brickItems.Length)];
    }

    public void UpdateNumberBrick()
    {
        numberBrick--;
        if (numberBrick == 0)
        {
            GameSharePref.SetMaxLevel(GameSharePref.GetCurrentLevel() + 1);
        }
    }
}
