/// <summary>
/// Mission kinds. PassCurve, which PlayerCon counts, is the mission that TitleScene and Mission
/// call SingleCurve.
/// </summary>
public enum MissionType
{
    SingleCurve,
    SingleCoin,
    SingleDistance,
    PassCurve = SingleCurve
}
