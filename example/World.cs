// The world objects the Unity scene holds, built in code with blank art: the four road prefabs that
// MapManager copies, and the player with its shadow, light and explosion prefab.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lanes are 1.4 wide with 0.1-thick Side walls just outside. A piece's open edges lie halfSize/100
/// plus MapManager's offset from its pivot: straight 0.5 (times scale y), small curve 0.88 + 0.12,
/// big curve 1 + 1, crossing 2.2 - 1. A curve's centre line is a quarter circle from its -x edge to
/// its +y edge; the crossing enters at -x, loops clockwise (radius 0.9) across its own entry at the
/// pivot, where its walls stay open, and leaves at +y.
/// </summary>
public static class World
{
    const float Lane = 1.4f, Wall = 0.1f, Loop = 0.9f, Deg = 0.017453292f;

    /// <summary>The road prefabs in MapManager's order (straight, small curve, big curve, crossing), under prefabRoot.</summary>
    public static List<GameObject> BuildRoads(Transform prefabRoot)
    {
        var line = new List<Vector3> { new Vector3(0, -0.5f, 90), new Vector3(0, 0.5f, 90) };
        Road straight = NewRoad(prefabRoot, "Straight", RoadType.Straight, 50, line, new Vector2(-0.35f, 0), Vector2.zero);
        // Road.OnEnable scales the hole to a fixed 0.5 square, off the lane's middle so it can be passed.
        straight.hole = Trigger(Child(straight.transform, "Hole", new Vector2(0.3f, 0)), "Side", new Vector2(0.25f, 0.25f));
        Art(straight.hole);
        straight.hole.SetActive(false);
        // Second-to-last child: the start line, which only the opening straight turns on.
        var start = Trigger(Child(straight.transform, "StartLine", new Vector2(0, -0.3f)), "GameStart", new Vector2(Lane, 0.05f));
        Art(start);
        start.SetActive(false);
        straight.coinPoint.transform.SetAsLastSibling();

        var roads = new List<GameObject> { straight.gameObject, Curve(prefabRoot, "SmallCurve", RoadType.SmallCurve, 88, 1), Curve(prefabRoot, "BigCurve", RoadType.BigCurve, 100, 2) };

        var path = new List<Vector3> { new Vector3(-1.2f, 0, 0), new Vector3(-0.7f, 0, 0), new Vector3(0.7f, 0, 0) };
        Arc(path, new Vector2(Loop, -Loop), Loop, 90, -180, 24);
        path.AddRange(new[] { new Vector3(0, -0.7f, 90), new Vector3(0, 0.7f, 90), new Vector3(0, 1.2f, 90) });
        float d = Loop * Mathf.Cos(45 * Deg);
        Road cross = NewRoad(prefabRoot, "Cross", RoadType.Cross, 220, path, new Vector2(Loop + d, -Loop - d), new Vector2(2 * Loop, -Loop));
        // Enter1 before the crossover, Exit1 after it, both clear of the other pass through it.
        Trigger(Child(cross.transform, "Enter1", new Vector2(-0.95f, 0)), "Enter1", new Vector2(0.2f, Lane));
        Trigger(Child(cross.transform, "Exit1", new Vector2(0, 0.95f)), "Exit1", new Vector2(Lane, 0.2f));
        roads.Add(cross.gameObject);
        // Inactive, so a copy's Road.OnEnable runs once, when MapManager has placed it and turns it on.
        foreach (var road in roads)
            road.SetActive(false);
        return roads;
    }

    /// <summary>The player under worldRoot, with its explosion prefab under prefabRoot.</summary>
    public static GameObject BuildPlayer(Transform worldRoot, Transform prefabRoot)
    {
        var boom = Child(prefabRoot, "Boom", Vector2.zero);
        var b = boom.AddComponent<Boom>();
        var parts = new GameObject[6];
        for (int i = 0; i < 6; i++)
            Art(parts[i] = Child(boom.transform, "obj" + (i + 1), Vector2.zero));
        (b.obj1, b.obj2, b.obj3, b.obj4, b.obj5, b.obj6) = (parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);

        // Built inactive so PlayerCon's OnEnable only runs once its fields are set.
        var player = Child(worldRoot, "Player", new Vector2(0, -5.8f));
        player.SetActive(false);
        Trigger(player, "Player", new Vector2(0.35f, 0.6f));
        Art(player);
        var pc = player.AddComponent<PlayerCon>();
        pc.rig = player.AddComponent<Rigidbody2D>();
        pc.boom = boom;
        pc.carLight = Child(player.transform, "Light", new Vector2(0, 0.35f));
        Art(pc.carLight);
        pc.shadow = Child(worldRoot, "Shadow", new Vector2(0, -5.9f));
        Art(pc.shadow);
        player.SetActive(true);
        return player;
    }

