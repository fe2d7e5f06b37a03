/*
 * Builds a chain of road pieces as children of this object, attaching each new piece to the end of
 * the last child. CreateNewRoad rolls a piece type, with odds set by GameManager's current score.
 * A creator for that type then reads the last child's Road type and z angle. It either rejects the
 * pairing by rolling again through CreateNewRoad, or instantiates the matching prefab, sets its
 * angle and offsets it from the last piece by both scaled half-lengths plus a constant for the
 * pairing. The child order is the shared state: every creator attaches to the last sibling, so
 * each new piece must become last before the next call. CreateStartRoad seeds the chain with a
 * stretched first piece and two big curves.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Prefabs indexed by piece kind as the creators use them: 0 straight (also used by
    /// CreateStartRoad), 1 small curve, 2 big curve, 3 cross. Each prefab needs a Road component,
    /// because every creator reads it right after Instantiate.
    /// </summary>
    public List<GameObject> roads;

    /// <summary>
    /// Assigned in Awake, so each MapManager that wakes overwrites it; other code reaches the map
    /// through it.
    /// </summary>
    public static MapManager instance;

    public GameObject startLine;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Adds one piece to the chain. The creators call this again when the rolled type cannot follow
    /// the current last piece, so one call may roll several times before a piece is placed; a None
    /// roll places nothing.
    /// </summary>
    public void CreateNewRoad()
    {
        RoadType type = GetRandomRoad();
        CreateMap(type);
    }

    /// <summary>
    /// Turns a roll of 1 to 100 into a piece type, with ranges chosen by the score band. Within a
    /// band the ranges are contiguous, so a range's width is its percent chance. For example, at
    /// score 150 a roll of 60 falls in 51..75 and gives BigCurve, each of the four types having
    /// 25%. Line's share falls from 50% to 5% across the bands, while Cross first appears at 100
    /// and holds between 25% and 70% after that.
    /// </summary>
    private RoadType GetRandomRoad()
    {
        // Random.Range with int arguments excludes the maximum, so the roll is 1..100 inclusive
        // and each value is one percent.
        int random = Random.Range(1, 101);
        // Bands include their lower bound and exclude the upper, so a score of exactly 20 uses the
        // next band. Below 20 only Line and BigCurve can come up, 50% each.
        if(GameManager.instance.CurrentScore>=0 && GameManager.instance.CurrentScore<20)
        {
            if (random <= 50)
            {
                return RoadType.Line;
            }
            else
            {
                return RoadType.BigCurve;
            }
        }
        else if(GameManager.instance.CurrentScore>=20 && GameManager.instance.CurrentScore<100)
        {
            if (random <= 33)
            {
                return RoadType.Line;
            }
            else if(random>33 && random <= 67)
            {
                return RoadType.BigCurve;
            }
            else
            {
                return RoadType.SmallCurve;
            }
        }
        else if (GameManager.instance.CurrentScore >= 100 && GameManager.instance.CurrentScore < 200)
        {
            if (random <= 25)
            {
                return RoadType.Line;
            }
            else if (random > 25 && random <= 50)
            {
                return RoadType.SmallCurve;
            }
            else if (random > 50 && random <= 75)
            {
                return RoadType.BigCurve;
            }
            else
            {
                return RoadType.Cross;
            }
        }
        else if (GameManager.instance.CurrentScore >= 200 && GameManager.instance.CurrentScore < 400)
        {
            if (random <= 20)
            {
                return RoadType.Line;
            }
            else if (random > 20 && random <= 45)
            {
                return RoadType.BigCurve;
            }
            else if (random > 45 && random <= 70)
            {
                return RoadType.SmallCurve;
            }
            else if (random > 70)
            {
                return RoadType.Cross;
            }
        }
        else if(GameManager.instance.CurrentScore >= 400 && GameManager.instance.CurrentScore < 600)
        {
            if (random <= 20)
            {
                return RoadType.Line;
            }
            else if (random > 20 && random <= 45)
            {
                return RoadType.SmallCurve;
            }
            else if (random > 45 && random <= 80)
            {
                return RoadType.Cross;
            }
            else
            {
                return RoadType.BigCurve;
            }
        }
        else if(GameManager.instance.CurrentScore >= 600 && GameManager.instance.CurrentScore < 800)
        {
            if (random <= 15)
            {
                return RoadType.Line;
            }
            else if (random > 15 && random <= 45)
            {
                return RoadType.SmallCurve;
            }
            else if (random > 45 && random <= 80)
            {
                return RoadType.Cross;
            }
            else
            {
                return RoadType.BigCurve;
            }
        }
        else if(GameManager.instance.CurrentScore >= 800 && GameManager.instance.CurrentScore < 1000)
        {
            if (random <= 15)
            {
                return RoadType.Line;
            }
            else if (random > 15 && random <= 50)
            {
                return RoadType.Cross;
            }
            else if (random > 50 && random <= 65)
            {
                return RoadType.BigCurve;
            }
            else
            {
                return RoadType.SmallCurve;
            }
        }
        else if(GameManager.instance.CurrentScore >= 1000 && GameManager.instance.CurrentScore < 1200)
        {
            if (random <= 10)
            {
                return RoadType.Line;
            }
            else if (random > 10 && random <= 25)
            {
                return RoadType.BigCurve;
            }
            else if (random > 25 && random <= 60)
            {
                return RoadType.SmallCurve;
            }
            else
            {
                return RoadType.Cross;
            }
        }
        else if (GameManager.instance.CurrentScore >= 1200 && GameManager.instance.CurrentScore < 1400)
        {
            // Cross takes 31..100, 70%, the largest Cross share of any band; the other three types
            // get 10% each.
            if (random <= 10)
            {
                return RoadType.Line;
            }
            else if (random > 10 && random <= 20)
            {
                return RoadType.BigCurve;
            }
            else if (random > 20 && random <= 30)
            {
                return RoadType.SmallCurve;
            }
            else
            {
                return RoadType.Cross;
            }
        }
        else if(GameManager.instance.CurrentScore >= 1400 && GameManager.instance.CurrentScore < 1600)
        {
            if (random <= 5)
            {
                return RoadType.Line;
            }
            else if (random > 5 && random <= 15)
            {
                return RoadType.BigCurve;
            }
            else if (random > 15 && random <= 55)
            {
                return RoadType.SmallCurve;
            }
            else
            {
                return RoadType.Cross;
            }
        }
        else if (GameManager.instance.CurrentScore >= 1600 && GameManager.instance.CurrentScore < 1800)
        {
            // BigCurve shrinks to the 6..10 range, 5%, and disappears entirely from the band at
            // 1800 and above.
            if (random <= 5)
            {
                return RoadType.Line;
            }
            else if (random > 5 && random <= 10)
            {
                return RoadType.BigCurve;
            }
            else if (random > 10 && random <= 55)
            {
                return RoadType.SmallCurve;
            }
            else
            {
                return RoadType.Cross;
            }
        }
        else if(GameManager.instance.CurrentScore >= 1800)
        {
            if (random <= 5)
            {
                return RoadType.Line;
            }
            else if (random > 5 && random <= 50)
            {
                return RoadType.SmallCurve;
            }
            else
            {
                return RoadType.Cross;
            }
        }
        // Reached when CurrentScore is below 0, since the bands cover every score from 0 up;
        // CreateMap ignores None, so no piece is added.
        return RoadType.None;
    }

    /// <summary>
    /// Hands the rolled type to its creator; None, and any other value such as Start, falls to
    /// default and builds nothing.
    /// </summary>
    private void CreateMap(RoadType type)
    {
        switch (type)
        {
            case RoadType.Line:
                CreateLine();
                break;
            case RoadType.BigCurve:
                CreateBigCurve();
                break;
            case RoadType.SmallCurve:
                CreateSmallCurve();
                break;
            case RoadType.Cross:
                CreateCross();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Appends a straight piece from roads[0], stretched to a random length. It first rejects
    /// endings it cannot follow: a Start at z 180, or a Cross at z 180 or 270. In those cases it
    /// rolls again and returns before anything is instantiated. Otherwise the new piece takes an
    /// angle set by the previous piece's type and angle, and is moved from the previous piece along
    /// x or y by Distance plus a constant for that type.
    /// </summary>
    private void CreateLine()
    {
        // The last child is the most recently placed piece, because every creator moves its new
        // piece to the end. With no children the index is -1 and GetChild fails, so a start piece
        // must exist first.
        GameObject obj = transform.GetChild(gameObject.transform.childCount - 1).gameObject;
        Road road = obj.GetComponent<Road>();

        if (road.type==RoadType.Start)
        {
            if (obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }
        else if(road.type==RoadType.Cross)
        {
            if (road.transform.rotation.eulerAngles.z == 180 || road.transform.rotation.eulerAngles.z == 270)
            {
                CreateNewRoad();
                return;
            }
        }

        // Random.Range with float arguments gives a value in [1, 4]. It becomes the local y scale,
        // so the straight's length and its half-length in Distance grow by the same factor.
        float scaleY = Random.Range(1f, 4f);

        GameObject newCreate = Instantiate(roads[0], gameObject.transform);
        // Kept inactive while it is being placed, and switched on at the end of the method once
        // its transform is set.
        newCreate.gameObject.SetActive(false);
        // The scale is set before Distance is called, so the gap uses the stretched length:
        // halfSize 50 at scaleY 2.5 contributes 1.25 units.
        newCreate.transform.localScale = new Vector3(1, scaleY, 1);
        // Makes the new piece the last child, which is what the next creator call reads as the
        // piece to attach to.
        newCreate.transform.SetAsLastSibling();
        Road createRoad = newCreate.GetComponent<Road>();

        // Gap between the two pieces' positions along the joining axis: the sum of both scaled
        // half-lengths, as computed by Distance.
        float distance = Distance(createRoad, road);

        if (road.type==RoadType.Start)
        {
            // After a Start piece the straight keeps the same angle and shifts along the axis that
            // angle selects: +x at 90, -x at 270, +y at 0.
            newCreate.transform.rotation = obj.transform.rotation;
            // The int cast truncates toward zero, so 90.0001 counts as 90, but 89.9999 becomes 89
            // and falls through to the roll-again branch.
            if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                // This angle has no placement, so the fresh piece is destroyed and another type is
                // rolled.
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.SmallCurve)
        {
            // After a small curve the new angle and direction depend on the curve's angle. At 0
            // and 270 the straight goes along +y at angle 0, at 90 along -x at angle 270, and at
            // 180 along +x at angle 90.
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                // A small curve's exit sits 0.12 further out than its half-length alone reaches.
                distance += 0.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                // For the 90 and 270 exits the gap gets no extra offset; only the 0 and 180 exits
                // of a small curve add 0.12.
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 0.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.BigCurve)
        {
            // A big curve's exit lies 1 unit past its half-length at every angle. For example, a
            // gap of 1.5 from Distance puts the straight 2.5 units away. The angles map to
            // directions as they do for a small curve.
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                distance += 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance += 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                distance += 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.Cross)
        {
            // A cross shortens the gap by 1, and only its 0 and 90 angles can be placed. Angles
            // 180 and 270 were rejected at the top, so only other angles reach the roll-again
            // branch.
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                distance -= 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance -= 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }

        newCreate.SetActive(true);
    }

    /// <summary>
    /// Appends a small curve from roads[1] at its prefab scale. It rolls again before instantiating
    /// if the previous piece is a Start, small curve, big curve or cross at z 180, or a cross at z
    /// 270. The placement offset is 0.12 for this curve plus a term for the previous piece. That
    /// term is 0 for a start, 0.12 for a small curve, 1 for a big curve and -1 for a cross.
    /// </summary>
    private void CreateSmallCurve()
    {
        GameObject obj = transform.GetChild(gameObject.transform.childCount - 1).gameObject;
        Road road = obj.GetComponent<Road>();

        if (road.type==RoadType.Start)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.SmallCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.BigCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.Cross)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180 || (int)obj.transform.rotation.eulerAngles.z == 270)
            {
                CreateNewRoad();
                return;
            }
        }

        // Unlike CreateLine, deactivation here comes after SetAsLastSibling and Distance, and the
        // y scale is left as the prefab's, so Distance uses that scale.
        GameObject newCreate = Instantiate(roads[1], gameObject.transform);
        newCreate.transform.SetAsLastSibling();
        Road createRoad = newCreate.GetComponent<Road>();

        float distance = Distance(createRoad, road);

        newCreate.SetActive(false);
        // After a Start: angle 0 leads to angle 90 along +y, 270 to 270 along -x, and 90 to 0
        // along +x. Every case adds only this curve's 0.12.
        if (road.type==RoadType.Start)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 0.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance += 0.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                distance += 0.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.SmallCurve)
        {
            // Two small curves in a row add 0.24, 0.12 for each curve. Previous angles 90, 0 and
            // 270 give new angles 270, 180 and 90; 180 was rejected above.
            if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance += 0.24f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                distance += 0.24f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 0.24f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.BigCurve)
        {
            // 1.12 is the previous big curve's 1 plus this curve's 0.12.
            if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance += 1.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                distance += 1.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 1.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.Cross)
        {
            // -0.88 is this curve's 0.12 minus the cross's 1. For example, a gap of 1.0 from
            // Distance becomes 0.12.
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance -= 0.88f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance -= 0.88f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        newCreate.SetActive(true);
    }

    /// <summary>
    /// Appends a big curve from roads[2] at its prefab scale. It uses the same rejection list and
    /// the same angle choices as CreateSmallCurve; only the extra offsets differ. Each offset is
    /// this curve's 1 plus the previous piece's term: 1 after a start, 1.12 after a small curve, 2
    /// after a big curve and 0 after a cross.
    /// </summary>
    private void CreateBigCurve()
    {
        GameObject obj = transform.GetChild(gameObject.transform.childCount - 1).gameObject;
        Road road = obj.GetComponent<Road>();

        if (road.type==RoadType.Start)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.SmallCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.BigCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.Cross)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180 || (int)obj.transform.rotation.eulerAngles.z == 270)
            {
                CreateNewRoad();
                return;
            }
        }

        GameObject newCreate = Instantiate(roads[2], gameObject.transform);
        newCreate.transform.SetAsLastSibling();
        Road createRoad = newCreate.GetComponent<Road>();

        float distance = Distance(createRoad, road);

        newCreate.SetActive(false);
        if (road.type==RoadType.Start)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance += 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                distance += 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.SmallCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                distance += 1.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                distance += 1.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 1.12f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.BigCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                // 2 is 1 for each of the two big curves meeting here.
                distance += 2f;
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                distance += 2f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 270)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                distance += 2f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.Cross)
        {
            // The cross's -1 and this curve's +1 cancel, so the gap from Distance is used
            // unchanged.
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                newCreate.transform.position = new Vector3(obj.transform.position.x - distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }

        newCreate.SetActive(true);
    }

    /// <summary>
    /// Appends a cross from roads[3]. It accepts the fewest endings: after a Start only z 0 and 90,
    /// after either curve only z 0 and 180, and after another cross only z 0; anything else rolls
    /// again. The new cross is turned to 90 when it is placed along +y, and to 0 when it is placed
    /// along +x.
    /// </summary>
    private void CreateCross()
    {
        GameObject obj = transform.GetChild(gameObject.transform.childCount - 1).gameObject;
        Road road = obj.GetComponent<Road>();

        if (road.type==RoadType.Start)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 180 || (int)obj.transform.rotation.eulerAngles.z == 270)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.SmallCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 90 || (int)obj.transform.rotation.eulerAngles.z == 270)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.BigCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 90 || (int)obj.transform.rotation.eulerAngles.z == 270)
            {
                CreateNewRoad();
                return;
            }
        }
        else if (road.type==RoadType.Cross)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 90 || (int)obj.transform.rotation.eulerAngles.z == 270 || (int)obj.transform.rotation.eulerAngles.z == 180)
            {
                CreateNewRoad();
                return;
            }
        }

        GameObject newCreate = Instantiate(roads[3], gameObject.transform);
        newCreate.transform.SetAsLastSibling();
        Road createRoad = newCreate.GetComponent<Road>();
        float distance = Distance(createRoad, road);
        newCreate.SetActive(false);
        if (road.type==RoadType.Start)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                // A start adds no term, so only the cross's -1 applies. For example, a gap of 3.9
                // becomes 2.9.
                distance -= 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 90)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                distance -= 1f;
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.SmallCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                // As in the small-curve creator's cross case, -0.88 is the curve's 0.12 minus this
                // cross's 1.
                distance -= 0.88f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                distance -= 0.88f;
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Destroy(newCreate);
                Debug.Log("ReCreate");
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.BigCurve)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                // The big curve's +1 and this cross's -1 cancel, so the gap is used as computed.
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else if ((int)obj.transform.rotation.eulerAngles.z == 180)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                newCreate.transform.position = new Vector3(obj.transform.position.x + distance, obj.transform.position.y, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        else if (road.type==RoadType.Cross)
        {
            if ((int)obj.transform.rotation.eulerAngles.z == 0)
            {
                newCreate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                // Each cross contributes -1. A Distance of 2.5 therefore places the new cross 0.5
                // units above the previous one.
                distance -= 2f;
                newCreate.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + distance, obj.transform.position.z);
            }
            else
            {
                Debug.Log("ReCreate");
                Destroy(newCreate);
                CreateNewRoad();
            }
        }
        newCreate.SetActive(true);
    }

    /// <summary>
    /// Sums each piece's halfSize times its local y scale and divides by 100 to get the offset
    /// between the two positions. The creators apply that result directly to world positions. For
    /// example, halfSize 50 at scale 7 and halfSize 40 at scale 1 give (350 + 40) / 100 = 3.9.
    /// </summary>
    private float Distance(Road road1, Road road2)
    {
        float totalSize = 0;

        totalSize = road1.halfSize * road1.gameObject.transform.localScale.y + road2.halfSize * road2.gameObject.transform.localScale.y;

        return totalSize / 100;
    }

    /// <summary>
    /// Seeds the chain with a straight from roads[0], stretched to y scale 7 at (0, -1.2, 0), then
    /// attaches two big curves using the normal creator rules. The straight is made the first
    /// sibling. The curves attach to whatever the last child is, so they follow the straight only
    /// when no other child comes after it.
    /// </summary>
    public void CreateStartRoad()
    {
        GameObject newRoad = Instantiate(roads[0], gameObject.transform);
        newRoad.transform.SetAsFirstSibling();
        newRoad.transform.localScale = new Vector3(1, 7, 1);
        newRoad.transform.position = new Vector3(0, -1.2f, 0);
        // Activates the new piece's second-to-last child; the prefab needs at least two children
        // for this index to exist.
        newRoad.transform.GetChild(newRoad.transform.childCount - 2).gameObject.SetActive(true);
        newRoad.SetActive(true);
        // The second call attaches to the piece the first one placed, since that piece is then the
        // last child. Either call may roll again through CreateNewRoad if a big curve cannot
        // follow, and then a different type may be placed.
        CreateBigCurve();
        CreateBigCurve();
    }
}
