/*
 * Counts broken bricks; only UpdateBrick raises the count, which others read.
 */
using UnityEngine;
using Rooster;

public class GameManager : SingletonGame<GameManager>
{
    public int brokenBricks { get; private set; }

    public void UpdateBrick()
    {
        brokenBricks++;
    }
}
