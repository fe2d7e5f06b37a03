/*
 * Shows the mission list. Enabling builds one item per level plus five and sizes the content to
 * fit, disabling destroys them all, and AddMission appends one more. Items are refreshed by hiding
 * their children and then calling their Mission.CheckLevel. AddMoney and UseMoney only play
 * floating coin labels and leave the coin count itself alone.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class MissionScene : SceneCtrl
{
    public GameObject missionPrefab;
    public GameObject missionRoot;
    public Text coin;
    public static MissionScene instance;
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        coin.text = GameManager.instance.Coin.ToString();
        for (int i = 0; i < GameManager.instance.LevelCount + 5; i++)
        {
            GameObject go = Instantiate(missionPrefab, missionRoot.transform);
        }
        // Height is 1.2 per item plus 0.2 per gap. With LevelCount 0 there are 5 items, giving 6 +
        // 0.8 = 6.8.
        missionRoot.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 1.2f * (GameManager.instance.LevelCount + 5) + 0.2f * (GameManager.instance.LevelCount + 4));
    }

    public void CheckMission()
    {
        for (int i = 0; i < missionRoot.transform.childCount; i++)
        {
            for (int k = 0; k < missionRoot.transform.GetChild(i).childCount; k++)
            {
                missionRoot.transform.GetChild(i).GetChild(k).gameObject.SetActive(false);
            }
            missionRoot.transform.GetChild(i).gameObject.GetComponent<Mission>().CheckLevel();
        }
    }


    public void AddMission()
    {
        GameObject go = Instantiate(missionPrefab, missionRoot.transform);
        go.transform.SetAsLastSibling();
        // The height comes from LevelCount, not the child count, so LevelCount must already
        // include the new level for the list to fit.
        missionRoot.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 1.2f * (GameManager.instance.LevelCount + 5) + 0.2f * (GameManager.instance.LevelCount + 4));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
        go.GetComponent<Mission>().CheckLevel();

    }

    public void Close()
    {
        SceneManager.instance.CloseScene(SceneManager.SceneName.Mission);
    }

    public void AddMoney()
    {
        GameObject addMoneyObj = (GameObject)Instantiate(coin.gameObject, this.gameObject.transform);
        addMoneyObj.GetComponent<Text>().color = new Color(17 / 255f, 1, 0.498f);
        addMoneyObj.GetComponent<Text>().text = "+20";
        // The label rises one unit and fades to clear over 0.7 s, then is destroyed 0.3 s later.
        addMoneyObj.transform.DOMoveY(addMoneyObj.transform.position.y + 1, 0.7f).OnComplete(() =>
        {
            Destroy(addMoneyObj, 0.3f);
        });
        addMoneyObj.GetComponent<Text>().DOColor(new Color(17 / 255f, 1, 0.498f, 0), 0.7f);
    }

    public void UseMoney()
    {
        GameObject addMoneyObj = (GameObject)Instantiate(coin.gameObject, this.gameObject.transform);
        addMoneyObj.GetComponent<Text>().color = new Color(249 / 255f, 9 / 255f, 9 / 255f);
        addMoneyObj.GetComponent<Text>().text = "-30";
        addMoneyObj.transform.DOMoveY(addMoneyObj.transform.position.y + 1, 0.7f).OnComplete(() =>
        {
            Destroy(addMoneyObj, 0.3f);
        });
        addMoneyObj.GetComponent<Text>().DOColor(new Color(249 / 255f, 9 / 255f, 9 / 255f, 0), 0.7f);
    }

    void OnDisable()
    {
        // Destroy takes effect at the end of the frame, so the child count stays stable while this
        // loop runs.
        for (int i = 0; i < missionRoot.transform.childCount; i++)
        {
            Destroy(missionRoot.transform.GetChild(i).gameObject);
        }
    }
}
