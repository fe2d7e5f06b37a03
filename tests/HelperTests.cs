/*
 * Runs the game's helpers in a live engine scene: an insertion-ordered dictionary, angle, distance
 * and time utilities, one-component transform and colour setters, resource callbacks, car row
 * parsing, wheel spin, rising tips, screen fitting and audio. Timed behaviour is checked between
 * engine advances, one frame per EngineHost.Step or a span of seconds per EngineHost.Run. Each
 * test resets or clears the statics it changes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : SceneTest
{
    /// <summary>
    /// Empty component whose only use is to give the delayed-action coroutine a MonoBehaviour to
    /// run on.
    /// </summary>
    class Host : MonoBehaviour
    {
    }

    /// <summary>
    /// Compares by the length of the difference, under 1e-3, because rotated transforms carry float
    /// noise that exact equality would reject.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, actual.ToString());
    }

    static void Steps(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step();
        }
    }

    [Fact]
    public void DictionaryExKeepsInsertionOrder()
    {
        // mList keeps keys in first-insertion order. Setting "c" through the indexer appends it.
        // Resetting "a" to 4 changes its value without moving or repeating it. Remove and Clear
        // update both the list and the dictionary.
        DictionaryEx<string, int> d = new DictionaryEx<string, int>();
        d.Add("a", 1);
        d.Add("b", 2);
        d["c"] = 3;
        d["a"] = 4;
        Assert.Equal(new[] { "a", "b", "c" }, d.mList);
        Assert.Equal(4, d["a"]);
        d.Remove("b");
        Assert.Equal(new[] { "a", "c" }, d.mList);
        Assert.False(d.ContainsKey("b"));
        d.Clear();
        Assert.Empty(d.mList);
        Assert.Empty(d);
    }

    [Fact]
    public void MyFunctionAnglesDistanceAndTiming()
    {
        // Angles use only x and y, so a z of 9 still gives 45. The vector (1,-1) is -45 in the
        // ±180 range and 315 in the 0–360 range. Distance is planar too: dx 3 and dy 4 give 5, and
        // the z gap of 12 is ignored.
        Assert.Equal(45f, MyFunction.Angle180(new Vector3(1, 1, 9)), 2);
        Assert.Equal(-45f, MyFunction.Angle180(new Vector3(1, -1, 0)), 2);
        Assert.Equal(315f, MyFunction.Angle360(new Vector3(1, -1, 0)), 2);
        Assert.Equal(5f, MyFunction.Distance(new Vector3(0, 0, 5), new Vector3(3, 4, -7)), 4);
        Assert.Equal(1577836800, MyFunction.ConvertDateTimeInt(DateTimeOffset.FromUnixTimeSeconds(1577836800).LocalDateTime));
        bool ran = false;
        string log = Logged(() => MyFunction.PrintActionTime(() => ran = true));
        Assert.True(ran && double.TryParse(log.Trim(), out double ms) && ms >= 0, log);
        bool done = false;
        // With a 0.5 s delay, the action has not run at 0.4 s and has run by 0.6 s.
        new GameObject("host").AddComponent<Host>().StartCoroutine(MyFunction.DelayDo(() => done = true, 0.5f));
        EngineHost.Run(0.4f);
        Assert.False(done);
        EngineHost.Run(0.2f);
        Assert.True(done);
    }

    [Fact]
    public void DateSettingSetsOneComponent()
    {
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(10, 0, 0);
        parent.eulerAngles = new Vector3(0, 0, 90);
        Transform child = new GameObject("child").transform;
        child.SetParent(parent, false);
        child.localPosition = new Vector3(1, 0, 0);
        // The parent sits at x 10 and is turned 90°, so local (a,b) maps to world (10-b, a), and
        // local (1,0,0) sits at world (10,1,0). SetPositionX changes only world x, giving (5,1,0),
        // which is local (1,5,0).
        child.SetPositionX(5);
        Near(new Vector3(5, 1, 0), child.position);
        // Only local y changes: local (1,3,0) maps to world (10-3, 1, 0) = (7,1,0).
        child.SetLocalPositionY(3);
        Near(new Vector3(1, 3, 0), child.localPosition);
        Near(new Vector3(7, 1, 0), child.position);
        child.SetLocalScaleY(2);
        Near(new Vector3(1, 2, 1), child.localScale);
        // A world z of 30 under a parent at 90 leaves a local z of -60, which is reported as 300.
        child.SetEulerAnglesZ(30);
        Assert.Equal(30f, child.eulerAngles.z, 2);
        Assert.Equal(300f, child.localEulerAngles.z, 2);
        Image image = child.gameObject.AddComponent<Image>();
        image.color = new Color(1, 0, 0, 1);
        image.SetImageA(0.5f);
        Assert.Equal(new Color(1, 0, 0, 0.5f), image.color);
        Text text = new GameObject("text").AddComponent<Text>();
        text.color = new Color(0, 1, 0, 1);
        text.SetTextA(0.25f);
        Assert.Equal(new Color(0, 1, 0, 0.25f), text.color);
    }

    [Fact]
    public void ResourceManagerCallsBackOnlyOnLoad()
    {
        object[] got = null;
        // The callback runs before LoadRes returns. The "missions" asset comes first and is a text
        // asset whose header starts with ID and a tab.
        ResourceManager.LoadRes("missions", a => got = a);
        Assert.StartsWith("ID\t", Assert.IsType<TextAsset>(got[0]).text);
        bool called = false;
        // An unknown name, and a GameObject request for a text asset, both leave their callbacks
        // uncalled.
        ResourceManager.LoadRes("none", a => called = true);
        ResourceManager.LoadGameObject("missions", g => called = true);
        Assert.False(called);
    }

    [Fact]
    public void CarItemParsesDesccontrol()
    {
        CarItem car = new CarItem(7, "car", 1, 0, 0, 0, "op", "ignored", 0m, 0, "35%", 0, 0, "path", 0, 0);
        Assert.Equal(0.35f, car.driftcontrol, 4);
        Assert.Equal("Car/7", car.SpritePath);
    }

    [Fact]
    public void CarWheelTurnsAboutLocalX()
    {
        GameObject go = new GameObject("wheel");
        go.transform.localEulerAngles = new Vector3(0, 90, 0);
        CarWheel wheel = go.AddComponent<CarWheel>();
        wheel.StartTurn();
        // Starting from local x 0, 30 frames reach 27, which is 0.9° per frame about local x,
        // while y stays 90. StopTurn then holds the angle.
        Steps(30);
        Near(new Vector3(27, 90, 0), go.transform.localEulerAngles);
        wheel.StopTurn();
        Steps(10);
        Near(new Vector3(27, 90, 0), go.transform.localEulerAngles);
        // Speed 2 doubles the rate: 10 frames at 1.8 each take 27 to 45.
        wheel.UpdateSpeed(2);
        wheel.StartTurn();
        Steps(10);
        Near(new Vector3(45, 90, 0), go.transform.localEulerAngles);
    }

    [Fact]
    public void TipManagerShowsRisingTipThenDestroysIt()
    {
        TipManager oldIns = TipManager.ins;
        TipManager tips = new GameObject("tips").AddComponent<TipManager>();
        tips.tipManeger = new GameObject("tip");
        GameObject label = new GameObject("label");
        label.transform.SetParent(tips.tipManeger.transform);
        label.AddComponent<Text>();
        tips.ShowText("hi");
        Transform tip = tips.transform.GetChild(0);
        Assert.Equal("hi", tip.GetComponentInChildren<Text>().text);
        EngineHost.Run(0.5f);
        Assert.InRange(tip.localPosition.y, 1f, 99f);
        EngineHost.Run(0.6f);
        // Unity's overloaded == treats a destroyed object as null, which Assert.Null would not.
        Assert.True(tip == null);
        Assert.Equal(0, tips.transform.childCount);
        TipManager.ins = oldIns;
    }

    [Fact]
    public void FitScreenScalesTheWiderSide()
    {
        // Each call adds a fresh FitScreen and steps one frame so it applies its scale: a width of
        // 720 leaves 1, 360 doubles x and 1440 doubles y.
        Vector3 Fit(int width)
        {
            FitScreen.Width = width;
            GameObject go = new GameObject("fit");
            go.AddComponent<FitScreen>();
            EngineHost.Step();
            return go.transform.localScale;
        }
        try
        {
            Near(Vector3.one, Fit(720));
            Near(new Vector3(2, 1, 1), Fit(360));
            Near(new Vector3(1, 2, 1), Fit(1440));
        }
        finally
        {
            // Width is static, so it is set back even when an assertion throws.
            FitScreen.Width = 720;
        }
    }

    [Fact]
    public void AudioManagerPlaysStopsAndSwitches()
    {
        // The static pools may hold sources of earlier tests' destroyed objects.
        foreach (string pool in new[] { "List_SoundAS", "List_MusicAS" })
        {
            ((List<AudioSource>)typeof(AudioManager).GetField(pool, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
        GameObject go = new GameObject("audio");
        // The object starts inactive, so AudioCp is filled before the manager's enable-time code
        // runs. Activating it then loops clip 3 as music.
        go.SetActive(false);
        AudioManager audio = go.AddComponent<AudioManager>();
        // Mono clips run at 1000 samples per second, so c2 lasts 0.5 s.
        AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        audio.AudioCp = new[] { Clip("c0", 1), Clip("c1", 1), Clip("c2", 0.5f), Clip("music", 10) };
        go.SetActive(true);
        Assert.Contains(go.GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.loop && s.clip == audio.AudioCp[3]);
        AudioManager.PlaySound(1);
        Assert.True(AudioManager.IsPlaying && AudioManager.IsPlayingClip(1));
        Assert.False(AudioManager.IsPlayingClip(2));
        AudioManager.Stop(1);
        Assert.False(AudioManager.IsPlaying || AudioManager.IsPlayingClip(1));
        AudioManager.PlaySound(e_PlaySoundType.Click);
        // The Click sound plays clip 2, which is still playing at 0.4 s and has finished by 0.6 s.
        EngineHost.Run(0.4f);
        Assert.True(AudioManager.IsPlayingClip(2));
        EngineHost.Run(0.2f);
        Assert.False(AudioManager.IsPlaying);
        AudioManager.Switch = false;
        Assert.Equal((0f, 0), (AudioListener.volume, PlayerPrefs.GetInt("AudioSwitch")));
    }
}
