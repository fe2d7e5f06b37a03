/*
 * Loads every data table from TextAssets in Resources during Awake, handing each one's text to
 * Table<T>, after which any code can query the rows through Tables.
 */
using System.IO;
using UnityEngine;

public class TableLoader : MonoBehaviour
{
    public static void LoadTable<T>(string path) where T : BaseData
    {
        // The path is relative to a Resources folder without extension; a missing asset makes ta
        // null, and reading ta.text then throws.
        TextAsset ta = Resources.Load(path) as TextAsset;
        Table<T>.Load(new StringReader(ta.text), path);
    }

    private void Awake()
    {
        //从这里开始载入表格资源
        LoadTable<gridresData>("gridres");
        LoadTable<gridData>("grid");
        LoadTable<roadData>("road");
        LoadTable<gridgroupData>("gridgroup");

        LoadTable<ADCarsData>("ADCars");
        LoadTable<FreeCarsData>("FreeCars");
        LoadTable<offlinerewardData>("offlinereward");
        LoadTable<itemData>("item");
        LoadTable<missionsData>("missions");
        LoadTable<scenecolorData>("scenecolor");

        LoadTable<FreeCarsLevelUpData>("FreeCarsLevelUp");
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing T prints every loaded mission through its DebugInfo.
        if(Input.GetKeyDown(KeyCode.T))
        {
            DebugMissions();
        }
    }

    void DebugMissions()
    {
        foreach (missionsData ss in Table<missionsData>.values)
        {
            ss.DebugInfo();
        }
    }
}
