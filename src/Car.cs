/*
 * Drives one skin entry in the shop list, where the entry's sibling index is the skin id used for
 * its sprite, for CurrentSkin and for the PlayerPrefs key "Skin" plus that index. The key's
 * presence marks the skin as owned, and CheckSkin and CheckMaterial read it to show buy, use or
 * the selected dot and to apply unlockMaterial to skins not yet owned. Use and Buy switch the
 * selection, update the previously selected entry's children and let ShopScene refresh.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour
{
    public Material unlockMaterial;
    public Image skin;
    public Button buy;
    public Button use;
    public GameObject root;
    private static System.Action dz;
    public GameObject price;
    public GameObject dot;
    private void Awake()
    {
        skin = this.gameObject.transform.GetChild(0).GetComponent<Image>();
    }
    private void OnEnable()
    {
        // The sprite is looked up by sibling index, so reordering the shop entries changes which
        // sprite each entry shows.
        skin.sprite = (SpriteManager.instance.LoadSprite(transform.GetSiblingIndex()));
        CheckMaterial();
        CheckSkin();
    }

    public void CheckSkin()
    {
        if (PlayerPrefs.HasKey("Skin"+this.transform.GetSiblingIndex()))
        {
                buy.gameObject.SetActive(false);
                price.SetActive(false);
                dot.SetActive(false);
            // An owned skin shows the dot only while it is selected, and the use button otherwise.
            if (GameManager.instance.CurrentSkin == this.transform.GetSiblingIndex())
            {
                use.gameObject.SetActive(false);
                dot.gameObject.SetActive(true);
            }
            else
            {
                use.gameObject.SetActive(true);
                dot.SetActive(false);
            }
        }
        else
        {
            buy.gameObject.SetActive(true);
            dot.SetActive(false);
        }
    }

    public void CheckMaterial()
    {
        if (PlayerPrefs.HasKey("Skin" + this.transform.GetSiblingIndex()))
        {
            skin.material = null;
        }
        else
        {
            skin.material = unlockMaterial;
        }
    }

    public void Use()
    {
        AudioManager.PlaySound(7, false);
        // On the previously selected entry, child 2 is turned back on unless that entry is index
        // 0, and child 4 is always hidden.
        if (GameManager.instance.CurrentSkin!=0)
        {
        this.transform.parent.GetChild(GameManager.instance.CurrentSkin).GetChild(2).gameObject.SetActive(true);
        }
        this.transform.parent.GetChild(GameManager.instance.CurrentSkin).GetChild(4).gameObject.SetActive(false);
        GameManager.instance.CurrentSkin = this.transform.GetSiblingIndex();
        CheckSkin();
        root.GetComponent<ShopScene>().CheckUsingSkin();
        dot.SetActive(true);
    }

    public void Buy()
    {
        // A skin costs 100 coins; ownership is saved before CurrentSkin changes, so the later
        // CheckSkin and CheckMaterial already see it as owned.
        if (GameManager.instance.Coin >= 100)
        {
            AudioManager.PlaySound(5, false);
            if (GameManager.instance.CurrentSkin != 0)
            {
                this.transform.parent.GetChild(GameManager.instance.CurrentSkin).GetChild(2).gameObject.SetActive(true);
            }
            this.transform.parent.GetChild(GameManager.instance.CurrentSkin).GetChild(4).gameObject.SetActive(false);
            PlayerPrefs.SetInt("Skin" + this.transform.GetSiblingIndex(), 1);
            GameManager.instance.CurrentSkin = this.transform.GetSiblingIndex();
            root.GetComponent<ShopScene>().CheckUsingSkin();
            GameManager.instance.Coin -= 100;
            CheckSkin();
            CheckMaterial();
        }
        else
        {
            AudioManager.PlaySound(8, false);
            // Shows a tip, then plays ShopScene's animator controller on its ad button through
            // BreathAni and clears the controller again when the callback runs.
            GameManager.instance.ShowTip("您的金币不够～");
            ShopScene.instance.adBtn.transform.DOKill();
            ShopScene.instance.adBtn.GetComponent<Animator>().runtimeAnimatorController = ShopScene.instance.ani;
            GameManager.instance.BreathAni(ShopScene.instance.adBtn, 1.05f, 0.95f, 1, () => {
                ShopScene.instance.adBtn.GetComponent<Animator>().runtimeAnimatorController = null;
            });
        }
    }
}
