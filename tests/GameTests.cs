/*
 * Drives the game through a text-command host. Each test starts a Host, sends commands such as
 * "tap path", "wait seconds", "hold left seconds", "type path text", "key Escape" and "show", and
 * then checks scenes, on-screen text, PlayerPrefs, GameManager state and logged lines. Play holds
 * the shared steps: finding UI nodes under the main canvas, reading tips, playing a round to
 * Finish, stepping time until a condition holds, and checking that road pieces join. Tests that
 * change TJSDKBase.Instance.PayResult or point PlayerPrefs at a file restore them in finally
 * blocks, because that state outlives the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Scene = SceneManager.SceneName;

/// <summary>Jobs 1–14, each played through the example host with the commands a player types.</summary>
public class GameTests : SceneTest
{
    [Fact]
    public void StartUpShowsTitleAndKeepsItsPrefs()
    {
        // A new GUID name each run, so no prefs from an earlier run can be in the file.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        try
        {
            Host h = null;
            // h is assigned inside the lambda, so the started host can still be used after the log
            // has been captured.
            string log = Logged(() => h = Host.Start(1, file));
            Assert.Equal(Scene.Title, SceneManager.CurrentScene);
            Assert.Null(Play.At(h, "Splash"));
            Assert.True(PlayerPrefs.HasKey("Skin0"));
            Assert.Equal(1, PlayerPrefs.GetInt("FirstGame"));
            // Kept to compare with the value after the second launch, which must not change it.
            int day = PlayerPrefs.GetInt("DailyInit");
            Assert.True(day > 0);
            var music = AudioManager.Instance.GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            Assert.Same(AudioManager.Instance.AudioCp[3], music.clip);
            Assert.Contains("[SDK] ShowBanner", log);
            Assert.Contains("[SDK] TjminiCon.StartShow", log);
            Assert.Contains("Build = 1", log);
            Assert.Equal(MissionType.SingleCurve, GameManager.instance.CurrentMission);
            // Reads the number in front of "fps" in the show output; the range 58 to 61 allows for
            // rounding.
            Assert.InRange(int.Parse(Regex.Match(h.Run("show"), @"(\d+) fps").Groups[1].Value), 58, 61);

            // Launched again the same day: DailyInit stays; NoAD stops the ads; LevelCount 4 picks the coin mission.
            PlayerPrefs.SetInt("NoAD", 1);
            PlayerPrefs.SetInt("LevelCount", 4);
            log = Logged(() => h = Host.Start(1, file));
            Assert.Equal(day, PlayerPrefs.GetInt("DailyInit"));
            Assert.DoesNotContain("ShowBanner", log);
            Assert.DoesNotContain("StartShow", log);
            Assert.Null(Play.At(h, "Title/PushAd"));
            Assert.Equal(MissionType.SingleCoin, GameManager.instance.CurrentMission);
        }
        finally
        {
            // UseFile(null) leaves an empty in-memory dictionary and a null file, so later Save
            // calls write nothing and the temp file can be deleted.
            PlayerPrefs.UseFile(null);
            File.Delete(file);
        }
    }

    [Fact]
    public void VoiceButtonsSwitchMusicAndSoundOnTitleAndFinish()
    {
        var h = Host.Start(1);
        // The same checks run on Title and then on Finish; only Finish needs a played round first.
        foreach (var screen in new[] { "Title", "Finish" })
        {
            if (screen == "Finish")
                Play.ToFinish(h);
            h.Run("tap " + screen + "/VoiceOn");
            // Tapping VoiceOn mutes: the music volume reads 0, both switches turn false and the
            // MusicSwitch pref is saved as 0; VoiceOff undoes all three.
            Assert.Contains("music Music volume 0 ", h.Run("show"));
            Assert.False(AudioManager.MusicSwitch || AudioManager.SoundSwitch);
            Assert.Equal(0, PlayerPrefs.GetInt("MusicSwitch"));
            h.Run("tap " + screen + "/VoiceOff");
            Assert.Contains("music Music volume 1 ", h.Run("show"));
            Assert.True(AudioManager.MusicSwitch && AudioManager.SoundSwitch);
            Assert.Equal(1, PlayerPrefs.GetInt("SoundSwitch"));
        }
    }

    [Fact]
    public void StartLaysTheJoinedOpeningCountsScoreAndTeaches()
    {
        var h = Host.Start(1);
        var root = h.MapRoot.transform;
        h.Run("tap Title/StartBtn");
        // Lets the change from Title to Game finish before anything is read.
        h.Run("wait 0.5");
        Assert.Equal(Scene.Game, SceneManager.CurrentScene);
        // Ten pieces are laid at the start; the first is a straight stretched to 7 in y, followed
        // by two big curves.
        Assert.Equal(10, root.childCount);
        Assert.Equal(7, root.GetChild(0).localScale.y);
        Assert.Equal(new[] { RoadType.Straight, RoadType.BigCurve, RoadType.BigCurve },
            Enumerable.Range(0, 3).Select(i => root.GetChild(i).GetComponent<Road>().type));
        // From index 1 on, every piece must touch the one before it.
        Play.AssertJoined(root, 1);
        h.Run("wait 2");
        // The score after 2 s of driving is checked as a range, 18 to 22, rather than one exact
        // value.
        Assert.InRange(int.Parse(Play.Text(h, "Game/Score")), 18, 22);
        // Reads the blue channel of a Teach image: the side being taught drops below 0.5 while the
        // other stays at 1, first Left and then Right.
        Func<string, float> blue = path => Play.At(h, "Game/Teach/" + path).GetComponent<Image>().color.b;
        h.Run("wait 1.7");
        Assert.True(blue("Left") < 0.5f && blue("Right") == 1);
        h.Run("wait 1.8");
        Assert.True(blue("Left") == 1 && blue("Right") < 0.5f);
        h.Run("wait 0.8");
        // After 2.5 + 1.8 + 0.8 s of waiting the Teach panel has faded fully out.
        Assert.Equal(0, Play.At(h, "Game/Teach").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void HoldingLeftTakesTheFirstCurveAndLaysTheNextPiece()
    {
        var h = Host.Start(1);
        var root = h.MapRoot.transform;
        var cam = Camera.main.transform;
        h.Run("tap Title/StartBtn");
        h.Run("wait 0.5");
        // The camera starts at the origin, 10 units back, and by 3.2 s it follows the player's
        // height to within 0.1.
        Assert.Equal(new Vector3(0, 0, -10), cam.position);
        h.Run("wait 2.7");
        Assert.True(Math.Abs(cam.position.y - h.Player.transform.position.y) < 0.1f);
        var curve = root.GetChild(1).gameObject;
        // Timing found by driving: the first big curve turns left from y = 2.3.
        h.Run("hold left 0.35");
        // The left hold turns the car, so its z angle lies between 20 and 90 degrees.
        Assert.InRange(h.Player.transform.eulerAngles.z, 20, 90);
        h.Run("wait 1");
        Assert.True(h.Player.activeSelf);
        // Taking the curve sets its passTime to 2, lays two more pieces (10 to 12) and counts one
        // step of the curve mission set at start-up.
        Assert.Equal(2, curve.GetComponent<Road>().passTime);
        Assert.Equal(12, root.childCount);
        // Only the new pieces from index 10 are checked for joining.
        Play.AssertJoined(root, 10);
        Assert.Equal(1, GameManager.instance.MissionProgress);
        // Parked, so that no crash ends the run: the passed curve goes 20 s after it was passed.
        h.Player.GetComponent<PlayerCon>().gameStart = false;
        h.Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // The curve still exists after 19 s of waiting and is gone after 20.
        h.Run("wait 19");
        Assert.True(curve != null);
        h.Run("wait 1");
        Assert.True(curve == null);
    }

    [Fact]
    public void CoinIsPickedUpFloatsFadesAndGoes()
    {
        var h = Host.Start(1);
        h.Run("tap Title/StartBtn");
        h.Run("wait 0.5");
        // Switched to the coin mission so that the pickup also counts as mission progress.
        GameManager.instance.CurrentMission = MissionType.SingleCoin;
        // true includes inactive objects; the first coin's parent is switched on, because
        // Physics2D.Step only looks at live objects.
        var coin = h.MapRoot.GetComponentsInChildren<Coin>(true)[0];
        coin.transform.parent.gameObject.SetActive(true);
        float y = coin.transform.position.y;
        // Put on the coin, so the next physics step finds the two triggers overlapping.
        h.Player.transform.position = coin.transform.position;
        h.Run("wait 0.25");
        Assert.Equal(1, GameManager.instance.Coin);
        Assert.Equal("1", Play.Text(h, "Game/Coin"));
        Assert.Equal(1, GameManager.instance.MissionProgress);
        // After 0.25 s the coin has risen between 0.5 and 1.9 and is part-faded; 0.5 s later it is
        // gone.
        Assert.InRange(coin.transform.position.y - y, 0.5f, 1.9f);
        Assert.InRange(coin.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
        h.Run("wait 0.5");
        Assert.True(coin == null);
    }

    [Fact]
    public void CrashOffersOneReviveThenFinish()
    {
        var h = Host.Start(1);
        var pc = h.Player.GetComponent<PlayerCon>();
        h.Run("tap Title/StartBtn");
        // With no input the car crashes, and the game moves to Revive.
        Play.Until(() => SceneManager.CurrentScene == Scene.Revive);
        Assert.False(h.Player.activeSelf);
        // Waits for Revive to fade in, since taps are refused until then.
        h.Run("wait 0.3");
        Assert.Contains("[SDK] ShowIncent", Logged(() => h.Run("tap Revive/ReviveBtn")));
        Assert.Equal(Scene.Game, SceneManager.CurrentScene);
        Assert.True(h.Player.activeSelf);
        // Revived at the current road's revivePoint, to within 0.01, at low speed; 1.5 s later it
        // is above 0.7.
        Assert.True((h.Player.transform.position - pc.currentRoad.GetComponent<Road>().revivePoint.transform.position).magnitude < 0.01f);
        Assert.True(pc.runSpeed < 0.3f);
        h.Run("wait 1.5");
        Assert.True(h.Player.activeSelf && pc.runSpeed > 0.7f);
        // The second crash of the round leads straight to Finish, so only one revive is offered.
        Play.Until(() => SceneManager.CurrentScene != Scene.Game);
        Assert.Equal(Scene.Finish, SceneManager.CurrentScene);
        // Not tapped, Revive counts down 5 s and gives way to Finish.
        h.Run("wait 1");
        h.Run("tap Finish/AgainBtn");
        Play.Until(() => SceneManager.CurrentScene == Scene.Revive);
        // 4.8 s is short of the 5 s countdown and 5.6 s is past it, so Revive holds and then gives
        // way.
        h.Run("wait 4.8");
        Assert.Equal(Scene.Revive, SceneManager.CurrentScene);
        h.Run("wait 0.8");
        Assert.Equal(Scene.Finish, SceneManager.CurrentScene);
    }

    [Fact]
    public void FinishShowsScoresTakesTheDistanceMissionAndLeadsOn()
    {
        var h = Host.Start(1);
        // A record of 5, so that any real run beats it and becomes the new record.
        PlayerPrefs.SetInt("HighScore", 5);
        GameManager.instance.CurrentMission = MissionType.SingleDistance;
        string log = Logged(() => Play.ToFinish(h));
        int score = GameManager.instance.CurrentScore;
        Assert.True(score > 5);
        Assert.Equal(score.ToString(), Play.Text(h, "Finish/Score"));
        Assert.Equal("最高纪录  " + score, Play.Text(h, "Finish/HighScore"));
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(score, GameManager.instance.MissionProgress);
        // No interstitial on the first visit to Finish.
        Assert.DoesNotContain("[SDK] ShowInsert", log);
        // Each side screen opens from Finish and goes back to it; Shop closes with Back, the
        // others with Close.
        foreach (var screen in new[] { Scene.Shop, Scene.Mission, Scene.Redeem, Scene.Comment })
        {
            h.Run("tap Finish/" + screen + "Btn");
            h.Run("wait 0.3");
            Assert.Equal(screen, SceneManager.CurrentScene);
            h.Run(screen == Scene.Shop ? "tap Shop/Back" : "tap " + screen + "/Close");
            Assert.Equal(Scene.Finish, SceneManager.CurrentScene);
        }
        // Again: a lower score keeps the record, and the second visit shows the interstitial.
        PlayerPrefs.SetInt("HighScore", 999);
        log = Logged(() => Play.ToFinish(h));
        Assert.Equal(Scene.Finish, SceneManager.CurrentScene);
        Assert.Equal("最高纪录  999", Play.Text(h, "Finish/HighScore"));
        Assert.Contains("[SDK] ShowInsert", log);
        // Home leads back to Title once 1.2 s have passed.
        h.Run("tap Finish/HomeBtn");
        h.Run("wait 1.2");
        Assert.Equal(Scene.Title, SceneManager.CurrentScene);
    }

    [Fact]
    public void ShopSellsSkinsAndCoins()
    {
        var h = Host.Start(1);
        h.Run("tap Title/ShopBtn");
        h.Run("wait 0.3");
        // One row per skin, 13 in all; skin 0 is in use and has no Buy button.
        Assert.Equal(13, Play.At(h, "Shop/Cars").childCount);
        string screen = h.Run("show");
        Assert.Contains("Shop/Cars/0/Dot: 使用中", screen);
        Assert.DoesNotContain("[Shop/Cars/0/Buy]", screen);
        Assert.Contains("Shop/Cars/3/Skin: Skin3 (Locked)", screen);
        // With no coins, buying Skin3 only shows the tip and saves no Skin3 pref.
        Assert.Equal("您的金币不够～", Play.Tip(h, "tap Shop/Cars/3/Buy"));
        Assert.False(PlayerPrefs.HasKey("Skin3"));
        h.Run("wait 1.3");
        // After 1.3 s the ad button has been scaled away from one.
        Assert.NotEqual(Vector3.one, Play.At(h, "Shop/AdBtn").localScale);
        Assert.Equal("恭喜获得20金币", Play.Tip(h, "tap Shop/AdBtn"));
        Assert.Equal(20, GameManager.instance.Coin);
        // The purchase fails while PayResult is false; it is set true only around the successful
        // buy and reset in finally.
        Assert.Equal("购买失败", Play.Tip(h, "tap Shop/BuyCoins"));
        TJSDKBase.Instance.PayResult = true;
        try
        {
            Assert.Equal("购买成功", Play.Tip(h, "tap Shop/BuyCoins"));
        }
        finally
        {
            TJSDKBase.Instance.PayResult = false;
        }
        // The ad's 20 coins plus 800 from the purchase give 820.
        Assert.Equal("820", Play.Text(h, "Shop/Coin"));
        h.Run("tap Shop/Cars/3/Buy");
        // Buying Skin3 takes 820 to 720, so it costs 100, and the skin is put into use at once.
        Assert.Equal(720, GameManager.instance.Coin);
        Assert.Equal(3, GameManager.instance.CurrentSkin);
        screen = h.Run("show");
        Assert.Contains("Shop/Cars/3/Dot: 使用中", screen);
        Assert.Contains("Shop/Example: Skin3", screen);
        // Skin 0's Use shows again once the shop reopens (Car.cs keeps it hidden until then).
        Assert.DoesNotContain("[Shop/Cars/0/Use]", screen);
        h.Run("tap Shop/Back");
        h.Run("tap Title/ShopBtn");
        h.Run("wait 0.3");
        // Using skin 0 again moves the in-use dot back and brings back skin 3's Use button.
        h.Run("tap Shop/Cars/0/Use");
        Assert.Equal(0, GameManager.instance.CurrentSkin);
        screen = h.Run("show");
        Assert.Contains("[Shop/Cars/3/Use]", screen);
        Assert.Contains("Shop/Cars/0/Dot: 使用中", screen);
        h.Run("tap Shop/Back");
        Assert.Equal(Scene.Title, SceneManager.CurrentScene);
    }

    [Fact]
    public void MissionsGiveTheAwardSkipForCoinsAndClose()
    {
        var h = Host.Start(1);
        Play.ToFinish(h);
        // Set after the round and before the screen opens, so row 0 reads 1 of 1 and is complete.
        PlayerPrefs.SetInt("MissionProgress", 1);
        h.Run("tap Finish/MissionBtn");
        h.Run("wait 0.3");
        var rows = Play.At(h, "Mission/Missions");
        Assert.Equal(5, rows.childCount);
        string screen = h.Run("show");
        Assert.Contains("Mission/Missions/0/Complete/Num: 01", screen);
        Assert.Contains("Mission/Missions/0/Complete/Des: 单局游戏过弯数量达到1", screen);
        Assert.Contains("Mission/Missions/0/Complete/Prog: 1/1", screen);
        Assert.Contains("Mission/Missions/4/Locking/State: 未解锁", screen);
        // The award gives 20 coins, saves Mission0 as "finish", raises LevelCount to 1 and adds a
        // row, 5 to 6.
        h.Run("tap Mission/Missions/0/Complete/GetAward");
        Assert.Equal(20, GameManager.instance.Coin);
        Assert.Equal("finish", PlayerPrefs.GetString("Mission0"));
        Assert.Equal(1, GameManager.instance.LevelCount);
        Assert.Equal(6, rows.childCount);
        Assert.Equal("Unlock", Play.State(rows, 1));
        // 20 coins are not enough to skip; with the pref raised to 30 the skip leaves 0, so it
        // costs 30, and another row is added.
        Assert.Equal("金币不足", Play.Tip(h, "tap Mission/Missions/1/Unlock/Skip"));
        PlayerPrefs.SetInt("Coin", 30);
        h.Run("tap Mission/Missions/1/Unlock/Skip");
        Assert.Equal(0, GameManager.instance.Coin);
        Assert.Equal("hasskip", PlayerPrefs.GetString("Mission1"));
        Assert.Equal(7, rows.childCount);
        Assert.Equal("Unlock", Play.State(rows, 2));
        h.Run("tap Mission/Close");
        Assert.Equal(Scene.Finish, SceneManager.CurrentScene);
        // Again: the run counts the distance mission of row 2, the row the player is on.
        Play.ToFinish(h);
        Assert.True(GameManager.instance.CurrentScore > 0);
        Assert.Equal(GameManager.instance.CurrentScore, GameManager.instance.MissionProgress);
    }

    [Fact]
    public void RedeemCodeGivesCoinsAndSkinOnce()
    {
        var h = Host.Start(1);
        h.Run("tap Title/RedeemBtn");
        h.Run("wait 0.3");
        Assert.Equal("兑换码不能为空", Play.Tip(h, "tap Redeem/Confirm"));
        // The first code gives skin 6 and 50 coins; a second code of the same kind is refused.
        h.Run("type Redeem/Code AZJFC0001");
        Assert.Equal("恭喜您，获得了一个车子皮肤及50金币", Play.Tip(h, "tap Redeem/Confirm"));
        Assert.Equal(50, GameManager.instance.Coin);
        Assert.True(PlayerPrefs.HasKey("Skin6"));
        h.Run("type Redeem/Code AZJFC0002");
        Assert.Equal("已经使用过该类型的兑换码", Play.Tip(h, "tap Redeem/Confirm"));
        // A code with the wrong leading letter is refused and the coins stay at 50.
        h.Run("type Redeem/Code BZJFC0000");
        Assert.Equal("请输入正确的兑换码", Play.Tip(h, "tap Redeem/Confirm"));
        Assert.Equal(50, GameManager.instance.Coin);
        h.Run("tap Redeem/Close");
        Assert.Equal(Scene.Title, SceneManager.CurrentScene);
    }

    [Fact]
    public void CommentRatesAndPaysAfter600sOrOnTheNextTitle()
    {
        var h = Host.Start(1);
        h.Run("tap Title/CommentBtn");
        h.Run("wait 0.3");
        // Rating logs the SDK call, and the 100 coins come only once 600 s have passed: 599 s
        // gives none, 600.1 s gives them.
        Assert.Contains("[SDK] RateGame", Logged(() => h.Run("tap Comment/Rate")));
        h.Run("wait 599");
        Assert.Equal(0, GameManager.instance.Coin);
        h.Run("wait 1.1");
        Assert.Equal(100, GameManager.instance.Coin);
        // Closed at once, from Finish: the award comes with the next Title.
        h = Host.Start(1);
        Play.ToFinish(h);
        h.Run("tap Finish/CommentBtn");
        h.Run("wait 0.3");
        h.Run("tap Comment/Rate");
        h.Run("tap Comment/Close");
        Assert.Equal(0, GameManager.instance.Coin);
        h.Run("tap Finish/HomeBtn");
        h.Run("wait 1.2");
        Assert.Equal(100, GameManager.instance.Coin);
    }

    [Fact]
    public void NoAdHandlersAskBillingOnTitleAndFinish()
    {
        var h = Host.Start(1);
        // The button is hidden, so its handler is called directly.
        Assert.False(Play.At(h, "Title/NoAdBtn").gameObject.activeSelf);
        var title = Play.At(h, "Title").GetComponent<TitleScene>();
        // With PayResult false the purchase fails and NoAD stays 0.
        Assert.Equal("购买失败", Play.Tip(h, title.NoADBtnClick));
        Assert.Equal(0, PlayerPrefs.GetInt("NoAD"));
        TJSDKBase.Instance.PayResult = true;
        try
        {
            Assert.Equal("购买成功", Play.Tip(h, title.NoADBtnClick));
            // A short wait before the pref is read.
            h.Run("wait 0.1");
            Assert.Equal(1, PlayerPrefs.GetInt("NoAD"));
            // Once bought, the title ad is gone and a round to Finish starts no ad show.
            Assert.Null(Play.At(h, "Title/PushAd"));
            string log = Logged(() => Play.ToFinish(h));
            Assert.DoesNotContain("StartShow", log);
            Assert.Null(Play.At(h, "Finish/PushAd"));
            var finish = Play.At(h, "Finish").GetComponent<FinishScene>();
            Assert.Equal("购买成功", Play.Tip(h, finish.NoADBtnClick));
            // Buying again from Finish hides its button; with PayResult false the handler still
            // asks billing and shows failure.
            Assert.False(Play.At(h, "Finish/NoAdBtn").gameObject.activeSelf);
            TJSDKBase.Instance.PayResult = false;
            Assert.Equal("购买失败", Play.Tip(h, finish.NoADBtnClick));
        }
        finally
        {
            TJSDKBase.Instance.PayResult = false;
        }
    }

    [Fact]
    public void EscapeQuitsThroughTheSdk()
    {
        var h = Host.Start(1);
        // Escape logs the SDK quit, and Application.Quit in the stub only sets
        // EngineHost.QuitRequested, which is what is checked.
        Assert.Contains("[SDK] QuitGame", Logged(() => h.Run("key Escape")));
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void TapsWaitForScreenChangesAndFadeIns()
    {
        var h = Host.Start(1);
        h.Run("tap Title/ShopBtn");
        // A tap while the new screen fades in is refused with a message; 0.25 s later it goes
        // through.
        Assert.Contains("Shop has not faded in", h.Run("tap Shop/Back"));
        h.Run("wait 0.25");
        h.Run("tap Shop/Back");
        Assert.Equal(Scene.Title, SceneManager.CurrentScene);
        h.Run("tap Title/StartBtn");
        // During the change to Game every tap is blocked; after 1.2 s show no longer reports it.
        Assert.Contains("a screen change blocks clicks", h.Run("tap Title/ShopBtn"));
        h.Run("wait 1.2");
        Assert.Equal(Scene.Game, SceneManager.CurrentScene);
        Assert.DoesNotContain("blocks clicks", h.Run("show"));
    }
}

/// <summary>Steps and readings that several tests share.</summary>
public static class Play
{
    /// <summary>
    /// The path is taken below the main canvas; tests that check Null use it to show a node is
    /// absent.
    /// </summary>
    public static Transform At(Host h, string path) => h.MainCanvas.transform.Find(path);

    public static string Text(Host h, string path) => At(h, path).GetComponent<Text>().text;

    /// <summary>Runs a round from Title (or again from Finish) into the first curve's wall and skips the revive.</summary>
    public static void ToFinish(Host h)
    {
        // Starts from Title or, after a round, from Finish with Again.
        h.Run(SceneManager.CurrentScene == Scene.Title ? "tap Title/StartBtn" : "tap Finish/AgainBtn");
        // Tries Skip until the host stops answering "refused", with 0.1 s stepped between tries;
        // the tap itself is done inside the condition.
        Until(() => !h.Run("tap Revive/Skip").StartsWith("refused"));
        // Gives the move from Revive to Finish time to finish.
        h.Run("wait 1.2");
    }

    /// <summary>Steps a tenth of a second at a time, for up to 20 s, until the condition holds.</summary>
    public static void Until(Func<bool> done)
    {
        // 200 steps of 0.1 s make 20 s; if the condition never holds, this returns without failing
        // and the caller's assertions decide.
        for (int i = 0; i < 200 && !done(); i++)
            EngineHost.Run(0.1f);
    }

    /// <summary>The tip that the command shows, or "" when it shows none.</summary>
    public static string Tip(Host h, Action act)
    {
        // The tip's text is on its second child; it is cleared first so that an earlier tip does
        // not count, leaving "" when none is shown.
        var text = At(h, "Tip").GetChild(1).GetComponent<Text>();
        text.text = "";
        act();
        return text.text;
    }

    public static string Tip(Host h, string command) => Tip(h, () => h.Run(command));

    /// <summary>The name of the state panel a mission row shows.</summary>
    public static string State(Transform rows, int row)
    {
        var r = rows.GetChild(row);
        // Single throws unless exactly one state panel of the row is active.
        return Enumerable.Range(0, r.childCount).Select(r.GetChild).Single(c => c.gameObject.activeSelf).name;
    }

    /// <summary>
    /// true includes inactive pieces; only colliders named CreatePoint are taken.
    /// </summary>
    public static Transform[] CreatePoints(Transform piece) =>
        piece.GetComponentsInChildren<BoxCollider2D>(true).Where(b => b.name == "CreatePoint").Select(b => b.transform).ToArray();

    /// <summary>The middles of both faces of a piece's create-point triggers; the outer ones lie on its open ends.</summary>
    public static Vector3[] Faces(Transform piece) =>
        piece.GetComponentsInChildren<BoxCollider2D>(true).Where(b => b.name == "CreatePoint")
            .SelectMany(b => new[] { -0.5f, 0.5f }.Select(s => b.transform.TransformPoint(new Vector3(s * b.size.x, 0)))).ToArray();

    /// <summary>Each piece from index from on touches the one before it.</summary>
    public static void AssertJoined(Transform root, int from)
    {
        for (int i = from; i < root.childCount; i++)
        {
            Transform a = root.GetChild(i - 1), b = root.GetChild(i);
            // The gap is the smallest distance between any face of the earlier piece and any face
            // of this one; it must be under 0.05.
            float gap = Faces(a).Min(p => Faces(b).Min(q => (p - q).magnitude));
            Assert.True(gap < 0.05f, $"piece {i} {b.GetComponent<Road>().type}@{b.eulerAngles.z} is {gap} from {a.GetComponent<Road>().type}@{a.eulerAngles.z}");
        }
    }
}
