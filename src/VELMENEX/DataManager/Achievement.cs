namespace VELMENEX.DataManager
{
    /// <summary>
    /// 成就
    /// </summary>
    public class Achievement
    {
    }
}
