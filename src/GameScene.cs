/*
 * Runs the main play screen. Each enable resets the run, builds the opening road and plays the
 * intro and tutorial tweens. While the player's run is on, each frame turns elapsed time into the
 * score. State is shared through the GameManager and MapManager singletons and the player's
 * PlayerCon flag, and Awake sets the static instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class GameScene : SceneCtrl
{
    public static GameScene instance;
    public float timer;
    public Text timerText;
    public Color[] bgColor;
    public Color[] roadColor;
    public GameObject mapRoot;
    public GameObject player;
    public Color bg;
    public Color road;
    public GameObject mask;
    public GameObject line;
    public GameObject text;

    public Text coin;

    public GameObject teach;
    public GameObject left;
    public GameObject right;
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        coin.text = GameManager.instance.Coin.ToString();
        Ani();
        GameStart();
        GetRandomColor();
    }
    public void Ani()
    {
        text.SetActive(true);
        line.SetActive(true);
        // The title text grows after a one second delay, then hides while the line shrinks away.
        // Both scales are reset so the next enable replays from the same start.
        text.transform.DOScale(new Vector3(0.04f, 0.04f, 1), 0.4f).SetDelay(1).OnComplete(() =>
        {
            text.SetActive(false);
            text.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            line.transform.DOScaleX(0, 0.3f).OnComplete(() =>
            {
                line.SetActive(false);
                line.transform.localScale = Vector3.one;
            });
        });
        Teach();
    }

    public void Teach()
    {
        // Tints the left hint and returns it to white, then does the same to the right one, and
        // finally fades the whole tutorial panel out; GameStart sets its alpha back to 1.
        left.GetComponent<Image>().DOColor(new Color(1, 1, 79 / 255f, 1), 0.3f).SetDelay(3.5f).OnComplete(() =>
        {
            left.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.3f);
            right.GetComponent<Image>().DOColor(new Color(1, 1, 79 / 255f, 1), 0.3f).SetDelay(1.5f).OnComplete(() =>
            {
                right.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.3f).OnComplete(() =>
                {
                    teach.GetComponent<CanvasGroup>().DOFade(0, 0.3f);
                });
            });
        });
    }

    public void SelectColor()
    {
        // Random.Range with ints excludes the upper bound, so num runs from 0 to 9 and bgColor
        // needs at least ten entries.
        int num = Random.Range(0, 10);
        bg = bgColor[num];
        road = new Color(254 / 255f, 142 / 255f, 94 / 255f);
        Camera.main.backgroundColor = new Color(238 / 255f, 229 / 255f, 224 / 255f);
    }

    public void GameStart()
    {
        TJSDKBase.Instance.AnalyzeEventBegin("game_start1");
        teach.GetComponent<CanvasGroup>().alpha = 1;
        SelectColor();
        mask.SetActive(true);
        GameManager.instance.Speed = 2f;
        GameManager.instance.CurrentScore = 0;
        MapManager.instance.CreateStartRoad();
        GameManager.instance.HasRevive = false;
        timer = 0;
        for (int i = 0; i < 7; i++)
        {
            MapManager.instance.CreateNewRoad();
        }
        Teach();
    }

    void Update()
    {
        if (player.GetComponent<PlayerCon>().gameStart)
        {
            timer += Time.deltaTime;

            // Ten points per second, truncated: after 3.47 s the score is 34.
            GameManager.instance.CurrentScore = (int)(timer * 10);
            timerText.text = GameManager.instance.CurrentScore.ToString();
        }

    }

    public void GetRandomColor()
    {

    }

}
