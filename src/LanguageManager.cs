/*
 * Loads a tab-separated table from the Language resource into Array, one row per line and one
 * column per language, and chooses which column labels read. Init runs only when settings enable
 * localization; it fills Array, then sets Type, whose setter raises ChangeLanguage so subscribed
 * LanguageCtrl labels re-read their cell. LanguageID is the enum position, so 中文 reads column 0
 * and 英语 column 1. CheckLanguageCtrl and RemoveLanguageCtrl attach or strip LanguageCtrl on child
 * labels, matching each label's current text against column 0 to choose its row.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 本地化管理器
/// </summary>
public class LanguageManager : MonoBehaviour
{

    public enum LanguageType {//语言类型
        中文,
        英语,
        自适配,
    };

    /// <summary>
    /// Writing this field directly skips the property setter, so ChangeLanguage is not raised and
    /// labels keep their old text.
    /// </summary>
    public static LanguageType type;

    public static LanguageType Type//语言类型
    {

        get { return type; }

        set {
            type=value;
            if(ChangeLanguage != null)
            {
                ChangeLanguage ();
            }
        }
    }
    public static int LanguageID {
        get{ return ( int ) Type;}
    }

    public static string[][] Array;

    public static Action ChangeLanguage;//事件委托

    public static void Init()
    {
        // When localization is off, Array stays null and LanguageCtrl labels keep their text.
        if (!DataManager.mGameSettings.Localization)return;

        LoadTextAsset();
        CheckLanguage();
    }
    private static void LoadTextAsset()
    {
        TextAsset asset=Resources.Load("Language") as TextAsset;
        // Rows are split on '\n'; a '\r' left by CRLF line endings is trimmed from each row below.
        string[] allRows = asset.text.Split('\n');

        Array=new string[allRows.Length][];

        for(int i = 0;i < allRows.Length;i++)
        {
            // Escaped "\n" sequences in a cell become real line breaks before the row is split
            // into its tab-separated columns.
            Array[i]=allRows[i].TrimEnd('\r').Replace("\\n", "\n").Split('\t');
        }
    }
    private static void CheckLanguage ()
    {

        if (DataManager.mGameSettings.LanguageType != LanguageType.自适配) {
            Type = DataManager.mGameSettings.LanguageType;
        } else {
            // In auto mode the three Chinese system languages map to 中文, English maps to 英语, and
            // any other language falls back to 中文.
            switch (Application.systemLanguage) {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                Type = LanguageType.中文;
                break;
            case SystemLanguage.English:
                Type = LanguageType.英语;
                break;
            default:
                Type = LanguageType.中文;
                break;
            }

        }
    }

    /// <summary>
    /// 匹配本地化文件中的序号
    /// </summary>
    public static int GetTextID( string _str)
    {
        // With duplicate keys the first matching row wins; no match returns -1, which LanguageCtrl
        // treats as leaving the label unchanged.
        for(int i = 0;i < Array.GetLength(0) - 1;i++)
        {
            if(_str == Array[i] [0])
            {
                return i;
            }
        }

        Debug.Log("本地化索引匹配错误：" + _str);
        return -1;
    }

    public void CheckLanguageCtrl()
    {

        Debug.Log("----------初始化本地化设置----------");

        // Reloads the table itself so this does not depend on Init having run.
        LoadTextAsset ();

        Text[] texts = GetComponentsInChildren<Text>(true);
        foreach(Text t in texts) {
            if(t.gameObject.GetComponent<ShowGameData>() != null)continue;
            int _result;
            // Labels with a ShowGameData component or purely integer text are skipped, so they
            // never get a LanguageCtrl.
            if(int.TryParse(t.text, out _result))continue;//数值只做种子对照使用

            if(t.gameObject.GetComponent<LanguageCtrl>() == null) {
                t.gameObject.AddComponent<LanguageCtrl>();
            }
            // A LanguageCtrl already on the label has its ID recomputed from the label's current
            // text.
            LanguageCtrl _ctrl = t.gameObject.GetComponent<LanguageCtrl>();
            _ctrl.ID = LanguageManager.GetTextID(_ctrl.gameObject.GetComponent<Text>().text);
        }

        Debug.Log("----------本地化设置结束----------");
    }

    public void RemoveLanguageCtrl()
    {
        //移除脚本
        Text[] texts = GetComponentsInChildren<Text>(true);
        foreach(Text t in texts) {
            LanguageCtrl _ctrl = t.gameObject.GetComponent<LanguageCtrl>();
            if(_ctrl != null) {
                DestroyImmediate(_ctrl);
            }
        }
        Debug.Log("移除本地化");
    }
}
