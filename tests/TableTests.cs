/*
 * Tests check that tab-separated tables map columns by header name, index rows by id and by
 * position, and log rejected lines. They also check the classes that read these tables: a loader
 * component, grid groups joined to grid resources, and scene colors. Each test starts from a fresh
 * scene.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests : SceneTest
{
    /// <summary>
    /// Field names match the header columns, and UID gives the id that Find and FindRow look up.
    /// </summary>
    public class Row : BaseData
    {
        public int id;
        public string name;
        public float speed;
        public int UID => id;
        public void PostLoad()
        {
        }
    }

    [Fact]
    public void LoadMapsHeaderAndSkipsBadRows()
    {
        string log = Logged(() => Table<Row>.Load(new StringReader(
            "speed\tid\tname\n4\t1\ta\n\n2\t2\n3\t1\tdup\nx\t3\tc\n"), "t"));
        Assert.Equal(2, Tables.GetRowCount<Row>());
        Row first = Tables.Find<Row>(1);
        Assert.Equal(("a", 4f), (first.name, first.speed));
        Assert.Equal(1, Tables.FindRow<Row>(3));
        // GetRow takes a position, so index 1 is the id-3 row, whose speed stayed 0.
        Assert.Equal(0f, Tables.GetRow<Row>(1).speed);
        Assert.Contains("Error: Not match Line:3 in Table:t", log);
        Assert.Contains("Error: Can't Add Same ID:1 in Table:t Line:4", log);
        Assert.Contains("Error: Can't Parse Line:5", log);
        Assert.Null(Tables.Find<Row>(9));
        Assert.Equal(-1, Tables.FindRow<Row>(9));
        Assert.Null(Tables.GetRow<Row>(-1));
        Assert.Null(Tables.GetRow<Row>(2));
    }

    [Fact]
    public void TableLoaderLoadsResourcesAndPrintsMissionsOnT()
    {
        new GameObject("tables").AddComponent<TableLoader>();
        Assert.Equal(2, Tables.GetRowCount<missionsData>());
        Assert.Equal("金币", Tables.Find<missionsData>(2).task_name);
        string log = Logged(() =>
        {
            Input.SetKeyDown(KeyCode.T);
            EngineHost.Step();
        });
        // Pressing T prints each mission row with its fields joined by dashes, empty ones
        // included.
        Assert.Contains("1-101-0-0-0-漂移------Drift-", log);
        Assert.Contains("2-102-0-0-0-金币------Coins-", log);
    }

    [Fact]
    public void InitGridsJoinsGridAndGridresRows()
    {
        Table<gridresData>.Load(new StringReader("id\tname\n1\tr1\n"));
        Table<gridData>.Load(new StringReader("id\tresId\n5\t1\n6\t9\n"));
        // Blocks set to 0 are skipped, and so is 7, which has no grid row; grid 6 is kept but its
        // resId 9 matches no resource.
        gridgroupData group = new gridgroupData { block1 = 6, block2 = 0, block3 = 7, block25 = 5 };
        group.InitGrids();
        Assert.Equal(new[] { 6, 5 }, group.m_grids.Select(g => g.id));
        Assert.Null(group.m_grids[0].m_gridresData);
        Assert.Equal("r1", group.m_grids[1].m_gridresData.name);
    }

    [Fact]
    public void LoadEnvironmentSetsSceneColorsOrFallsBack()
    {
        Table<scenecolorData>.Load(new StringReader("id\ttexture\tR\tG\tB\n2\troad2\t255\t51\t0\n"));
        GameObject go = new GameObject("color");
        // Keeping the object inactive until the fields are set stops Awake and OnEnable from
        // seeing empty lists.
        go.SetActive(false);
        ColorHelper helper = go.AddComponent<ColorHelper>();
        helper.m_camera = go.AddComponent<Camera>();
        helper.m_roadMat = new Material();
        Texture2D road2 = new Texture2D(1, 1) { name = "road2" };
        helper.roadTextures = new List<Texture2D> { new Texture2D(1, 1) { name = "road1" }, road2 };
        helper.camColor = new List<Color> { new Color(0, 0, 1) };
        helper.roadColor = new List<Color> { new Color(0, 1, 0) };
        go.SetActive(true);
        helper.LoadEnvironment(2);
        Color c = helper.m_camera.backgroundColor;
        // Channels are divided by 255, so 51 gives 0.2; the texture is matched by name.
        Assert.Equal((1f, 0.2f, 0f), (c.r, (float)System.Math.Round(c.g, 3), c.b));
        Assert.Same(road2, helper.m_roadMat.mainTexture);
        string log = Logged(() => helper.LoadEnvironment(3));
        Assert.Contains("没有该场景方案", log);
        // With no row for id 3, the first camColor and roadColor entries are used.
        Assert.Equal(new Color(0, 0, 1), helper.m_camera.backgroundColor);
        Assert.Equal(new Color(0, 1, 0), helper.m_roadMat.color);
    }
}
