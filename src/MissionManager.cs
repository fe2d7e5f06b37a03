/*
 * Holds a static reference to itself, set in Awake, for other scripts.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public static MissionManager instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        
    }
}
