/*
 * Runs the car shop panel. Opening it shows the current skin and the coin count, and hides the ad
 * button when ads are unavailable. A light effect spins each frame. The ad and purchase handlers
 * add coins only when their callback reports success.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class ShopScene : SceneCtrl
{
    public GameObject example;
    public GameObject lightEffect;
    public Text coin;
    public static ShopScene instance;
    public RuntimeAnimatorController ani;
    public GameObject carRoot;
    public GameObject adBtn;
    void Awake()
    {
        instance = this;
    }


    void OnEnable()
    {
        CheckUsingSkin();
        coin.text = GameManager.instance.Coin.ToString();
        GameManager.instance.BreathAni(adBtn, 1.05f, 0.95f, 0);
        if (!GameManager.instance.HasAD())
        {
            adBtn.SetActive(false);
        }
    }

    void Update()
    {
        // Turns 1.5 degrees per frame, scaled by timeScale, so at 60 fps it turns 90 degrees per
        // second and it stops while the game is paused.
        lightEffect.transform.Rotate(Vector3.forward * -1.5f * Time.timeScale);
    }

    public void CheckUsingSkin()
    {
        example.GetComponent<Image>().sprite = SpriteManager.instance.LoadSprite(GameManager.instance.CurrentSkin);
    }

    public void Back()
    {
        SceneManager.instance.CloseScene(SceneManager.SceneName.Shop);
    }

    public void WatchAD()
    {
        if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent((result) =>
            {
                if (result)
                {
                    // Adds 20 coins only on a true result; anything else shows a tip.
                    GameManager.instance.Coin += 20;
                    GameManager.instance.ShowTip("恭喜获得20金币");
                }
                else
                {
                    GameManager.instance.ShowTip("暂无广告");
                }
            }, null);

        }
        else
        {
            GameManager.instance.ShowTip("暂无广告");
        }
    }

    public void Buy()
    {
        // Product "1" credits 800 coins on success, and a failed result only shows a tip.
        TJSDKBase.Instance.PayAndroid("1", "800金币", "800金币", (result) =>
        {
            if (result)
            {
                GameManager.instance.Coin += 800;
                GameManager.instance.ShowTip("购买成功");
            }
            else
            {
                GameManager.instance.ShowTip("购买失败");
            }
        });
    }

}
