/*
 * Drives real game flows through Host, which launches the game and runs text commands such as tap,
 * wait and type, together with the Play helpers, then checks the rules against the live map,
 * panels and PlayerPrefs. Map tests seed UnityEngine.Random before each round so piece picks
 * repeat. They set GameManager.instance.CurrentScore to choose a band, call CreateNewRoad many
 * times and inspect only the children laid after a saved index. Rates are checked as counts over
 * many trials inside a range, not as exact values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: map joins and bands, holes, mission rows, redeem codes, revive poses.</summary>
public class RuleTests : SceneTest
{
    static readonly RoadType[] Kinds = { RoadType.Straight, RoadType.SmallCurve, RoadType.BigCurve, RoadType.Cross };

    /// <summary>A fresh launch with Game open and the car hidden, so nothing crashes while pieces are laid.</summary>
    static Host InGame()
    {
        var h = Host.Start(1);
        h.Run("tap Title/StartBtn");
        h.Run("wait 0.5");
        h.Player.SetActive(false);
        return h;
    }

    [Fact]
    public void MapJoinsEveryPieceAndLaysOnlyItsScoreBandsTypes()
    {
        var root = InGame().MapRoot.transform;
        // Each band must show the type named here, the one that opens or closes at its edge.
        foreach (var (score, shows) in new[] { (0, RoadType.Straight), (19, RoadType.BigCurve), (20, RoadType.SmallCurve), (99, RoadType.SmallCurve),
            (100, RoadType.Cross), (1799, RoadType.BigCurve), (1800, RoadType.SmallCurve) })
        {
            var seen = new HashSet<RoadType>();
            foreach (int seed in new[] { 1, 2, 3 })
            {
                UnityEngine.Random.InitState(seed);
                GameManager.instance.CurrentScore = score;
                // Children from this index on are this round's pieces; pieces from earlier rounds
                // stay in the root.
                int from = root.childCount;
                for (int i = 0; i < 70; i++)
                    MapManager.instance.CreateNewRoad();
                EngineHost.Step();
                Play.AssertJoined(root, from);
                for (int i = from; i < root.childCount; i++)
                    seen.Add(root.GetChild(i).GetComponent<Road>().type);
            }
            // Small curves from 20, crossings from 100, big curves below 1800.
            var allowed = Kinds.Where(t => (t != RoadType.SmallCurve || score >= 20) && (t != RoadType.Cross || score >= 100) && (t != RoadType.BigCurve || score < 1800));
            // Every kind seen must be allowed, and the 210 pieces over three seeds must include
            // the edge kind. At 19 only straights and big curves are allowed; 20 adds small
            // curves, 100 adds crossings and 1800 drops big curves.
            Assert.Subset(new HashSet<RoadType>(allowed), seen);
            Assert.Contains(shows, seen);
        }
    }

    [Fact]
    public void MapRerollsATurnTheLastPieceCannotTake()
    {
        var root = InGame().MapRoot.transform;
        GameManager.instance.CurrentScore = 150;
        // Each case gives a prefab index for the last piece, its z rotation and the kinds the next
        // piece must not be.
        var cases = new (int prefab, float z, RoadType[] refused)[]
        {
            (1, 180, new[] { RoadType.SmallCurve, RoadType.BigCurve }),
            (2, 180, new[] { RoadType.SmallCurve, RoadType.BigCurve }),
            (3, 90, new[] { RoadType.Cross }),
            (0, 270, new[] { RoadType.Cross }),
        };
        foreach (var (prefab, z, refused) in cases)
        {
            for (int seed = 1; seed <= 5; seed++)
            {
                UnityEngine.Random.InitState(seed);
                var last = UnityEngine.Object.Instantiate(MapManager.instance.roads[prefab], root);
                last.transform.rotation = Quaternion.Euler(0, 0, z);
                MapManager.instance.CreateNewRoad();
                EngineHost.Step();
                // Exactly one piece follows the placed one, and AssertJoined from the last index
                // checks only that new piece against it.
                Assert.Equal(last.transform.GetSiblingIndex() + 2, root.childCount);
                Play.AssertJoined(root, root.childCount - 1);
                Assert.DoesNotContain(root.GetChild(root.childCount - 1).GetComponent<Road>().type, refused);
            }
        }
    }

    [Fact]
    public void StraightsGetHolesFrom600AtTheirBandsRate()
    {
        var h = Host.Start(1);
        Play.ToFinish(h);
        var bin = new GameObject("Straights");
        foreach (var (score, min, max) in new[] { (599, 0, 0), (600, 20, 60), (1800, 140, 180) })
        {
            GameManager.instance.CurrentScore = score;
            // Each straight decides its hole when activated. Over 200 trials there must be none at
            // 599, 20–60 at 600 and 140–180 at 1800.
            int holes = Enumerable.Range(0, 200).Count(_ =>
            {
                var straight = UnityEngine.Object.Instantiate(MapManager.instance.roads[0], bin.transform);
                straight.SetActive(true);
                return straight.GetComponent<Road>().hole.activeSelf;
            });
            Assert.InRange(holes, min, max);
        }
        // All trial straights sit under one object, so a single Destroy removes them.
        UnityEngine.Object.Destroy(bin);
        // The last run scored 1800, yet a new run starts at 0: its start straight must get no hole.
        h.Run("tap Finish/AgainBtn");
        h.Run("wait 0.6");
        // This is read right after the restart, before the score is raised to 1800 again.
        bool startHole = h.MapRoot.transform.GetChild(0).GetComponent<Road>().hole.activeSelf;
        // Straights that the map lays at 1800 get holes at that band's 80 % too.
        GameManager.instance.CurrentScore = 1800;
        var root = h.MapRoot.transform;
        int from = root.childCount;
        for (int i = 0; i < 1500; i++)
            MapManager.instance.CreateNewRoad();
        // Only straights count: among the pieces laid after the saved index, the share with an
        // active hole must fall in 0.7–0.9.
        var laid = Enumerable.Range(from, root.childCount - from).Select(i => root.GetChild(i).GetComponent<Road>()).Where(r => r.type == RoadType.Straight).ToList();
        Assert.InRange(laid.Count(r => r.hole.activeSelf) / (double)laid.Count, 0.7, 0.9);
        Assert.False(startHole);
    }

    [Fact]
    public void MissionRowsShowTheirSavedState()
    {
        var h = Host.Start(1);
        Play.ToFinish(h);
        PlayerPrefs.SetString("Mission0", "finish");
        PlayerPrefs.SetString("Mission1", "hasskip");
        PlayerPrefs.SetInt("LevelCount", 2);
        // Row 2 is the distance mission with target 100.
        foreach (var (progress, state) in new[] { (99, "Unlock"), (100, "Complete") })
        {
            PlayerPrefs.SetInt("MissionProgress", progress);
            h.Run("tap Finish/MissionBtn");
            h.Run("wait 0.3");
            var rows = Play.At(h, "Mission/Missions");
            // Rows 0 and 1 show finish and hasskip as Finish and HasSkip. Progress 99 leaves row 2
            // Unlock and 100 makes it Complete, and the later rows stay Locking. The panel is
            // closed each round so it opens anew.
            Assert.Equal(new[] { "Finish", "HasSkip", state, "Locking", "Locking", "Locking", "Locking" },
                Enumerable.Range(0, rows.childCount).Select(i => Play.State(rows, i)));
            h.Run("tap Mission/Close");
        }
    }

    [Fact]
    public void RedeemTakesEachKindOnceAndRefusesBadDigits()
    {
        var h = Host.Start(1);
        h.Run("tap Title/RedeemBtn");
        h.Run("wait 0.3");
        foreach (var (code, skin) in new[] { ("BZJFC0001", 11), ("CZJFC9999", 12) })
        {
            h.Run("type Redeem/Code " + code);
            // Each of the two kinds grants once and saves its skin key, and a second code of that
            // kind gets the used tip. The two grants leave Coin at 100.
            Assert.Equal("恭喜您，获得了一个车子皮肤及50金币", Play.Tip(h, "tap Redeem/Confirm"));
            Assert.True(PlayerPrefs.HasKey("Skin" + skin));
            Assert.Equal("已经使用过该类型的兑换码", Play.Tip(h, "tap Redeem/Confirm"));
        }
        Assert.Equal(100, GameManager.instance.Coin);
        // Both bad codes, one of them with a letter among the digits, get the invalid tip and
        // change no coins.
        Assert.All(new[] { "AZJFC0000", "AZJFC12a4" }, code =>
        {
            h.Run("type Redeem/Code " + code);
            Assert.Equal("请输入正确的兑换码", Play.Tip(h, "tap Redeem/Confirm"));
        });
        Assert.Equal(100, GameManager.instance.Coin);
    }

    [Fact]
    public void ReviveHeadsTheCarAlongEachKindOfPiece()
    {
        var h = Host.Start(1);
        var pc = h.Player.GetComponent<PlayerCon>();
        var root = h.MapRoot.transform;
        h.Run("tap Title/StartBtn");
        h.Run("wait 0.5");
        // A score of 150 admits all four kinds, so the 60 pieces can cover each kind and turn.
        GameManager.instance.CurrentScore = 150;
        for (int i = 0; i < 60; i++)
            MapManager.instance.CreateNewRoad();
        Play.Until(() => SceneManager.CurrentScene == SceneManager.SceneName.Revive);
        h.Run("wait 0.3");
        // Misses are collected so that one failure reports every wrong kind.
        var wrong = new List<string>();
        var done = new HashSet<string>();
        for (int i = 1; i < root.childCount; i++)
        {
            Transform piece = root.GetChild(i), before = root.GetChild(i - 1);
            var road = piece.GetComponent<Road>();
            string kind = road.type + "@" + Math.Round(piece.eulerAngles.z);
            // Each type and rounded z is revived once, and seven such combinations must turn up.
            if (!done.Add(kind))
                continue;
            pc.currentRoad = piece.gameObject;
            h.Run("tap Revive/ReviveBtn");
            // The way on runs from the create point at the piece before to the other one;
            // a crossing's revive point is on its loop, where the car runs back across that line.
            var ends = Play.CreatePoints(piece).OrderBy(p => Play.Faces(before).Min(q => (q - p.position).magnitude)).ToArray();
            Vector3 way = (ends[1].position - ends[0].position).normalized * (road.type == RoadType.Cross ? -1 : 1);
            // The car's forward is (-sin z, cos z). A dot product of at least 0.99 with the way
            // means within about 8°, and the car must also sit within 0.1 of the revive point.
            double z = h.Player.transform.eulerAngles.z * Math.PI / 180;
            if (-Math.Sin(z) * way.x + Math.Cos(z) * way.y < 0.99 || (h.Player.transform.position - road.revivePoint.transform.position).magnitude > 0.1f)
                wrong.Add(kind + " revived at heading " + h.Player.transform.eulerAngles.z);
            // The car is hidden and Revive reopened so the next kind revives from the same panel.
            h.Player.SetActive(false);
            SceneManager.instance.OpenScene(SceneManager.SceneName.Revive);
            h.Run("wait 0.25");
        }
        Assert.Equal(7, done.Count);
        Assert.Empty(wrong);
    }
}
