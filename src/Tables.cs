/*
 * Generic static facade that forwards each query to the matching Table<T>, so callers can name the
 * row type at the call site.
 */
using UnityEngine;

public static class Tables
{
    public static T Find<T>(int id) where T : BaseData
    {
        return Table<T>.Find(id);
    }

    public static int GetRowCount<T>() where T : BaseData
    {
        return Table<T>.GetRowCount();
    }

    public static T GetRow<T>(int row) where T : BaseData
    {
        return Table<T>.GetRow(row);
    }

    public static int FindRow<T>(int id) where T : BaseData
    {
        return Table<T>.FindRow(id);
    }
}
