/*
 * Creates the Android object com.wugan.Main once, calls its init, and starts a coroutine that
 * calls init again thirty minutes later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BelviNia.EvviTec.Ads
{
    public class WuganAds : AdsBase
    {

        public override void Init(params string[] key)
        {
            // While jo is set, later Init calls do nothing.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.wugan.Main");
                jo.Call("init");
                TJSDKBase.Instance.StartCoroutine(WaitForCheck());
            }
        }

        IEnumerator WaitForCheck()
        {
            // 30 * 60 = 1800 seconds.
            yield return new WaitForSeconds(30 * 60.0f);
            jo.Call("init");
        }
    }
}
