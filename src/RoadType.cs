/// <summary>
/// Road piece types. Straight is the straight piece itself (Road, PlayerCon, ReviveScene), which
/// MapManager calls Start; Line is only the choice "lay a straight".
/// </summary>
public enum RoadType
{
    Start,
    Line,
    SmallCurve,
    BigCurve,
    Cross,
    None,
    Straight = Start
}
