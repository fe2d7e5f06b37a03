/*
 * Offers a revive after a crash. A slider drains over five seconds and, if it empties, the game
 * moves on to the finish screen. Revive pauses the countdown while a rewarded ad runs. On success
 * it puts the car back at its current road's revive point with a matching heading, restarts the
 * run at low speed and ramps the speed back up; otherwise the countdown resumes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class ReviveScene : SceneCtrl
{
    public Slider time;
    public GameObject player;
    public Text currentScore;
    public Text highScore;
    public GameObject text;
    void OnEnable()
    {
        currentScore.text = GameManager.instance.CurrentScore.ToString();
        highScore.text = "最高纪录  " + GameManager.instance.HighScore.ToString();
        time.value = 1;
        // When the tween completes on its own, ShowFinish runs. Revive kills the tween on success,
        // so its completion does not fire after that.
        time.DOValue(0, 5).OnComplete(() =>
        {
            ShowFinish();
        });
        GameManager.instance.BreathAni(text, 0.011f, 0.009f, 0);
    }

    public void Revive()
    {
        // Pausing rather than killing lets DOPlay resume the countdown where it stopped if no ad
        // plays.
        time.DOPause();
        if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent((result) =>
            {
                if (result)
                {
                    TJSDKBase.Instance.AnalyzeEvent("restart_over");
                    player.SetActive(true);
                    AudioManager.PlaySound(e_PlaySoundType.Click);
                    GameManager.instance.HasRevive = true;
                    SetReviveRotation();

                    player.GetComponent<PlayerCon>().gameStart = true;
                    player.GetComponent<PlayerCon>().runSpeed = 0.2f;
                    // RecoverSpeed adds 0.036 every 0.1 s. With Speed 2 it climbs from 0.2 in
                    // about 50 ticks, roughly five seconds.
                    InvokeRepeating("RecoverSpeed", 0, 0.1f);
                    time.DOKill();
                    SceneManager.instance.CloseScene(SceneManager.SceneName.Revive);
                }
                else
                {
                    GameManager.instance.ShowTip("暂无广告");
                    time.DOPlay();
                }
            }, null);


        }
        else
        {
            time.DOPlay();
            GameManager.instance.ShowTip("暂无广告");
        }
    }

    public void RecoverSpeed()
    {
        // The run speed is not clamped, so it can end up as much as 0.036 above Speed when the
        // repeat is cancelled.
        if (player.GetComponent<PlayerCon>().runSpeed >= GameManager.instance.Speed)
        {
            CancelInvoke("RecoverSpeed");

        }
        else
        {
            player.GetComponent<PlayerCon>().runSpeed += 0.036f;
        }

    }
    /// <summary>
    /// Picks the car heading from the current road's type and z rotation, then moves the car to
    /// that road's revive point. pc.currentRoad must be set and must carry a Road component.
    /// </summary>
    void SetReviveRotation()
    {
        PlayerCon pc = player.GetComponent<PlayerCon>();
        GameObject point = pc.currentRoad.GetComponent<Road>().revivePoint;
        Road road = pc.currentRoad.GetComponent<Road>();

        if (road.type == RoadType.Straight)
        {
            // MapManager lays a straight that runs toward -x at 270, the heading the car calls 90.
            player.transform.rotation = Quaternion.Euler(0, 0, -pc.currentRoad.transform.rotation.eulerAngles.z);
        }
        else if (road.type == RoadType.SmallCurve)
        {
            // Euler z lies in 0 to 360 and the cast truncates. Both curve types map 0 and 180 to
            // -45 and map 90 and 270 to 45. A reading such as 89.99 becomes 89 and keeps the
            // previous heading.
            if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 0)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
            }
            else if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 90)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }
            else if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 180)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
            }
            else if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 270)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }
        }
        else if (road.type == RoadType.BigCurve)
        {
            if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 0)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
            }
            else if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 90)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }
            else if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 180)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
            }
            else if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 270)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }
        }
        else if (road.type == RoadType.Cross)
        {
            // Crossings handle only 0, giving 135, and 90, giving -135. Other angles keep the
            // car's current rotation.
            if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 0)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 135));
            }
            else if ((int)pc.currentRoad.transform.rotation.eulerAngles.z == 90)
            {
                player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -135));
            }
        }
        player.transform.position = point.transform.position;
    }

    public void ShowFinish()
    {
        TJSDKBase.Instance.AnalyzeEvent("skip_over");
        AudioManager.PlaySound(e_PlaySoundType.Click);
        // Killing the tween is harmless when this runs from the tween's own completion, and it
        // stops the countdown when ShowFinish is reached any other way.
        time.DOKill();
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Finish, null);
    }

}
