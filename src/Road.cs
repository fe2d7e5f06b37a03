/*
 * Sets up a road piece each time it is enabled: it takes the road and background colors from
 * GameScene, may show a coin point with a 10 percent chance, and on straight pieces may open a
 * hole whose chance grows with CurrentScore. PlayerCon counts passTime and, on the second pass,
 * spawns the next piece and destroys this one.
 */
using UnityEngine;


public class Road : MonoBehaviour
{
    public GameObject revivePoint;
    public GameObject coinPoint;
    public RoadType type;
    public GameObject startPoint;
    public GameObject endPoint;
    public int passTime;
    public SpriteRenderer roadRenderer;
    public SpriteRenderer mask;
    public float halfSize;
    public GameObject hole;

    private void OnEnable()
    {
        roadRenderer.color = GameScene.instance.road;
        if (type == RoadType.Straight)
        {
            hole.GetComponent<SpriteRenderer>().color = GameScene.instance.bg;
            // Dividing by the piece's own y scale cancels it, so the hole keeps an effective y
            // scale of 2 however far the straight piece is stretched.
            hole.transform.localScale = new Vector3(2, 2 / transform.localScale.y, 1);
        }
        if (type == RoadType.Cross)
        {
            // Cross pieces tint their mask with the road color at a fixed partial alpha.
            mask.color = new Color(GameScene.instance.road.r, GameScene.instance.road.g, GameScene.instance.road.b, 0.6039216f);
        }
        if (type != RoadType.Straight)
        {
           // Random.Range with int arguments excludes the upper bound, so r runs from 1 to 100 and
           // r <= 10 is a 10 percent chance.
           int r=Random.Range(1, 101);
            if (r<= 10)
            {
                coinPoint.SetActive(true);
                if (type == RoadType.BigCurve)
                {
                    // On big curves the coin point is turned half a turn past the parent's z
                    // angle; on small curves it copies that angle.
                    coinPoint.transform.rotation =Quaternion.Euler(0,0,transform.parent.eulerAngles.z+180);
                }
                else if (type == RoadType.SmallCurve)
                {
                    coinPoint.transform.rotation =Quaternion.Euler(0, 0,transform.parent.eulerAngles.z);
                }
            }
        }
        else if (type == RoadType.Straight)
        {
            int zz = Random.Range(1, 101);
            if (zz <= 10)
            {
                coinPoint.SetActive(true);
                // The int cast truncates, so a z rotation from 0 up to just under 1 degree takes
                // the first branch; otherwise the y scale is divided out of x instead, and the
                // coin point copies the parent's rotation.
                if ((int)transform.rotation.eulerAngles.z == 0)
                {
                    coinPoint.transform.localScale = new Vector3(0.6f, 0.74f / gameObject.transform.localScale.y, 1);
                }
                else
                {
                    coinPoint.transform.localScale = new Vector3(0.6f / gameObject.transform.localScale.y, 0.74f, 1);
                    coinPoint.transform.rotation = transform.parent.rotation;
                }
            }
        }
        if (type == RoadType.Straight)
        {
            // Holes start at score 600 with a 20 percent chance, which rises by 10 points for each
            // further 200 of score and reaches 80 percent from 1800; below 600 no hole is opened
            // here. For example, a CurrentScore of 1050 falls in the 1000 to 1200 band, so an r
            // from 1 to 40 opens the hole.
            if (GameManager.instance.CurrentScore >= 600 && GameManager.instance.CurrentScore < 800)
            {
                Debug.Log("-----");
                int r = Random.Range(1, 101);
                if (r <= 20)
                {
                    hole.SetActive(true);
                }
            }
            else if (GameManager.instance.CurrentScore >= 800 && GameManager.instance.CurrentScore < 1000)
            {
                Debug.Log("-----");
                int r = Random.Range(1, 101);
                if (r <= 30)
                {
                    hole.SetActive(true);
                }
            }
            else if (GameManager.instance.CurrentScore >= 1000 && GameManager.instance.CurrentScore < 1200)
            {
                Debug.Log("-----");
                int r = Random.Range(1, 101);
                if (r <= 40)
                {
                    hole.SetActive(true);
                }
            }
            else if (GameManager.instance.CurrentScore >= 1200 && GameManager.instance.CurrentScore < 1400)
            {
                Debug.Log("-----");
                int r = Random.Range(1, 101);
                if (r <= 50)
                {
                    hole.SetActive(true);
                }
            }
            else if (GameManager.instance.CurrentScore >= 1400 && GameManager.instance.CurrentScore < 1600)
            {
                Debug.Log("-----");
                int r = Random.Range(1, 101);
                if (r <= 60)
                {
                    hole.SetActive(true);
                }
            }
            else if (GameManager.instance.CurrentScore >= 1600 && GameManager.instance.CurrentScore < 1800)
            {
                Debug.Log("-----");
                int r = Random.Range(1, 101);
                if (r<= 70)
                {
                    hole.SetActive(true);
                }
            }
            else if (GameManager.instance.CurrentScore >= 1800 )
            {
                Debug.Log("-----");
                int r = Random.Range(1, 101);
                if (r <= 80)
                {
                    hole.SetActive(true);
                }
            }
        }
    }
}
