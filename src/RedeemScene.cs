/*
 * Checks a typed redeem code and grants its reward once per device. A valid code is one of three
 * five-letter prefixes followed by four characters that must parse to a number from 1 to 9999.
 * Each prefix unlocks its own skin flag plus 50 coins and is then blocked by a PlayerPrefs key of
 * the same name. Text that matches no prefix gets no response.
 */
using UnityEngine;
using UnityEngine.UI;
public class RedeemScene : SceneCtrl
{
    public InputField code;
    void OnEnable()
    {
        // Clears the previous entry each time the panel opens.
        code.text = null;
    }

    public void Close()
    {
        AudioManager.PlaySound(e_PlaySoundType.Click);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Redeem);
    }

    public void Confirm()
    {
        if (code.text == string.Empty || code.text == null)
        {
            GameManager.instance.ShowTip("兑换码不能为空");
        }
        else if (code.text.StartsWith("AZJFC") && code.text.Length == 9)
        {
            // The used-prefix check comes before parsing, so a second code with the same prefix is
            // refused even if its number differs.
            if (PlayerPrefs.HasKey("AZJFC"))
            {
                GameManager.instance.ShowTip("已经使用过该类型的兑换码");
            }
            else
            {
                // Four digits such as 0042 parse to 42 and pass the range check, while 0000 gives
                // 0 and fails.
                string s = code.text.Substring(5);
                int i = 0;
                try
                {
                    // A parse failure leaves i at 0, which the range check then rejects as well.
                    i = int.Parse(s);
                }
                catch (System.Exception)
                {
                    GameManager.instance.ShowTip("请输入正确的兑换码");
                }
                if (i >= 1 && i <= 9999)
                {
                    // Setting the prefix key marks this code type as used for all later calls.
                    PlayerPrefs.SetInt("AZJFC", 1);
                    GameManager.instance.ShowTip("恭喜您，获得了一个车子皮肤及50金币");
                    GameManager.instance.Coin += 50;
                    PlayerPrefs.SetInt("Skin6", 1);
                }
                else
                {
                    GameManager.instance.ShowTip("请输入正确的兑换码");
                }
            }
        }
        else if (code.text.StartsWith("BZJFC") && code.text.Length == 9)
        {
            // Same flow as the first prefix, but it unlocks a different skin flag.
            if (PlayerPrefs.HasKey("BZJFC"))
            {
                GameManager.instance.ShowTip("已经使用过该类型的兑换码");
            }
            else
            {
                string s1 = code.text.Substring(5);
                int i1 = 0;
                try
                {
                    i1 = int.Parse(s1);
                }
                catch (System.Exception)
                {
                    GameManager.instance.ShowTip("请输入正确的兑换码");
                }
                if (i1 >= 1 && i1 <= 9999)
                {
                    PlayerPrefs.SetInt("BZJFC", 1);
                    GameManager.instance.ShowTip("恭喜您，获得了一个车子皮肤及50金币");
                    GameManager.instance.Coin += 50;
                    PlayerPrefs.SetInt("Skin11", 1);
                }
                else
                {
                    GameManager.instance.ShowTip("请输入正确的兑换码");
                }
            }
        }
        else if (code.text.StartsWith("CZJFC") && code.text.Length == 9)
        {
            if (PlayerPrefs.HasKey("CZJFC"))
            {
                GameManager.instance.ShowTip("已经使用过该类型的兑换码");
            }
            else
            {
                string s2 = code.text.Substring(5);
                int i2 = 0;
                try
                {
                    i2 = int.Parse(s2);
                }
                catch (System.Exception)
                {
                    GameManager.instance.ShowTip("请输入正确的兑换码");
                }
                if (i2 >= 1 && i2 <= 9999)
                {
                    PlayerPrefs.SetInt("CZJFC", 1);
                    GameManager.instance.ShowTip("恭喜您，获得了一个车子皮肤及50金币");
                    GameManager.instance.Coin += 50;
                    PlayerPrefs.SetInt("Skin12", 1);
                }
                else
                {
                    GameManager.instance.ShowTip("请输入正确的兑换码");
                }
            }
        }
        
    }
}
