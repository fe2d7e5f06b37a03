/*
 * Connects a Unity ad layer to an Android Java object. It fetches the object from a static field,
 * asks it whether each ad kind is ready, and tells it to show or remove ads. The Java side reports
 * events back as "Kind|event" strings through GDTUnionSDK_OnCallback. Each string is routed to the
 * CallbackInfo that the latest Show call of that kind stored. For normal and reward3, ADReady
 * records the ready interstitial kind in insertType and ShowAD reads it, so ADReady must come
 * before ShowAD for those types.
 */
using System;
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.Networking;
using EventType = VELMENEX.DevKit.EventType;

namespace VELMENEX.SDK.GDTUnionSDK
{
    public class Manager : TJAds.Api
    {
		/// <summary>
		/// When true, OnInit waits for TJCfg data and runs Init only if TJCfg.adOpen is true.
		/// </summary>
		public bool shield;

		/// <summary>
		/// Stays null off Android or before Init runs; ADReady returns false while it is null.
		/// </summary>
		private AndroidJavaObject jo;

		/// <summary>
		/// Set by ADReady to 3, 2 or 1 for the custom, unified or plain interstitial that reported
		/// ready; ShowAD switches on the value left by the latest ADReady call.
		/// </summary>
		private int insertType;
		/// <summary>
		/// Each callback field holds the CallbackInfo from the latest Show call of its kind, so a
		/// new Show replaces the receiver for later events of that kind.
		/// </summary>
		private VELMENEX.DevKit.CallbackInfo insertCallback;
		private VELMENEX.DevKit.CallbackInfo unifiedInsertCallback;
		private VELMENEX.DevKit.CallbackInfo videoCallback;
		private VELMENEX.DevKit.CallbackInfo splashCallback;
		private VELMENEX.DevKit.CallbackInfo customInsertCallback;
		private VELMENEX.DevKit.CallbackInfo expressInsertCallback;

        /// <summary>
        /// On Android, fetches the static "instance" field, disposes the class handle, then calls
        /// Init on the instance; on other platforms jo stays null.
        /// </summary>
        void Init()
        {
            RuntimePlatform platform = Application.platform;
            if (platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass ajc = new AndroidJavaClass("tj.sdk.GDTUnionSDK.Act"))
                {
                    jo = ajc.GetStatic<AndroidJavaObject>("instance");
                }
                jo.Call("Init");
            }
        }

		public override void OnInit()
        {
			if(shield)
            {
				// Defers setup: the lambda runs once config data is available, and this method
				// returns without initializing.
				TJCfg.WaitForData(() =>
				{
					if(TJCfg.adOpen)
                    {
						Init();
                    }
				});
				return;
            }

			Init();
		}

        void Start()
        {
            // DoInit comes from the base class; OnInit above is the override that does the setup.
            DoInit();
        }

        #region 公共回调

