/*
 * Keeps the UI panels under MainCanvas as a stack in SceneList. OpenScene pushes a panel in front,
 * CloseScene and CloseAll pop panels, and ChangeTo replaces the whole stack behind a fade. Awake
 * finds each panel by its enum name, sizes the canvas to the screen's aspect ratio, and builds a
 * transparent full-screen ForbidClick overlay. That overlay blocks input during changes and serves
 * as the fade layer. All other methods use the static instance and lists set up here.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
    public static SceneManager instance;

    public Transform URAnchor; //画布右上角锚点
    public Transform MainCanvas;
    [HideInInspector]
    public SceneCtrl[] Scenes;

    GameObject ForbidClickObj; //禁止点击

    public enum SceneName
    {
        Game,
        Finish,
        Title,
        Shop,
        Revive,
        Redeem,
        Comment,
        Mission,
        none
    }
    /// <summary>
    /// Static, so the open-panel stack is shared by the whole class. The last entry is the panel
    /// shown on top.
    /// </summary>
    public static List<SceneName> SceneList = new List<SceneName>();

    public static SceneName NextScene; // 下一个将要打开的场景
    public static SceneName LastChangeScene; // 上一个切换到的场景（在not场景跳转到目的场景之前的场景

    public static SceneName CurrentScene // 当前展示的场景
    {
        get
        {
            if (SceneList.Count == 0)
                return SceneName.none;
            else
                return SceneList[SceneList.Count - 1];
        }
    }
    public static SceneName LastScene // 上一个场景
    {
        get
        {
            if (SceneList.Count <= 1)
                return SceneName.none;
            else
                return SceneList[SceneList.Count - 2];
        }
    }

    void Awake()
    {
        instance = this;

        #region Init
        // Only the first eight enum values (Game to Mission) are loaded, and each needs a child of
        // MainCanvas with exactly that name; none has no panel.
        Scenes = new SceneCtrl[8];
        for (int i = 0; i < 8; i++)
        {
            Scenes[i] = MainCanvas.Find(((SceneName)i).ToString()).GetComponent<SceneCtrl>();
        }

        float width = Screen.width * 1.0f;
        float height = Screen.height * 1.0f;
        // Makes the canvas height equal its width times height/width of the screen. With URAnchor
        // at x = 3.6 on a 1080x1920 screen, the size becomes (7.2, 12.8).
        float offset = URAnchor.position.x * height / width - URAnchor.position.y;
        MainCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(URAnchor.position.x, URAnchor.position.y + offset) * 2f;
        ForbidClickObj = new GameObject();
        ForbidClickObj.name = "ForbidClick";
        ForbidClickObj.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        // The overlay's size is the screen size in pixels divided by 100.
        ForbidClickObj.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height) / 100;
        Debug.Log(ForbidClickObj.GetComponent<RectTransform>().sizeDelta);
        ForbidClickObj.transform.SetParent(MainCanvas);
        // As the last sibling, the overlay draws over the panels; z of -9.5 also places it in
        // front of them.
        ForbidClickObj.transform.SetAsLastSibling();

        DateSetting.SetLocalPositionZ(ForbidClickObj.transform, -9.5f);
        ForbidClickObj.SetActive(false);
        #endregion
    }

    //切换到场景
    public void ChangeTo(SceneName scenename, Action _action = null)
    {
        StartCoroutine(IE_ChangeScene(scenename, _action));
    }

    IEnumerator IE_ChangeScene(SceneName scenename, Action _action = null)
    {
        ForbidClick(true); //禁止点击

        #region 过渡
        float ImageAlpha = 0;
        DOTween.To(() => ImageAlpha, x => ImageAlpha = x, 1, 0.4f).OnUpdate(() =>
        {
            ForbidClickObj.GetComponent<Image>().SetImageA(ImageAlpha);
        });

        yield return new WaitForSeconds(0.5f);
        #endregion

        // Recorded before CloseAll empties the stack, so the panel being left is still known here.
        LastChangeScene = CurrentScene;
        CloseAll();
        OpenScene(scenename); //打开场景

        // The action runs after the new panel is open but before the fade-out, while input is
        // still blocked.
        _action?.Invoke();

        #region 过渡
        // After a 0.1 s delay, the fade-out runs for 0.5 s, and clicks come back only when it
        // completes.
        DOTween.To(() => ImageAlpha, x => ImageAlpha = x, 0, 0.5f)
            .SetEase(Ease.Linear).SetDelay(0.1f)
            .OnUpdate(() =>
            {
                ForbidClickObj.GetComponent<Image>().SetImageA(ImageAlpha);
            })
            .OnComplete(() =>
            {
                ForbidClick(false);//启用点击
            });
        #endregion
    }

    //打开场景
    public void OpenScene(SceneName scenename)
    {
        SceneList.Add(scenename);
        // Each panel added to the stack is placed 2 units nearer: the first at z 0, the second at
        // -2, the third at -4.
        DateSetting.SetPositionZ(Scenes[(int)scenename].transform, -SceneList.Count * 2 + 2);
        // childCount - 2 places the panel just below the last child, which keeps the ForbidClick
        // overlay on top.
        Scenes[(int)scenename].transform.SetSiblingIndex(MainCanvas.childCount - 2);

        StartCoroutine(CantClick());

        //打开场景
        Scenes[(int)scenename].OpenScene();
    }

    IEnumerator CantClick(float t = 0.2f)
    {
        // Skipped while the overlay is visible during a fade, so this short block cannot turn the
        // overlay off in the middle of a ChangeTo.
        if (ForbidClickObj.GetComponent<Image>().color.a > 0)
            yield break;

        ForbidClick(true);//禁止点击
        yield return new WaitForSeconds(t);
        ForbidClick(false);//启用点击
    }

    /// <summary>
    /// 禁止点击
    /// </summary>
    /// <param name="isforbid"></param>
    public void ForbidClick(bool isforbid)
    {
        ForbidClickObj.SetActive(isforbid);
    }

    //关闭场景
    public void CloseScene(SceneName scenename)
    {
        // Closing a panel that is not open does nothing; List.Remove drops only the first matching
        // entry.
        if (!SceneList.Contains(scenename))
            return;

        Scenes[(int)scenename].CloseScene();
        SceneList.Remove(scenename);
    }

    //关闭所有场景
    public void CloseAll()
    {
        foreach (var scenename in SceneList)
        {
            // CloseScene is called on every listed panel before the list is cleared.
            Scenes[(int)scenename].CloseScene();
        }
        SceneList.Clear();
    }
}
