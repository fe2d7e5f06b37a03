/*
 * Checks how LanguageManager picks and loads a language at start-up, how LanguageCtrl writes its
 * row into a Text, text-to-row lookup, and the helpers that add or remove LanguageCtrl across a
 * hierarchy. xUnit builds the class once per test, so the field initializers capture each static
 * the tests touch and Dispose puts it back. InitWith drives Init through a fresh settings asset
 * and the LANG variable, then returns the chosen Type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using L = LanguageManager.LanguageType;

public class LocalizationTests : SceneTest
{
    /// <summary>
    /// Initializers run before the constructor, so these capture the values before the test's
    /// settings are swapped in.
    /// </summary>
    readonly GameSettings oldSettings = DataManager.mGameSettings;
    readonly L oldType = LanguageManager.type;
    readonly string[][] oldArray = LanguageManager.Array;
    readonly Action<GameManager.DataType> oldDataEvent = GameManager.CheckDataEvent;
    readonly string oldLang = Environment.GetEnvironmentVariable("LANG");
    readonly GameSettings settings;

    public LocalizationTests()
    {
        settings = ScriptableObject.CreateInstance<GameSettings>();
        DataManager.mGameSettings = settings;
    }

    public override void Dispose()
    {
        base.Dispose();
        DataManager.mGameSettings = oldSettings;
        LanguageManager.type = oldType;
        LanguageManager.Array = oldArray;
        // Handlers added during a test are dropped, not restored.
        LanguageManager.ChangeLanguage = null;
        GameManager.CheckDataEvent = oldDataEvent;
        Environment.SetEnvironmentVariable("LANG", oldLang);
    }

    L InitWith(bool on, L type, string lang)
    {
        settings.Localization = on;
        settings.LanguageType = type;
        Environment.SetEnvironmentVariable("LANG", lang);
        LanguageManager.Init();
        return LanguageManager.Type;
    }

    [Fact]
    public void InitLoadsLanguageAndPicksIt()
    {
        LanguageManager.Array = null;
        InitWith(false, L.英语, "en_US.UTF-8");
        Assert.Null(LanguageManager.Array);
        // A fixed type wins over LANG, and index 1 of row 1 in the loaded table reads Shop.
        Assert.Equal(L.英语, InitWith(true, L.英语, "zh_CN.UTF-8"));
        Assert.Equal("Shop", LanguageManager.Array[1][1]);
        // With L.自适配 the locale decides: zh_CN gives L.中文, en_US gives L.英语, and an unmatched
        // locale such as fr_FR also gives L.中文.
        Assert.Equal(L.中文, InitWith(true, L.自适配, "zh_CN.UTF-8"));
        Assert.Equal(L.英语, InitWith(true, L.自适配, "en_US.UTF-8"));
        Assert.Equal(L.中文, InitWith(true, L.自适配, "fr_FR.UTF-8"));
    }

    [Fact]
    public void LanguageCtrlShowsItsRowInTheLanguage()
    {
        GameObject go = new GameObject("label");
        // The label is kept inactive so LanguageCtrl acts only when enabled, after the settings
        // are in place.
        go.SetActive(false);
        Text text = go.AddComponent<Text>();
        go.AddComponent<LanguageCtrl>().ID = 1;
        // With localization off the label keeps its text.
        LanguageManager.Array = null;
        InitWith(false, L.中文, "C");
        text.text = "label";
        Assert.Empty(Logged(() => go.SetActive(true)));
        Assert.Equal("label", text.text);
        go.SetActive(false);
        InitWith(true, L.中文, "C");
        go.SetActive(true);
        Assert.Equal("商店", text.text);
        // An active label follows a Type change at once. An inactive one keeps its text until it
        // is enabled again.
        LanguageManager.Type = L.英语;
        Assert.Equal("Shop", text.text);
        go.SetActive(false);
        LanguageManager.Type = L.中文;
        Assert.Equal("Shop", text.text);
        go.SetActive(true);
        Assert.Equal("商店", text.text);
    }

    [Fact]
    public void GetTextIdFindsRowOrLogsMiss()
    {
        InitWith(true, L.中文, "C");
        Assert.Equal(1, LanguageManager.GetTextID("商店"));
        string log = Logged(() => Assert.Equal(-1, LanguageManager.GetTextID("")));
        Assert.Contains("本地化索引匹配错误：", log);
    }

    [Fact]
    public void CheckAndRemoveLanguageCtrl()
    {
        GameObject root = new GameObject("root");
        LanguageManager manager = root.AddComponent<LanguageManager>();
        Text Child(string s)
        {
            GameObject c = new GameObject(s);
            c.transform.SetParent(root.transform);
            Text t = c.AddComponent<Text>();
            t.text = s;
            return t;
        }
        // There is one label per case: a matched row, digits, a ShowGameData label and an unknown
        // word. The inactive shop label shows that inactive children are covered.
        Text shop = Child("商店"), number = Child("123"), data = Child("开始"), unknown = Child("无");
        data.gameObject.AddComponent<ShowGameData>();
        shop.gameObject.SetActive(false);
        string log = Logged(manager.CheckLanguageCtrl);
        Assert.Equal(1, shop.GetComponent<LanguageCtrl>().ID);
        // Unmatched text still gets a LanguageCtrl, with ID -1 and a logged miss. The digits and
        // ShowGameData labels get none.
        Assert.Equal(-1, unknown.GetComponent<LanguageCtrl>().ID);
        Assert.Null(number.GetComponent<LanguageCtrl>());
        Assert.Null(data.GetComponent<LanguageCtrl>());
        Assert.Contains("本地化索引匹配错误：无", log);
        log = Logged(manager.RemoveLanguageCtrl);
        Assert.Null(shop.GetComponent<LanguageCtrl>());
        Assert.Null(unknown.GetComponent<LanguageCtrl>());
        Assert.Contains("移除本地化", log);
    }
}
