/*
 * Holds compile-time string constants (keys, app ids, ad slot keys and channel names) that
 * configure the app's SDK integrations.
 */
namespace BelviNia.Data
{
    /// <summary>
    /// Because each member is const, every assembly that reads one has the value copied in at
    /// compile time, so a change needs those assemblies rebuilt too.
    /// </summary>
    public static class SDKData
    {
        public const string M4399Key = "YOUR_M4399_KEY";

        /// <summary>
        /// Stored as text rather than a number, so any numeric use needs parsing.
        /// </summary>
        public const string M4399ExperienceTime = "5";

        public const string AppName = "致命漂移";

        public const string M4399AdsAppId = "YOUR_M4399_ADS_APP_ID";

        public const string M4399AdsBannerKey = "";

        public const string M4399AdsInsertKey = "YOUR_M4399_ADS_INSERT_KEY";

        public const string M4399AdsSplashKey = "YOUR_M4399_ADS_SPLASH_KEY";

        public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY";

        public const string ReyunKey = "YOUR_REYUN_KEY";

        public const string BuglyAppID = "YOUR_BUGLY_APP_ID";

        public const string YixinAppId = "YOUR_YIXIN_APP_ID";

        public const string YixinSecretKey = "YOUR_YIXIN_SECRET_KEY";

        public const string YixinChannel = "1";

        public const string TjAppKey = "YOUR_TJ_APP_KEY";

        public const string DtseaSlotId = "YOUR_DTSEA_SLOT_ID";

        public const string ChannelId = "m4399";
    }
}
