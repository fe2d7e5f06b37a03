/*
 * ScriptableObject asset holding the FPS and localization switches, the chosen language and
 * per-level knife count, difficulty and boss data.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSettings : ScriptableObject {

    public bool ShowFPS;
    public bool Localization;
    public LanguageManager.LanguageType LanguageType;

    public List<LvData> LvDataList;



    [System.Serializable]
    public class LvData {
        public int KnifeCount;
        public int Difficulty;
        public bool IsBoss;
    }
}
