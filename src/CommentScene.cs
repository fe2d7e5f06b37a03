/*
 * Runs the rate-the-game panel. Comment sets the Comment flag, opens the app-rating call and
 * starts a coroutine that pays 100 coins later. Close plays a click sound and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommentScene : SceneCtrl
{
    public void Close()
    {
        AudioManager.PlaySound(2);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Comment);
    }
    public void Comment()
    {
        StartCoroutine("CommentAward");
        PlayerPrefs.SetInt("Comment", 1);
        TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.m4399);
    }

    IEnumerator CommentAward()
    {
        // WaitForSeconds counts scaled time, so 600 means ten minutes at a time scale of 1.
        yield return new WaitForSeconds(600f);
        GameManager.instance.ShowTip("恭喜获得100金币");
        GameManager.instance.Coin += 100;
        PlayerPrefs.SetInt("CommentAward", 1);
    }
}
