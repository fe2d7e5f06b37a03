public partial class GameManager
{
    /// <summary>
    /// The data a ShowGameData label shows; CheckDataEvent carries it.
    /// </summary>
    public enum DataType
    {
    }
}
