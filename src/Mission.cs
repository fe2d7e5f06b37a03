/*
 * One row of the mission list, whose position among its siblings defines the mission. The index
 * divided by 3 gives the group, and the remainder gives the kind: curves, coins or score. Finished
 * or skipped states persist in PlayerPrefs under "Mission" plus the index, and
 * GameManager.LevelCount marks the row now in play. Skip (costs 30 coins) and GetAward (gives 20
 * coins) both advance LevelCount and reset progress. Each then rechecks every row and calls
 * MissionScene to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission : MonoBehaviour
{
    //任务类型
    public int groups;
    public int type;
    //任务目标
    public int target;
    //任务描述
    public GameObject des1;
    public GameObject des2;
    public GameObject des3;
    public GameObject des4;
    //任务进度
    public GameObject prog1;
    public GameObject prog2;
    //关卡数
    public Text num1;
    public Text num2;
    public Text num3;
    public Text num4;
    public Text num5;

    public GameObject unlock;
    public GameObject complete;
    public GameObject finish;
    public GameObject hasskip;
    public GameObject locking;


    private void OnEnable()
    {
        // Pads the one-based number to two digits: index 0 shows "01", index 8 shows "09", and
        // index 9 shows "10".
        if(transform.GetSiblingIndex()<9)
        {
            num1.text = "0" + (transform.GetSiblingIndex() + 1);
            num2.text = "0" + (transform.GetSiblingIndex() + 1);
            num3.text = "0" + (transform.GetSiblingIndex() + 1);
            num4.text = "0" + (transform.GetSiblingIndex() + 1);
            num5.text = "0" + (transform.GetSiblingIndex() + 1);
        }

        else
        {
            num1.text = (transform.GetSiblingIndex() + 1).ToString();
            num2.text = (transform.GetSiblingIndex() + 1).ToString();
            num3.text = (transform.GetSiblingIndex() + 1).ToString();
            num4.text = (transform.GetSiblingIndex() + 1).ToString();
            num5.text = (transform.GetSiblingIndex() + 1).ToString();
        }

        CheckLevel();
    }
    
    public void CheckLevel()
    {
        // For example, index 7 gives group 2 and type 1, a coin mission with target 5; index 5
        // gives group 1 and type 2, a score mission with target 200.
        groups = transform.GetSiblingIndex() / 3;
        type = transform.GetSiblingIndex() % 3;
        if (type == 0)
        {
            // Only the row the player is on, index LevelCount, sets CurrentMission.
            if (GameManager.instance.LevelCount == transform.GetSiblingIndex())
                GameManager.instance.CurrentMission = MissionType.SingleCurve;
            // Targets grow by 2 for each group of three rows: group 0 needs 1, group 1 needs 3.
            target = groups * 2 + 1;
            des1.GetComponent<Text>().text = "单局游戏过弯数量达到" + target;
            des2.GetComponent<Text>().text = "单局游戏过弯数量达到" + target;
            des3.GetComponent<Text>().text = "单局游戏过弯数量达到" + target;
            des4.GetComponent<Text>().text = "单局游戏过弯数量达到" + target;
        }
        if (type == 1)
        {
            if (GameManager.instance.LevelCount == transform.GetSiblingIndex())
                GameManager.instance.CurrentMission = MissionType.SingleCoin;
            target = groups * 2 + 1;
            des1.GetComponent<Text>().text = "单局游戏拾取金币数量达到" + target;
            des2.GetComponent<Text>().text = "单局游戏拾取金币数量达到" + target;
            des3.GetComponent<Text>().text = "单局游戏拾取金币数量达到" + target;
            des4.GetComponent<Text>().text = "单局游戏拾取金币数量达到" + target;
        }
        if (type == 2)
        {
            if (GameManager.instance.LevelCount == transform.GetSiblingIndex())
                GameManager.instance.CurrentMission = MissionType.SingleDistance;
            // Score targets grow by 100 for each group: group 0 needs 100, group 2 needs 300.
            target = groups * 100 + 100;
            des1.GetComponent<Text>().text = "单局游戏分数达到" + target;
            des2.GetComponent<Text>().text = "单局游戏分数达到" + target;
            des3.GetComponent<Text>().text = "单局游戏分数达到" + target;
            des4.GetComponent<Text>().text = "单局游戏分数达到" + target;
        }

        // Every row shows the same shared MissionProgress, not a value of its own.
        prog1.GetComponent<Text>().text = GameManager.instance.MissionProgress+"/"+target;
        prog2.GetComponent<Text>().text = GameManager.instance.MissionProgress + "/" + target;
        // A saved state takes priority over the live one. A saved string other than "finish" or
        // "hasskip" turns on none of the state objects.
        if (PlayerPrefs.HasKey("Mission" + transform.GetSiblingIndex()))
        {
            if (PlayerPrefs.GetString("Mission" + transform.GetSiblingIndex()) == "finish")
            {
                finish.SetActive(true);
            }
            else if(PlayerPrefs.GetString("Mission" + transform.GetSiblingIndex()) == "hasskip")
            {
                hasskip.SetActive(true);
            }
        }
        else
        {
            // With no saved state, only the current row can show complete (progress ≥ target) or
            // unlock. Every other unsaved row shows as locked.
            if (GameManager.instance.LevelCount == transform.GetSiblingIndex())
            {
                if (target <= GameManager.instance.MissionProgress)
                {
                    complete.SetActive(true);
                }
                else
                {
                    unlock.SetActive(true);
                }
            }
            else
            {
                locking.SetActive(true);
            }
        }
    }

    public void Skip()
    {
        // Requires at least 30 coins; with fewer, only a tip is shown and nothing changes.
        if(GameManager.instance.Coin>=30)
        {
            TJSDKBase.Instance.AnalyzeEvent("skip_mission");
            MissionScene.instance.UseMoney();
            GameManager.instance.Coin -= 30;
            MissionScene.instance.coin.text = GameManager.instance.Coin.ToString();
            // LevelCount is raised before the rows are rechecked, so the next row becomes current
            // and its CheckLevel sets CurrentMission.
            GameManager.instance.LevelCount++;
            GameManager.instance.MissionProgress = 0;
            PlayerPrefs.SetString("Mission" + transform.GetSiblingIndex(), "hasskip");
            
            // Every child of the parent must carry a Mission component, or GetComponent returns
            // null here.
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                transform.parent.GetChild(i).gameObject.GetComponent<Mission>().CheckLevel();
            }
            MissionScene.instance.CheckMission();
            MissionScene.instance.AddMission();
        }
        else
        {
            GameManager.instance.ShowTip("金币不足");
        }
    }

    public void GetAward()
    {
        TJSDKBase.Instance.AnalyzeEvent("draw_mission");
        MissionScene.instance.AddMoney();
        GameManager.instance.Coin +=20;
        MissionScene.instance.coin.text = GameManager.instance.Coin.ToString();
        // Marks this row finished before advancing. On the recheck, the saved "finish" wins over
        // any live state.
        PlayerPrefs.SetString("Mission" + transform.GetSiblingIndex(), "finish");
        GameManager.instance.LevelCount++;
        GameManager.instance.MissionProgress = 0;

        for (int i = 0; i < transform.parent.childCount; i++)
        {
            transform.parent.GetChild(i).gameObject.GetComponent<Mission>().CheckLevel();
        }
        MissionScene.instance.CheckMission();
        MissionScene.instance.AddMission();
    }
}
