/*
 * Base for UI panels. A panel blocks clicks unless its CanvasGroup is fully opaque, fades in when
 * opened and hides at once when closed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class SceneCtrl : MonoBehaviour, ICanvasRaycastFilter
{
    [HideInInspector]
    public CanvasGroup cg;

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Clicks pass only at alpha exactly 1, so the panel ignores them during the 0.2 s fade-in.
        return CG.alpha == 1;
    }

    /// <summary> 自身Group组件 </summary>
    public CanvasGroup CG
    {
        get
        {
            if (cg == null)
            {
                cg = GetComponent<CanvasGroup>();
            }

            if (cg == null)
            {
                cg = gameObject.AddComponent<CanvasGroup>();
            }

            return cg;
        }
    }

    /// <summary>
    /// 开启场景
    /// </summary>
    public virtual void OpenScene()
    {
        CG.DOKill();
        CG.alpha = 0;
        this.gameObject.SetActive(true);
        // SetUpdate(true) makes the fade use unscaled time, so it still runs when Time.timeScale
        // is 0.
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
    }

    /// <summary>
    /// 关闭场景
    /// </summary>
    public virtual void CloseScene()
    {
        this.gameObject.SetActive(false);
    }
}
