/// <summary>
/// One row of a table loaded by Table&lt;T&gt;: UID keys the row, PostLoad runs once its fields are set.
/// </summary>
public interface BaseData
{
    int UID { get; }
    void PostLoad();
}
