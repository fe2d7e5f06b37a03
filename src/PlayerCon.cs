/*
 * Controls the player car: Update steers it from the left and right flags, and once gameStart is
 * set, Move drives it forward along its facing. Trigger callbacks read the layer of what the car
 * touches to end the game, switch the one-way entry and exit checks, count road passes that spawn
 * new road pieces, and start the camera follow. GameOver stops the car, spawns the boom object and
 * deactivates the car, leaving Boom to choose the next scene.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerCon : MonoBehaviour
{
    public GameObject boom;
    /// <summary>
    /// Degrees per second added to currentRot while a turn button is held.
    /// </summary>
    private float rotateSpeed = 180.0f;
    public float runSpeed = 2.5f;

    public bool left;
    public bool right;

    public Rigidbody2D rig;

    /// <summary>
    /// igEnter and igExit are flipped together when the car leaves Enter1 or Exit1 colliders; the
    /// one that is true lets contact with that kind of collider pass, and contact with the other
    /// kind ends the game.
    /// </summary>
    public bool igExit;
    public bool igEnter = true;

    public bool gameStart;
    public GameObject finish;
    public GameObject currentRoad;
    public GameObject carLight;
    public GameObject shadow;
    public Vector2 speedBeforeDie;

    public bool cameraMove;
    private float rotateLerpSpeed = 5;
    public float currentRot;
    private void Awake()
    {
        rig = this.gameObject.GetComponent<Rigidbody2D>();

    }


    void Start()
    {
        CheckSkin();
    }

    /// <summary>
    /// Called from both Start and OnEnable, so a skin chosen while the car was inactive shows once
    /// it is enabled again; the shadow gets the same sprite.
    /// </summary>
    public void CheckSkin()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = SpriteManager.instance.LoadSprite(GameManager.instance.CurrentSkin);
        shadow.gameObject.GetComponent<SpriteRenderer>().sprite = SpriteManager.instance.LoadSprite(GameManager.instance.CurrentSkin);
    }

    private void OnEnable()
    {
        CheckSkin();
    }

    /// <summary>
    /// Fades the light's alpha to 0 over one second and back to 1 over the next, then calls itself,
    /// so the blink repeats indefinitely.
    /// </summary>
    public void LightSplash()
    {
        carLight.GetComponent<SpriteRenderer>().DOColor(new Color(carLight.GetComponent<SpriteRenderer>().color.r, carLight.GetComponent<SpriteRenderer>().color.g, carLight.GetComponent<SpriteRenderer>().color.b, 0), 1).OnComplete(()=> {
            carLight.GetComponent<SpriteRenderer>().DOColor(new Color(carLight.GetComponent<SpriteRenderer>().color.r, carLight.GetComponent<SpriteRenderer>().color.g, carLight.GetComponent<SpriteRenderer>().color.b,1), 1).OnComplete(() => {
                LightSplash();
            });
        });
    }
    /// <summary>
    /// All four branches give the same vector: runSpeed times (-sin z, cos z), with z converted
    /// from degrees to radians, which is the transform's up direction. For example, z = 90 gives
    /// (-1, 0), so the car moves left at 2.5 units per second with the default runSpeed.
    /// </summary>
    public void Move()
    {
        if (gameObject.transform.rotation.eulerAngles.z >= 270 && transform.rotation.eulerAngles.z < 360)
        {
            rig.velocity =
                new Vector2((Mathf.Sin(0.017453292f * (360 - transform.rotation.eulerAngles.z))),
                (Mathf.Cos(0.017453292f * (360 - transform.rotation.eulerAngles.z)))) * runSpeed;
        }
        else if (transform.rotation.eulerAngles.z >= 180 && transform.rotation.eulerAngles.z < 270)
        {
            rig.velocity =
                new Vector2((Mathf.Sin(0.017453292f * (360 - transform.rotation.eulerAngles.z))),
                (Mathf.Cos(0.017453292f * (360 - transform.rotation.eulerAngles.z)))) * runSpeed;

        }
        else if (transform.rotation.eulerAngles.z >= 90 && transform.rotation.eulerAngles.z < 180)
        {
            rig.velocity =
                new Vector2((Mathf.Sin(-0.017453292f * (transform.rotation.eulerAngles.z))),
                (Mathf.Cos(0.017453292f * transform.rotation.eulerAngles.z))) * runSpeed;

        }
        else if (transform.rotation.eulerAngles.z >= 0 && transform.rotation.eulerAngles.z < 90)
        {
            rig.velocity =
                new Vector2((-Mathf.Sin(0.017453292f * (transform.rotation.eulerAngles.z))),
                (Mathf.Cos(0.017453292f * transform.rotation.eulerAngles.z))) * runSpeed;

        }
    }

    private void FixedUpdate()
    {
        // Follows the player in x and y while keeping the camera at z = -10.
        if (cameraMove)
        Camera.main.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -10);

    }

    /// <summary>
    /// The button handlers only set flags; Update applies them every frame.
    /// </summary>
    public void TurnLeft()
    {
        left = true;
    }
    public void CancelTurnLeft()
    {
        left = false;
    }
    public void TurnRight()
    {
        right = true;
    }
    public void CancelTurnRight()
    {
        right = false;
    }
    private void Update()
    {
        if (gameStart)
        {   
            this.Move();
        }


        // Left takes priority when both flags are set.
        if (left)
        {
            currentRot += rotateSpeed * Time.deltaTime;
        }
        else if (right)
        {
            currentRot -= rotateSpeed * Time.deltaTime;
        }
        // currentRot is a decaying turn rate: each frame it is applied scaled by 5 times
        // deltaTime, then lerped toward 0 by the same factor. While a button is held it settles
        // where the applied turn equals rotateSpeed times deltaTime, so the car turns at about 180
        // degrees per second; after release the turn dies away with a time constant of about 0.2
        // seconds.
        transform.Rotate(0, 0, currentRot * Time.deltaTime * rotateLerpSpeed);
        currentRot = Mathf.Lerp(currentRot, 0, rotateLerpSpeed * Time.deltaTime);
        shadow.gameObject.transform.position = this.gameObject.transform.position + Vector3.down * 0.1f;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {


        if (collision.gameObject.layer == LayerMask.NameToLayer("Side"))
        {
            GameOver();
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Exit") || collision.gameObject.layer == LayerMask.NameToLayer("Exit1"))
        {
            // Exit contact is ignored while igExit is set, which leaving an Enter1 collider does.
            if (igExit)
            {
                return;
            }
            GameOver();
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Enter") || collision.gameObject.layer == LayerMask.NameToLayer("Enter1"))
        {
            // An allowed entry hides the road's Mask child; leaving Enter1 shows it again.
            if (igEnter)
            {

                collision.gameObject.transform.parent.Find("Mask").gameObject.SetActive(false);
                return;
            }
            else
            {
                Debug.Log("Game Over");
                GameOver();
            }
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("CreatePoint"))
        {
            currentRoad = collision.gameObject.transform.parent.gameObject;
            // passTime counts the car's entries into this road's create point. Only the second
            // entry spawns the next road, counts a non-straight road for a PassCurve mission and
            // schedules this piece for destruction 20 seconds later; later entries do nothing
            // here.
            collision.gameObject.transform.parent.GetComponent<Road>().passTime++;
            if (collision.gameObject.transform.parent.GetComponent<Road>().passTime == 2)
            {
                MapManager.instance.CreateNewRoad();
                if (collision.transform.parent.gameObject.GetComponent<Road>().type != RoadType.Straight && GameManager.instance.CurrentMission == MissionType.PassCurve)
                {
                    Debug.Log(collision.gameObject.name);
                    GameManager.instance.MissionProgress++;
                }

                Destroy(collision.transform.parent.gameObject,20);
            }
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("GameStart"))
        {
            // The start trigger hides the game scene mask and turns on the camera follow in
            // FixedUpdate.
            GameScene.instance.mask.SetActive(false);
            cameraMove = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving Enter1 turns on the check against entering again; leaving Exit1 reverses it.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enter1"))
        {
            igEnter = false;
            igExit = true;
            Debug.Log("离开入口");
            collision.gameObject.transform.parent.Find("Mask").gameObject.SetActive(true);
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Exit1"))
        {
            igExit = false;
            igEnter = true;
            Debug.Log("离开出口");
        }
    }

    /// <summary>
    /// The boom is spawned under the car's parent rather than under the car, so it stays active
    /// after the car is deactivated; Boom's own disable then picks the next scene.
    /// </summary>
    public void GameOver()
    {
        AudioManager.PlaySound(0,false);
        gameStart = false;
        rig.velocity = new Vector2(0, 0);
        GameObject g = Instantiate(boom, this.gameObject.transform.position, Quaternion.Euler(0, 0, 0), this.gameObject.transform.parent);
        this.gameObject.SetActive(false);
    }
}
