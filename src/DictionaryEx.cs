/*
 * Extends Dictionary with a key list, mList, that records keys in insertion order. Add, Remove,
 * Clear and the indexer setter keep that list in step with the dictionary, and ContainsKey answers
 * from the list instead of the hash table.
 */
using System.Collections.Generic;

public class DictionaryEx<TKey, TValue> : Dictionary<TKey, TValue>
{
    public List<TKey> mList = new List<TKey>();

    public DictionaryEx()
    {
    }

    /// <summary>
    /// Hides the base Add rather than overriding it, so the key is recorded in mList only when
    /// called through a DictionaryEx reference. A duplicate key throws in base.Add before mList is
    /// touched.
    /// </summary>
    public void Add(TKey tkey, TValue tvalue)
    {
        base.Add(tkey, tvalue);
        mList.Add(tkey);
    }

    public bool Remove(TKey tkey)
    {
        // List.Remove drops the first matching key, a linear scan over mList.
        mList.Remove(tkey);
        return base.Remove(tkey);
    }
    public new TValue this[TKey tkey]
    {
        get { return base[tkey]; }
        set
        {
            // ContainsKey is the list-based version below, so this check is linear in the key
            // count.
            if (ContainsKey(tkey))
            {
                base[tkey] = value;
                return;
            }
            // New keys go through Add so mList records them.
            Add(tkey, value);
        }
    }
    public new bool ContainsKey(TKey tkey)
    {
        return mList.Contains(tkey);
    }
    public new void Clear()
    {
        mList.Clear();
        base.Clear();
    }

}
