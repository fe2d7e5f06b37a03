using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton set in Awake that returns sprites by index from two lists filled in the inspector; an
/// index out of range throws from the list indexer.
/// </summary>
public class SpriteManager : MonoBehaviour
{
    public static SpriteManager instance;

    public List<Sprite> spriteList;
    public List<Sprite> lightList;

    private void Awake()
    {
        instance = this;
    }

    public Sprite LoadSprite(int index)
    {
        return spriteList[index];
    }
    public Sprite LoadLight(int index)
    {
        return lightList[index];
    }
}
