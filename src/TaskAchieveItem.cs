/*
 * Empty MonoBehaviour whose Start and Update do nothing when attached.
 */
using UnityEngine;

public class TaskAchieveItem : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {

    }
}
