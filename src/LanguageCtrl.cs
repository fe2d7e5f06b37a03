using UnityEngine;
using UnityEngine.UI;

public class LanguageCtrl : MonoBehaviour
{

    private Text ShowText;
    public int ID = -1;//默认ID

    private void Awake ()
    {
        ShowText=GetComponent<Text>();
    }
    /// <summary>
    /// Subscribes on enable and applies the text right away, so the label is correct even if the
    /// language changed while it was disabled.
    /// </summary>
    private void OnEnable ()
    {
        LanguageManager.ChangeLanguage += Check;
        Check ();
    }

    private void OnDisable ()
    {
        LanguageManager.ChangeLanguage -= Check;
    }

    private void Check ()
    {
        // -1 marks a label with no matching row, and Array is null while localization is off; either
        // way the label is left as it is.
        if(ID==-1||LanguageManager.Array==null)return;

        // The row is chosen by ID and the column by the language index, so column order in the
        // file must follow LanguageType.
        ShowText.text=LanguageManager.Array [ID] [LanguageManager.LanguageID];
    }
}
