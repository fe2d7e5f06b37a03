/*
 * Keeps callback info in a static table under generated string keys so it can be fetched later by
 * key. Set first drops entries older than 300 seconds of unscaled time, then stores the new entry
 * and returns its key. Get only reads, so an entry stays until a later Set purges it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallbackManager : MonoBehaviour
{
    private static Hashtable Callbacks = new Hashtable();
    const float LifeTime = 300;
    static public string Set(CallbackInfo cbi)
    {
        // Expired keys are gathered first because removing from a Hashtable while enumerating it
        // throws.
        List<object> keys = new List<object>();
        foreach (DictionaryEntry de in Callbacks)
        {
            CallbackData cb = de.Value as CallbackData;
            // An entry created at 10 s is dropped by a Set at 311 s but kept by one at exactly 310
            // s.
            if ((Time.unscaledTime - cb.createTime) > LifeTime)
            {
                keys.Add(de.Key);
            }
        }
        foreach (object key in keys)
        {
            Callbacks.Remove(key);
        }

        CallbackData data = new CallbackData(cbi);
        string key2 = "id" + data.GetHashCode();
        Callbacks[key2] = data;

        return key2;
    }

    static public CallbackInfo Get(string key)
    {
        // A missing key yields null from the indexer, so the caller gets a fresh empty info.
        CallbackData data = Callbacks[key] as CallbackData;
        if (data == null)
        {
            return new CallbackInfo();
        }
        else
        {
            return data.callbackInfo;
        }
    }

    class CallbackData
    {
        public CallbackInfo callbackInfo;
        public float createTime;

        public CallbackData(CallbackInfo cbi)
        {
            createTime = Time.unscaledTime;
            callbackInfo = cbi;
            if (callbackInfo == null)
            {
                callbackInfo = new CallbackInfo();
            }
        }
    }
}
