/*
 * Animates an explosion by tweening six parts outward for half a second, then destroys itself, and
 * the resulting disable routes the game to a revive offer or the finish scene.
 */
using DG.Tweening;
using UnityEngine;

public class Boom : MonoBehaviour
{
    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;
    public GameObject obj4;
    public GameObject obj5;
    public GameObject obj6;

    private void OnEnable()
    {
        obj1.gameObject.transform.DOScale(new Vector3(3,3,3), 0.5f).OnComplete(()=> {
            Destroy(this.gameObject, 0.2f);
        });
        obj2.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f);
        obj3.transform.DOLocalMoveY(2, 0.5f);
        obj4.transform.DOLocalMoveX(-2, 0.5f);
        obj5.transform.DOLocalMoveX(2, 0.5f);
        obj6.transform.DOLocalMoveY(-2, 0.5f);
    }

    private void OnDisable()
    {
        // Runs on destruction too; the revive scene opens only if no revive has been used yet and
        // an ad is available.
        if (!GameManager.instance.HasRevive&&GameManager.instance.HasAD())
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.Revive);
        }
        else
        {
            SceneManager.instance.ChangeTo(SceneManager.SceneName.Finish);
        }
    }
}
