using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipManager : MonoBehaviour
{
    public static TipManager ins;
    public GameObject tipManeger;

    // Start is called before the first frame update
    void Start()
    {
        // ins is set only in Start, so ShowText cannot be reached through ins before this object's
        // first frame.
        ins = this;
    }

    public void ShowText(string text)
    {
        var tipObj = Instantiate(tipManeger);
        tipObj.GetComponentInChildren<Text>().text = text;
        tipObj.transform.SetParent(this.transform,false);
        // The tip rises 100 local units over one second and then destroys itself, so tips need no
        // cleanup.
        tipObj.transform.DOLocalMoveY(100, 1).OnComplete(()=>
        {
            Destroy(tipObj);
        });
        // Activated last, so the template prefab may be kept inactive.
        tipObj.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
