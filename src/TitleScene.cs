/*
 * Sets up the title screen each time it is shown. It resets the player car, syncs the sound icons,
 * shows or hides the ad, comment, redeem and no-ad features from GameManager flags, pays a
 * one-time comment reward and picks the current mission from the level count. Button handlers open
 * the side panels, toggle sound, start a run or buy ad removal.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TitleScene : SceneCtrl
{
    public GameObject player;
    public GameObject voiceOn;
    public GameObject voiceOff;
    public GameObject startBtn;
    public GameObject commentBtn;
    public GameObject redeemBtn;
    public GameObject noAdBtn;
    public GameObject pushAd;

    void OnEnable()
    {
        player.SetActive(true);
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        player.GetComponent<PlayerCon>().currentRot = 0;
        CheckVoice();
        GameManager.instance.BreathAni(startBtn, 1.05f, 0.95f, 0);
        if (GameManager.instance.HasAD() && !GameManager.instance.NoAd)
        {
            TJSDKBase.Instance.ShowBanner(null);
        }
        if (!GameManager.instance.HasComment())
        {
            commentBtn.SetActive(false);
        }
        if (!GameManager.instance.HasRedeem())
        {
            redeemBtn.SetActive(false);
        }
        if (!GameManager.instance.HasNoAdBtn())
        {
            noAdBtn.SetActive(false);
        }
        // CommentAward limits the 100 coins to one payout per device once the Comment key exists.
        if (PlayerPrefs.HasKey("Comment") && !PlayerPrefs.HasKey("CommentAward"))
        {
            GameManager.instance.ShowTip("恭喜获得100金币");
            GameManager.instance.Coin += 100;
            PlayerPrefs.SetInt("CommentAward", 1);
        }
        // The promo starts only without NoAd; with NoAd the push ad object is destroyed instead.
        if (!GameManager.instance.NoAd)
        {
            TjminiCon.instance.StartShow();
        }
        if (GameManager.instance.NoAd)
        {
            Destroy(pushAd);
        }
        // Levels cycle through three mission types: LevelCount 7 gives 7 % 3 = 1, which is
        // SingleCoin. A negative count gives a negative remainder and leaves CurrentMission
        // unchanged.
        int num = (int)GameManager.instance.LevelCount % 3;
        Debug.Log(num);
        switch (num)
        {
            case 0:
                GameManager.instance.CurrentMission = MissionType.SingleCurve;
                break;
            case 1:
                GameManager.instance.CurrentMission = MissionType.SingleCoin;
                break;
            case 2:
                GameManager.instance.CurrentMission = MissionType.SingleDistance;
                break;
            default:
                break;
        }
    }

    public void CheckVoice()
    {
        if (AudioManager.MusicSwitch)
        {
            voiceOn.SetActive(true);
            voiceOff.SetActive(false);
        }
        else
        {
            voiceOn.SetActive(false);
            voiceOff.SetActive(true);
        }
    }

    public void StartGame()
    {
        AudioManager.PlaySound(e_PlaySoundType.ClickStart);

        // Clears the car's gameStart-related igEnter, igExit, left and right flags and its heading
        // before placing it at the start point, so a new run does not inherit state from the last
        // one.
        player.GetComponent<PlayerCon>().gameStart = true;
        player.GetComponent<PlayerCon>().igEnter = true;
        player.GetComponent<PlayerCon>().igExit = false;
        player.GetComponent<PlayerCon>().left = false;
        player.GetComponent<PlayerCon>().right = false;
        player.GetComponent<PlayerCon>().currentRot = 0;
        player.transform.position = new Vector3(0, -5.8f, 0);
        player.SetActive(true);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game);
    }

    public void OpenShop()
    {
        TJSDKBase.Instance.AnalyzeEvent("car_menu");
        AudioManager.PlaySound(e_PlaySoundType.Click);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
    }

    public void OpenComment()
    {
        TJSDKBase.Instance.AnalyzeEvent("start_menu");
        AudioManager.PlaySound(e_PlaySoundType.Click);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Comment);
    }

    public void OpenRedeem()
    {
        TJSDKBase.Instance.AnalyzeEvent("gift_menu");
        AudioManager.PlaySound(e_PlaySoundType.Click);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Redeem);
    }

    /// <summary>
    /// Turns both music and sound off and shows the off icon.
    /// </summary>
    public void OpenVoice()
    {
        TJSDKBase.Instance.AnalyzeEvent("music_button");
        AudioManager.MusicSwitch = false;
        AudioManager.SoundSwitch = false;
        voiceOff.SetActive(true);
        voiceOn.SetActive(false);
    }

    public void CloseVoice()
    {
        TJSDKBase.Instance.AnalyzeEvent("music_button");
        // Turns both switches back on; the button sound plays after they are set.
        AudioManager.MusicSwitch = true;
        AudioManager.SoundSwitch = true;
        AudioManager.PlaySound(e_PlaySoundType.Button);
        voiceOff.SetActive(false);
        voiceOn.SetActive(true);
    }

    public void NoADBtnClick()
    {
        // On success, product "2" sets NoAd, hides the button and removes the push ad; a failure
        // only shows a tip.
        TJSDKBase.Instance.PayAndroid("2", "2元去广告", "2元去广告", (result) =>
        {
            if (result)
            {
                GameManager.instance.NoAd = true;
                noAdBtn.SetActive(false);
                GameManager.instance.ShowTip("购买成功");
                Destroy(pushAd);
            }
            else
            {
                GameManager.instance.ShowTip("购买失败");
            }
        });
    }
}
