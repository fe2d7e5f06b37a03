namespace VELMENEX.DataManager
{
    /// <summary>
    /// 排行榜
    /// </summary>
    public class Leaderboard
    {
    }
}
