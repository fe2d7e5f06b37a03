/*
 * Drives the end-of-run panel. Each time the panel is enabled, it ends the run's analytics event
 * and stores the score as progress for a score mission. It also shows an interstitial ad on every
 * second visit when ads apply, refreshes the sound icons and scores, hides the player, resets the
 * camera and destroys the map pieces. Restart resets PlayerCon's flags and switches to the Game
 * scene, while the other buttons open panels on top through SceneManager. The sound toggles and
 * the paid ad removal write shared AudioManager and GameManager state.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishScene : SceneCtrl
{
    public GameObject player;
    public GameObject mapRoot;
    public Text highScore;
    public Text currentSocre;
    public GameObject voiceOn;
    public GameObject voiceOff;

    public GameObject againBtn;
    public GameObject commentBtn;
    public GameObject redeemBtn;
    public GameObject noAdBtn;
    public GameObject pushAd;

    /// <summary>
    /// Counts visits modulo 2. It lives on the component, so it survives across enables for as long
    /// as this object exists.
    /// </summary>
    int adTimes;

    private void OnEnable()
    {
        TJSDKBase.Instance.AnalyzeEventEnd("game_start1");
        if (GameManager.instance.CurrentMission == MissionType.SingleDistance)
        {
            // For a score mission, this run's score becomes the mission progress directly,
            // replacing any earlier value; Mission.CheckLevel later compares it with the target.
            GameManager.instance.MissionProgress = GameManager.instance.CurrentScore;
        }
        if (!GameManager.instance.HasNoAdBtn())
        {
            noAdBtn.SetActive(false);
        }

        // Checked before the increment. On the first visit the counter is 0, so no ad shows; on
        // the second it is 1, so the ad shows; then the counter wraps back to 0.
        if (GameManager.instance.HasAD()&& adTimes==1)
        {
            TJSDKBase.Instance.ShowInsert();
        }
        adTimes++;
        if(adTimes==2)
        {
            adTimes = 0;
        }

        CheckVoice();
        CheckHighScore();

        #region 玩家还原初始位置并暂时隐藏
        // The player stays hidden until Restart reactivates it, and the camera returns to its
        // start point (0, 0, -10).
        player.gameObject.SetActive(false);
        player.GetComponent<PlayerCon>().cameraMove = false;
        Camera.main.gameObject.transform.position = new Vector3(0, 0, -10);
        #endregion

        #region 隐藏并销毁地图上素有的Sprite
        // Destroy takes effect at the end of the frame, so childCount stays fixed during the loop
        // and each child is reached by its index.
        for (int i = 0; i < mapRoot.transform.childCount; i++)
        {
            Destroy(mapRoot.transform.GetChild(i).gameObject);
        }
        #endregion

        GameManager.instance.BreathAni(againBtn, 1.05f, 0.95f, 0);

        if (!GameManager.instance.HasComment())
            commentBtn.SetActive(false);
        if (!GameManager.instance.HasRedeem())
            redeemBtn.SetActive(false);

        // Ad removal controls both the mini ad display and the push ad object; once NoAd is set,
        // the push ad is destroyed instead of hidden.
        if (!GameManager.instance.NoAd)
            TjminiCon.instance.StartShow();

        if (GameManager.instance.NoAd)
            Destroy(pushAd);
    }
    /// <summary>
    /// 检测音乐是否开启并显示相应图标
    /// </summary>
    public void CheckVoice()
    {
        if (AudioManager.MusicSwitch)//如果音乐播放
        {
            voiceOn.SetActive(true);
            voiceOff.SetActive(false);
        }
        else//如果音乐静音
        {
            voiceOn.SetActive(false);
            voiceOff.SetActive(true);
        }
    }
    /// <summary>
    /// 检查当前成绩是否是最高并显示最高分
    /// </summary>
    public void CheckHighScore()
    {
        // Only ever raises the stored best. With a best of 300 and a run of 250, the labels show
        // 250 and 300 and HighScore stays 300.
        if (GameManager.instance.CurrentScore > GameManager.instance.HighScore)
        {
            GameManager.instance.HighScore = GameManager.instance.CurrentScore;
        }
        currentSocre.text = GameManager.instance.CurrentScore.ToString();
        highScore.text = "最高纪录  "+GameManager.instance.HighScore.ToString();
    }
    /// <summary>
    /// 重新开始游戏
    /// </summary>
    public void Restart()
    {
        TJSDKBase.Instance.AnalyzeEvent("again_end");
        AudioManager.PlaySound(2);
        // Player state is reset before ChangeTo starts its fade: rotation is zeroed, the start and
        // enter flags are set, the exit and turning flags are cleared, currentRot is set to 0, and
        // the position becomes (0, -5.8, 0).
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        player.SetActive(true);
        player.GetComponent<PlayerCon>().gameStart = true;
        player.GetComponent<PlayerCon>().igEnter = true;
        player.GetComponent<PlayerCon>().igExit = false;
        player.GetComponent<PlayerCon>().left = false;
        player.GetComponent<PlayerCon>().right = false;
        player.GetComponent<PlayerCon>().currentRot = 0;
        player.transform.position = new Vector3(0, -5.8f, 0);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game);
    }
    /// <summary>
    /// 打开兑换界面
    /// </summary>
    public void OpenRedeem()
    {
        TJSDKBase.Instance.AnalyzeEvent("gift_end");
        AudioManager.PlaySound(2);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Redeem);
    }
    /// <summary>
    /// 打开评论界面
    /// </summary>
    public void OpenComment()
    {
        TJSDKBase.Instance.AnalyzeEvent("start_end");
        AudioManager.PlaySound(2);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Comment);
    }
    /// <summary>
    /// 打开商店界面
    /// </summary>
    public void OpenShop()
    {
        TJSDKBase.Instance.AnalyzeEvent("car_end");
        AudioManager.PlaySound(2);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
    }
    /// <summary>
    /// 返回主界面
    /// </summary>
    public void BackToMain()
    {
        TJSDKBase.Instance.AnalyzeEvent("home_end");
        AudioManager.PlaySound(2);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Title);
    }

    public void OpenMission()
    {
        TJSDKBase.Instance.AnalyzeEvent("mission_end");
        AudioManager.PlaySound(2);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Mission);
    }

    /// <summary>
    /// 打开音乐
    /// </summary>
    public void OpenVoice()
    {
        TJSDKBase.Instance.AnalyzeEvent("music_end");
        // Turns both the music and sound switches off and shows the muted icon. CloseVoice does
        // the opposite and plays a sound once sound is back on.
        AudioManager.MusicSwitch = false;
        AudioManager.SoundSwitch = false;
        voiceOff.SetActive(true);
        voiceOn.SetActive(false);
    }
    /// <summary>
    /// 关闭音乐
    /// </summary>
    public void CloseVoice()
    {
        TJSDKBase.Instance.AnalyzeEvent("music_end");
        AudioManager.MusicSwitch = true;
        AudioManager.SoundSwitch = true;
        AudioManager.PlaySound(1);
        voiceOff.SetActive(false);
        voiceOn.SetActive(true);
    }
    /// <summary>
    /// 2元去广告
    /// </summary>

    public void NoADBtnClick()
    {
        // The purchase result arrives through the callback. On success, ad removal is stored in
        // GameManager and applied to this panel at once, as OnEnable would apply it on the next
        // visit.
        TJSDKBase.Instance.PayAndroid("2", "2元去广告", "2元去广告",
            delegate (bool result)
            {
                if (result)
                {
                    GameManager.instance.NoAd = true;
                    noAdBtn.SetActive(false);
                    Destroy(pushAd);
                    GameManager.instance.ShowTip("购买成功");
                }
                else
                {
                    GameManager.instance.ShowTip("购买失败");
                }
            }
        );
    }
}
