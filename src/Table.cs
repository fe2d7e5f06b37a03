/*
 * Holds one loaded tab-separated table per row type T in static state, so each T has its own rows,
 * UID index and file name. Load parses a header line of field names, builds a T per data row by
 * reflection, and indexes each row by UID. Find, FindRow and GetRow then read that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Table<T> where T : BaseData
{
    public static void Load(TextReader reader, string path = "")
    {
        // Everything is cleared first, so loading again replaces the previous table for this T.
        file = path;
        indexes.Clear();
        values.Clear();
        string text = string.Empty;
        int lineIndex = 0;
        string[] names = new string[0];
        while (true)
        {
            text = reader.ReadLine();//读取表格中的每一行
            if (text == null) break;
            if (lineIndex == -1) continue;
            if (lineIndex == 0)
            {
                names = text.Split('\t');
            }
            else
            {
                // Blank lines are skipped but still counted, so logged line numbers match the
                // source file.
                if (text.Trim() == "")
                {
                    lineIndex++;
                    continue;
                }
                // This local shadows the static list, which is why the static one is written as
                // Table<T>.values below.
                string[] values = text.Split('\t');
                // Rows with extra columns are accepted and the extra cells ignored; only short
                // rows are rejected.
                if (values.Length < names.Length)
                {
                    //如果数量不一致，数据错误报错
                    Debug.LogError(string.Format("Not match Line:{0} in Table:{1}", lineIndex, file));
                    lineIndex++;
                    continue;
                }
                Type type = typeof(T);
                T info = (T)Activator.CreateInstance(type);
                //通过反射给T的所有字段赋值
                foreach (FieldInfo info2 in type.GetFields())
                {
                    // Columns are matched to public fields by exact name. With the header
                    // "UID\tName" and the row "7\t", a field named UID gets 7 converted to its
                    // type, while Name keeps its default because the cell is empty.
                    int num2 = Array.IndexOf<string>(names, info2.Name);
                    if ((num2 >= 0) && (values[num2].Length > 0))
                    {
                        try
                        {
                            info2.SetValue(info, Convert.ChangeType(values[num2], info2.FieldType));//将每个字段对应的赋值
                        }
                        catch (Exception exception)
                        {
                            Debug.LogError(string.Format("Can't Parse Line:{0} Field:{1} Value:{2} in Table:{3} {4}", new object[] { lineIndex, info2, values[num2], file, exception.Message }));
                        }
                    }
                }
                // PostLoad runs after all fields are set and before the UID check, so it can
                // influence the UID used for indexing.
                info.PostLoad();
                // When a UID repeats, the first row keeps it and later rows with that UID are
                // dropped.
                if (indexes.ContainsKey(info.UID))
                {
                    //如果ID有相同的，报错
                    Debug.LogError(string.Format("Can't Add Same ID:{0} in Table:{1} Line:{2}", info.UID, file, lineIndex));
                    lineIndex++;
                    continue;
                }
                Table<T>.values.Add(info);
                // indexes maps a UID to the row position in values; the third kept row gets
                // position 2.
                indexes.Add(info.UID, Table<T>.values.Count - 1);//每一行缓存一下，存放在数组中位置
            }
            lineIndex++;
        }
        reader.Close();
    }

    public static T Find(int id)
    {
        int index = 0;
        if (indexes.TryGetValue(id, out index))
        {
            return Table<T>.values[index];
        }
        // Returns null for reference types when the UID is unknown.
        return default(T);
    }

    public static int GetRowCount()
    {
        return Table<T>.values.Count;
    }

    public static T GetRow(int row)
    {
        // Accepts -1 as returned by FindRow for an unknown UID, and returns default instead of
        // throwing.
        if (row == -1) return default(T);
        if (row >= values.Count) return default(T);
        return Table<T>.values[row];
    }

    public static int FindRow(int id)
    {
        int index = 0;
        if (indexes.TryGetValue(id, out index))
        {
            return index;
        }
        return -1;
    }

    public static Dictionary<int, int> indexes = new Dictionary<int, int>();

    public static List<T> values = new List<T>();

    public static string file = "";
}
