namespace VELMENEX.DataManager
{
    /// <summary>
    /// 商品目录
    /// </summary>
    public class Product
    {
    }
}