    static GameObject Curve(Transform parent, string name, RoadType type, float halfSize, float edge)
    {
        var path = new List<Vector3>();
        Arc(path, new Vector2(-edge, edge), edge, -90, 0, 12);
        var mid = new Vector2(-edge, edge) + edge * new Vector2(Mathf.Cos(45 * Deg), -Mathf.Sin(45 * Deg));
        return NewRoad(parent, name, type, halfSize, path, mid, mid).gameObject;
    }

    /// <summary>Adds points (x, y, heading in degrees) along an arc, counter-clockwise when to > from.</summary>
    static void Arc(List<Vector3> path, Vector2 centre, float radius, float from, float to, int steps)
    {
        for (int i = 0; i <= steps; i++)
        {
            float a = from + (to - from) * i / steps;
            path.Add(new Vector3(centre.x + radius * Mathf.Cos(a * Deg), centre.y + radius * Mathf.Sin(a * Deg), a + (to > from ? 90 : -90)));
        }
    }

    /// <summary>
    /// A piece under the prefab root: its art and Mask, Side walls along both sides of the centre
    /// line, a create point at each open end, a revive point and an inactive row of three coins.
    /// </summary>
    static Road NewRoad(Transform parent, string name, RoadType type, float halfSize, List<Vector3> path, Vector2 revive, Vector2 coins)
    {
        var go = Child(parent, name, Vector2.zero);
        var road = go.AddComponent<Road>();
        road.type = type;
        road.halfSize = halfSize;
        road.roadRenderer = Art(go);
        road.mask = Art(Child(go.transform, "Mask", Vector2.zero));
        road.mask.gameObject.SetActive(type == RoadType.Cross);
        float off = (Lane + Wall) / 2;
        for (int i = 0; i + 1 < path.Count; i++)
        {
            for (int side = -1; side <= 1; side += 2)
            {
                Vector2 a = Edge(path[i], side * off), b = Edge(path[i + 1], side * off), mid = (a + b) / 2;
                if (type == RoadType.Cross && System.Math.Abs(mid.x) < off + 0.01f && System.Math.Abs(mid.y) < off + 0.01f)
                    continue;
                Trigger(Child(go.transform, "Side", mid, (path[i].z + path[i + 1].z) / 2), "Side", new Vector2((b - a).magnitude + Wall, Wall));
            }
        }
        foreach (var (p, inward) in new[] { (path[0], 0.05f), (path[path.Count - 1], -0.05f) })
            Trigger(Child(go.transform, "CreatePoint", Edge(p, 0) + inward * new Vector2(Mathf.Cos(p.z * Deg), Mathf.Sin(p.z * Deg)), p.z), "CreatePoint", new Vector2(0.1f, Lane));
        road.revivePoint = Child(go.transform, "RevivePoint", revive);
        road.coinPoint = Child(go.transform, "CoinPoint", coins);
        road.coinPoint.transform.localScale = new Vector3(0.6f, 0.74f, 1);
        for (int i = -1; i <= 1; i++)
        {
            var coin = Trigger(Child(road.coinPoint.transform, "Coin", new Vector2(0, 0.6f * i)), "Default", new Vector2(0.5f, 0.5f));
            coin.AddComponent<Coin>();
            Art(coin);
            Art(Child(coin.transform, "Shine", Vector2.zero));
        }
        road.coinPoint.SetActive(false);
        return road;
    }

    /// <summary>The point beside a path point, off to its left (negative: right).</summary>
    static Vector2 Edge(Vector3 p, float off) => new Vector2(p.x - off * Mathf.Sin(p.z * Deg), p.y + off * Mathf.Cos(p.z * Deg));

    static GameObject Child(Transform parent, string name, Vector2 pos, float angle = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = pos;
        go.transform.localRotation = Quaternion.Euler(0, 0, angle);
        return go;
    }

    static GameObject Trigger(GameObject go, string layer, Vector2 size)
    {
        go.layer = LayerMask.NameToLayer(layer);
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        return go;
    }

    static SpriteRenderer Art(GameObject go)
    {
        var r = go.AddComponent<SpriteRenderer>();
        r.sprite = new Sprite { name = go.name };
        return r;
    }
}