        /// <summary>
        /// Splits on '|' and switches first on the kind, then on the event. For example,
        /// "Video|onReward" becomes ["Video","onReward"] and runs EventType.发放奖励 on videoCallback.
        /// Unlisted kinds or events, and events whose callback is still null, are ignored.
        /// </summary>
        public void GDTUnionSDK_OnCallback(string str)
        {
            Debug.Log("GDTUnionSDK_OnCallback = " + str);
            string[] strs = str.Split('|');
            switch (strs[0])
            {
                case "Insert":
                    switch (strs[1])
                    {
                        case "onNoAD":
                            if (insertCallback != null) insertCallback.Run(EventType.没有广告);
                            break;
                        case "onADReceive":
                            if (insertCallback != null) insertCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
                case "UnifiedInsert":
                    switch (strs[1])
                    {
                        case "onADClosed":
                            if (unifiedInsertCallback != null) unifiedInsertCallback.Run(EventType.关闭);
                            break;
                        case "onADExposure":
                            if (unifiedInsertCallback != null) unifiedInsertCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
                case "Video":
                    switch (strs[1])
                    {
                        case "onADClose":
                            if (videoCallback != null) videoCallback.Run(EventType.关闭);
                            break;
                        case "onADExpose":
                            if (videoCallback != null) videoCallback.Run(EventType.曝光);
                            break;
                        case "onReward":
                            if (videoCallback != null) videoCallback.Run(EventType.发放奖励);
                            break;
                        case "onVideoComplete":
                            if (videoCallback != null) videoCallback.Run(EventType.结束);
                            break;
                    }
                    break;
                case "Splash":
                    switch (strs[1])
                    {
                        case "onADDismissed":
                            if (splashCallback != null) splashCallback.Run(EventType.关闭);
                            break;
                        case "onADExposure":
                        // Both Java events map to 曝光, so either one may arrive first.
                        case "onADPresent":
                            if (splashCallback != null)
                            {
                                splashCallback.Run(EventType.曝光);
                                // Resets the 曝光 entry after running it, so the second of
                                // onADExposure and onADPresent does not rerun the reward that
                                // ShowAD's reward2 case attached to 曝光.
                                splashCallback.Set(EventType.曝光, null);
                            }
                            break;
                        case "onNoAD":
                            if (splashCallback != null) splashCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
                case "CustomInsert":
                    switch (strs[1])
                    {
                        case "dismiss":
                            if (customInsertCallback != null) customInsertCallback.Run(EventType.关闭);
                            break;
                        case "onExposured":
                            if (customInsertCallback != null) customInsertCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
                case "ExpressInsert":
                    switch (strs[1])
                    {
                        case "onADClosed":
                            if (expressInsertCallback != null) expressInsertCallback.Run(EventType.关闭);
                            break;
                        case "onADExposure":
                            if (expressInsertCallback != null) expressInsertCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
            }
        }
        #endregion

        public override TJAds.Tag adTag => TJAds.Tag.gdt;

		/// <summary>
		/// Banner and reward2 report ready without asking Java. Normal tries custom, then unified,
		/// then plain interstitial, in that priority. reward3 accepts only the custom interstitial.
		/// </summary>
		public override bool ADReady(TJAds.Param param, TJAds.Type type)
		{
			if (jo == null) return false;

			switch(type)
            {
                case TJAds.Type.banner:
					return true;
				case TJAds.Type.normal:
					// Checking order sets priority: if custom and plain are both ready, insertType
					// becomes 3.
					if(CustomInsertReady())
                    {
						insertType = 3;
						return true;
                    }
					if (UnifiedInsertReady())
					{
						insertType = 2;
						return true;
                    }
					if (InsertReady())
					{
						insertType = 1;
						return true;
					}
					return false;
				case TJAds.Type.reward1:
					return VideoReady();
				case TJAds.Type.reward2:
					return true;
				case TJAds.Type.reward3:
					if (CustomInsertReady())
					{
						insertType = 3;
						return true;
					}
					return false;
			}
			return false;
		}

		public override void ShowAD(TJAds.Param param, TJAds.Type type)
		{
			// Works on a clone so the handlers added for reward2 and reward3 go onto the copy
			// rather than param.cbi.
			CallbackInfo callback = param.cbi.Clone();
			switch (type)
			{
                case TJAds.Type.banner:
					// Both banner variants are shown at the same position, and each runs 曝光 on the
					// shared callback right after its Java call.
					ShowBanner(callback, (int)param.place);
					ShowUnifiedBanner(callback, (int)param.place);
					break;
				case TJAds.Type.normal:
					// Uses the kind recorded by the preceding ADReady call.
					switch(insertType)
                    {
						case 3:
							ShowCustomInsert(callback);
							break;
						case 2:
							ShowUnifiedInsert(callback);
							break;
						case 1:
							ShowInsert(callback);
							break;
                    }
					break;
				case TJAds.Type.reward1:
					ShowVideo(callback);
					break;
				case TJAds.Type.reward2:
					// reward2 is served as a splash ad: the reward event is raised when the splash
					// reports exposure.
					callback.Add(EventType.曝光, () => callback.Run(EventType.发放奖励));
					ShowSplash(callback);
					break;
				case TJAds.Type.reward3:
					// reward3 grants the reward when the custom interstitial reports closing.
					callback.Add(EventType.关闭, () => callback.Run(EventType.发放奖励));
					switch (insertType)
					{
						case 3:
							ShowCustomInsert(callback);
							break;
					}
					break;
			}
		}

		public override void RemoveAD(TJAds.Param param, TJAds.Type type)
		{
			// Only banners are removed, and both variants together, matching how ShowAD shows
			// them.
			switch(type)
            {
				case TJAds.Type.banner:
					RemoveBanner();
					RemoveUnifiedBanner();
					break;
            }
			
		}

		#region 横幅

		void ShowBanner(VELMENEX.DevKit.CallbackInfo cbi, int gravity)
		{
			jo.Call("ShowBanner", gravity);
			// Exposure is reported locally because no "Banner" kind is handled in
			// GDTUnionSDK_OnCallback.
			if (cbi != null) cbi.Run(EventType.曝光);
		}

		void RemoveBanner()
		{
			jo.Call("RemoveBanner");
		}

		void ShowUnifiedBanner(VELMENEX.DevKit.CallbackInfo cbi, int gravity)
		{
			jo.Call("ShowUnifiedBanner", gravity);
			if (cbi != null) cbi.Run(EventType.曝光);
		}

		void RemoveUnifiedBanner()
		{
			jo.Call("RemoveUnifiedBanner");
		}

		#endregion

		#region 插屏

		void ShowInsert(VELMENEX.DevKit.CallbackInfo cbi)
		{
			// Stores the callback before the Java call so that events triggered by the show find
			// it.
			insertCallback = cbi;
			jo.Call("ShowInsert");
		}

		bool InsertReady()
		{
			// Ready checks are synchronous calls to the Java object that return its bool directly.
			return jo.Call<bool>("InsertReady");
		}

		#endregion

		#region 自渲染插屏

		void ShowUnifiedInsert(VELMENEX.DevKit.CallbackInfo cbi)
		{
			unifiedInsertCallback = cbi;
			jo.Call("ShowUnifiedInsert");
		}

		bool UnifiedInsertReady()
		{
			return jo.Call<bool>("UnifiedInsertReady");
		}

		#endregion

		#region 激励视频

		void ShowVideo(VELMENEX.DevKit.CallbackInfo cbi)
		{
			videoCallback = cbi;
			jo.Call("ShowVideo");
		}

		bool VideoReady()
		{
			return jo.Call<bool>("VideoReady");
		}

		#endregion

		#region 开屏

		void ShowSplash(VELMENEX.DevKit.CallbackInfo cbi)
		{
			// splashCallback receives "Splash" messages, including the 曝光 that grants reward2's
			// reward.
			splashCallback = cbi;
			jo.Call("ShowSplash");
		}


		#endregion

		#region 自定义插屏

		void ShowCustomInsert(VELMENEX.DevKit.CallbackInfo cbi)
		{
			// Shared by normal and reward3, so a reward3 callback here also receives later
			// "CustomInsert" events until replaced.
			customInsertCallback = cbi;
			jo.Call("ShowCustomInsert");
		}

		bool CustomInsertReady()
		{
			return jo.Call<bool>("CustomInsertReady");
		}

		#endregion

		#region 插屏(模板渲染)

		void ShowExpressInsert(VELMENEX.DevKit.CallbackInfo cbi)
		{
			// Follows the same store-then-call pattern; events come back under the "ExpressInsert"
			// kind.
			expressInsertCallback = cbi;
			jo.Call("ShowExpressInsert");
		}

		bool ExpressInsertReady()
		{
			return jo.Call<bool>("ExpressInsertReady");
		}

		#endregion
	}
}
