/*
 * Exposes the app id and channel stored on Instance as static properties, and builds a store page
 * address for the running platform.
 */
using UnityEngine;

namespace VELMENEX.DevKit.APP
{
    public class Manager : KBI<Manager>
    {
        public string appid;
        public string channel;

        public static string AppId
        {
            get { return Instance.appid; }
        }
        public static string Channel
        {
            get { return Instance.channel; }
        }
        /// <summary>
        /// iOS uses the configured app id, Android uses the package identifier, and any other
        /// platform gets a fixed fallback page.
        /// </summary>
        public static string AppUrl
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        return "https://itunes.apple.com/app/id" + AppId;
                    case RuntimePlatform.Android:
                        return "https://play.google.com/store/apps/details?id=" + Application.identifier;
                    default:
                        return "https://www.baidu.com/";
                }
            }
        }
    }
}
