/*
 * Init loads the GameSettings asset named by name from Resources into mGameSettings, which stays
 * null until then or if none loads.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class DataManager
{
    public static GameSettings mGameSettings;
    public static List<string[]> List_GameData = new List<string[]>();
    public static string Path = "Assets/Resources";
    public static string name="GameSettings";
    public static void Init()
    {
        mGameSettings = Resources.Load(name, typeof(GameSettings)) as GameSettings;
    }
}
