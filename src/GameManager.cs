/*
 * Acts as the scene's single entry point: Awake publishes the instance, caps the frame rate and
 * loads data before localization, and Start runs the daily check and the splash fade that opens
 * the Title scene. Most player progress (coins, high score, skin, cleared levels, mission
 * progress, ad removal) lives in PlayerPrefs, and each of those getters re-reads its key, so the
 * backing field is only a copy of the last read or write. Run-only values such as current score,
 * speed, revive flag and mission exist in fields alone and are lost on restart. ShowTip and
 * BreathAni are shared DOTween UI effects that other scripts reach through instance.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so other scripts can only rely on it from their own Start onward.
    /// </summary>
    public static GameManager instance;
    public GameObject GUI_FPS;
    public GameObject player;
    public GameObject tip;//提示
    public GameObject shopCoin;
    public GameObject splash;//过场
    public static Action<DataType> CheckDataEvent;


    #region 系统时间
    string timeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";//腾讯服务器
    private int year;
    private int month;
    private int day;
    private int hour;
    private int min;
    private int sec;
    #endregion
    #region 金币
    public Text gamesceneCoin;
    private int coin;//持有硬币
    #endregion
    #region 分数
    private int highScore;
    private int currentScore;
    #endregion
    #region 皮肤
    private int currentSkin;//当前皮肤
    #endregion
    #region 游戏关卡
    private float speed;//关卡速度
    private bool hasRevive;//是否复活
    private int levelCount;//已闯关数
    private MissionType currentMission;//当前挑战任务
    private int missionProgress;//当前挑战任务进度
    #endregion
    #region 商业化
    private bool noAd;//去广告
    #endregion

    private void Awake () {

        //测试修改皮肤
        PlayerPrefs.SetInt ("Skin0", 1);//先解放普通皮肤

        instance = this;
        TJSDKBase.Instance.Setup ();//TapTap

        Application.targetFrameRate = 60;//限制帧数
        // Must run before LanguageManager.Init, which reads DataManager.mGameSettings to decide
        // whether to load the language table.
        DataManager.Init ();//借助json初始化数据
        LanguageManager.Init ();//多语言
    }
    IEnumerator Splash () {

        SceneManager.instance.OpenScene (SceneManager.SceneName.Title);
        splash.transform.SetAsLastSibling ();

        yield return new WaitForSeconds (5f);
        Destroy (splash);
    }
    private void Start () {

        CheckCommonEvents ();//检查事件

        splash.SetActive (true);//显示过渡
        // Fades the splash image to opaque white over 2 seconds; once the tween starts, the Title
        // scene is opened and the splash is moved to the last sibling so it is drawn over its
        // siblings, and it is destroyed when the fade ends.
        splash.GetComponent<Image> ().DOColor (new Color (1, 1, 1, 1), 2f).OnPlay (() => {
            SceneManager.instance.OpenScene (SceneManager.SceneName.Title);
            splash.transform.SetAsLastSibling ();
        }).OnComplete (() => {
            Destroy (splash);
        });

    }
    #region 公共事件
    private void CheckCommonEvents () {

        // The FirstGame key is written on the first launch, so this branch runs once per install
        // unless PlayerPrefs are cleared.
        if (!PlayerPrefs.HasKey ("FirstGame")) FirstGame ();//判定第一次游戏

        CheckDailyInit ();
    }
    //每天初始化
    private void CheckDailyInit (bool local = true) {
        // With the default local = true, the device clock is used and no network request is made.
        StartCoroutine (GetTime (local));
    }
    private IEnumerator GetTime (bool local) {

        if (!local) {
            // On a request error the device clock is used instead, so a date is always parsed
            // before the daily check below.
            WWW www = new WWW (timeURL);
            while (!www.isDone) {
                yield return www;
            }

            if (www.error == null) {
                SplitTime (www.text);
            } else {
                SplitTime (System.DateTime.Now.ToString ("yyyy-MM-dd hh:mm:ss"));
            }
        } else {
            SplitTime (System.DateTime.Now.ToString ("yyyy-MM-dd hh:mm:ss"));
        }

        // Today's midnight is converted by MyFunction.ConvertDateTimeInt and compared with the
        // stored value; DailyInit runs only when today's value is greater, so repeated launches on
        // the same day do nothing, and the first launch compares against the default 0.
        int _i = MyFunction.ConvertDateTimeInt (new System.DateTime (year, month, day, 0, 0, 0));
        if (_i > PlayerPrefs.GetInt ("DailyInit", 0)) {
            DailyInit ();
            PlayerPrefs.SetInt ("DailyInit", _i);
        }

    }
    /// <summary>
    /// Turns each '-', space and ':' into '|', so text shaped like "yyyy-MM-dd hh:mm:ss" splits
    /// into exactly six numeric fields in year, month, day, hour, minute, second order; text with
    /// fewer fields or non-numeric parts throws here.
    /// </summary>
    private void SplitTime (string dateTime) {

        dateTime = dateTime.Replace ("-", "|");
        dateTime = dateTime.Replace (" ", "|");
        dateTime = dateTime.Replace (":", "|");

        string[] _array = dateTime.Split ('|');

        year = int.Parse (_array[0]);
        month = int.Parse (_array[1]);
        day = int.Parse (_array[2]);
        hour = int.Parse (_array[3]);
        min = int.Parse (_array[4]);
        sec = int.Parse (_array[5]);
    }
    private void FirstGame () {

        PlayerPrefs.SetInt ("FirstGame", 1);
    }
    private void DailyInit () {

    }
    #endregion
    public void ShowTip (string text) {
        tip.transform.SetAsLastSibling ();
        // Stops any fade still running on this CanvasGroup, so a new tip restarts the cycle: 0.5 s
        // fade in, 0.5 s hold, 0.5 s fade out.
        tip.GetComponent<CanvasGroup> ().DOKill ();
        // The message label must be child index 1 of the tip object and carry a Text component.
        tip.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text;
        tip.GetComponent<CanvasGroup> ().DOFade (1f, 0.5f).OnComplete (() => {
            tip.GetComponent<CanvasGroup> ().DOFade (0f, 0.5f).SetDelay (0.5f);
        });
    }

    #region 封装属性
    public int Coin {
        get {
            coin = PlayerPrefs.GetInt ("Coin", 0);
            return coin;
        }
        set {
            coin = value;
            PlayerPrefs.SetInt ("Coin", coin);
            // Both labels are refreshed through the getter, which reads back the value just saved.
            shopCoin.GetComponent<Text> ().text = Coin.ToString ();
            gamesceneCoin.text = Coin.ToString ();
        }
    }

    public int HighScore {
        get {
            highScore = PlayerPrefs.GetInt ("HighScore", 0);
            return highScore;
        }
        set {
            highScore = value;
            PlayerPrefs.SetInt ("HighScore", highScore);
        }
    }
    public int CurrentScore {
        get {
            return currentScore;
        }
        set {
            currentScore = value;
        }
    }
    public int CurrentSkin {
        get {
            currentSkin = PlayerPrefs.GetInt ("CurrentSkin", 0);
            return currentSkin;
        }
        set {
            currentSkin = value;
            PlayerPrefs.SetInt ("CurrentSkin", currentSkin);

            //新角色生成
            player.GetComponent<SpriteRenderer> ().sprite = SpriteManager.instance.LoadSprite (CurrentSkin);
        }
    }

    public float Speed {
        get {
            return speed;
        }
        set {
            speed = value;
        }
    }
    public bool HasRevive {
        get {
            return hasRevive;
        }
        set {
            hasRevive = value;
        }
    }

    /// <summary>
    /// Loops without end: grows to startRate over 0.5 s after delayTime, shrinks to endRate over
    /// 0.5 s, then calls itself again with the same arguments; act runs each time a grow tween
    /// starts playing, so once per cycle.
    /// </summary>
    public void BreathAni (GameObject obj, float startRate = 1.05f, float endRate = 0.95f, float delayTime = 0, Action act = null) {
        obj.transform.DOScale (new Vector3 (startRate, startRate, startRate), 0.5f).SetDelay (delayTime).OnPlay (() => {
            if (act != null) {
                act ();
            }
        }).OnComplete (() => {
            obj.transform.DOScale (new Vector3 (endRate, endRate, endRate), 0.5f).OnComplete (() => {
                BreathAni (obj, startRate, endRate, delayTime, act);
            });
        });
    }
    #endregion
    private void Update () {
        // On Android the back button also arrives as Escape, so it quits the game the same way.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            TJSDKBase.Instance.QuitGame ();
        }
    }

    #region 商业化系统
    #region 广告SDK接入
    public bool HasAD () {
        return true;
    }
    public bool HasRedeem () {
        return true;
    }
    public bool HasComment () {
        return true;
    }
    #endregion
    #region 剧情
    public int LevelCount {
        get {
            levelCount = PlayerPrefs.GetInt ("LevelCount", 0);
            return levelCount;
        }
        set {
            levelCount = value;
            PlayerPrefs.SetInt ("LevelCount", levelCount);
        }
    }
    public MissionType CurrentMission {
        get { return currentMission; }
        set { currentMission = value; }
    }
    public int MissionProgress {
        get {
            missionProgress = PlayerPrefs.GetInt ("MissionProgress", 0);
            return missionProgress;
        }
        set {
            missionProgress = value;
            PlayerPrefs.SetInt ("MissionProgress", missionProgress);
        }
    }

    #endregion
    #region 去广告
    public bool NoAd {
        get {
            // PlayerPrefs has no bool type, so the flag is stored as 0 or 1 and any nonzero value
            // reads as true.
            if (PlayerPrefs.GetInt ("NoAD", 0) == 0) {
                noAd = false;
            } else {
                noAd = true;
            }
            return noAd;
        }
        set {
            noAd = value;
            if (noAd) PlayerPrefs.SetInt ("NoAD", 1);
            else PlayerPrefs.SetInt ("NoAD", 0);
        }
    }
    public bool HasNoAdBtn () {
        return false;
    }
    #endregion
    #endregion


}
