// Stands in for 2D Toolkit's sprite (tk2dSprite): it keeps the name of the sprite it shows.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;

    public void SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
    }
}
