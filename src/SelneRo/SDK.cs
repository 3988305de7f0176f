/*
 * Acts as one persistent bridge between the game's Lua code and native and third-party services:
 * iOS functions bound through DllImport of "__Internal", Android Java classes reached through
 * AndroidJavaClass, attribution tracking, Facebook initialisation, notifications and aggregated
 * video, interstitial and banner ads. Native and ad callbacks are turned into JSON strings of the
 * form {"func_name":...,"param":...} and handed to CallLua, which calls the Lua table stored by
 * RegisterLuaObj. That table must be registered before any callback arrives, because CallLua and
 * CatchError dereference it directly. Instance creates the object on first use, and Unity's Start
 * then initialises tracking and Facebook.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using DG.Tweening;
using LuaInterface;
using AggregationAdsSDK;


namespace SelneRo {
	public class SDK : MonoBehaviour {
		public static SDK Instance {
			get {
				// Unity's overloaded == also treats a destroyed instance as null, so a fresh SDK
				// object is built in that case too.
				if(__instance == null) {
					GameObject sdkObj = new GameObject("SDK");
					DontDestroyOnLoad(sdkObj);
					__instance = sdkObj.AddComponent<SDK>();
					// The name of this object must match the callback object name that Start
					// passes to AppsFlyer.init and loadConversionData.
					GameObject appsflyerObj = new GameObject("AppsFlyerTrackerCallbacks");
					DontDestroyOnLoad(appsflyerObj);
					appsflyerObj.AddComponent<AppsFlyerTrackerCallbacks>();
				}

				return __instance;
			}
		}
		private static SDK __instance;

		private LuaTable lua_obj;

		/// <summary>
		/// Shared by PreloadInterstitialAd and PreloadInterstitialAd2, so an id preloaded through
		/// either one is skipped by both; only the keys are read, and the value is always true.
		/// </summary>
		private Dictionary<string, bool> preload_interstitial_ad_id_list = new Dictionary<string,bool>();

		#region wechat_platform
		//iOS相关接口
		[DllImport ("__Internal")]
		public static extern void WechatInit(string json_str);

		[DllImport ("__Internal")]
		public static extern void WechatLogin(string json_str);
		
		[DllImport ("__Internal")]
		public static extern void WechatShare(string json_str);

		[DllImport ("__Internal")]
		public static extern void WechatPay(string json_str);

		[DllImport ("__Internal")]
		public static extern void XianLiaoLogin(string json_str);

		[DllImport ("__Internal")]
		public static extern void QueryXianLiaoOpenInfo();

		//只能isHandleOpenURL调用clean,否则立即返回后台，收到消息时候直接调用qdatamanager的getopeninfo也会补发消息
		[DllImport ("__Internal")]
		public static extern void CleanXianLiaoOpenInfo();

		[DllImport ("__Internal")]
		public static extern void XianLiaoShareText(string json_str);

		[DllImport ("__Internal")]
		public static extern void XianLiaoShareDataImage(string json_str);

		[DllImport ("__Internal")]
		public static extern void XianLiaoShareUrlImage(string json_str);

		[DllImport ("__Internal")]
		public static extern void XianLiaoShareGame(string json_str);

		[DllImport ("__Internal")]
		public static extern void XianLiaoShareLink(string json_str);

		[DllImport ("__Internal")]
		public static extern void QQInit(string json_str);

		[DllImport ("__Internal")]
		public static extern void QQLogin(string json_str);		
		#endregion

		#region alipay_platform
		[DllImport ("__Internal")]
		public static extern void AlipayInit(string json_str);
		
		[DllImport ("__Internal")]
		public static extern void AlipayPay(string json_str);
		#endregion

		/// <summary>
		/// These private externs are reached only through the public static wrappers at the end of
		/// the class, while the region entries above are public and are called directly.
		/// </summary>
		[DllImport ("__Internal")]
		private static extern void _forceToSpeaker ();
		[DllImport ("__Internal")]
		private static extern float __GetIOSBatterPower ();

		[DllImport ("__Internal")]
		private static extern int __GetIOSBatteryState ();

		[DllImport ("__Internal")]
		private static extern void _CopyTextToClipboard (string text);
		
		[DllImport ("__Internal")]
		private static extern void _GetClipboardText();
		
		[DllImport ("__Internal")]
		private static extern void _GetUrlSchemeInfo();
		
		[DllImport ("__Internal")]
		private static extern void _CleanUrlSchemeInfo();

		[DllImport ("__Internal")]
		public static extern void __FeedbackVibratorIOS();

		#region MonoBehaviour
		// Use this for initialization
		void Start () 
		{
			Debug.Log("SDK----Start-----"+gameObject.name);

            // Both init and loadConversionData name the callback object created in Instance, so
            // tracker results go to that object rather than to this one.
            AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
			AppsFlyer.setAppID ("com.example.app");
			AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
			AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");

            // Initialises only once per process; OnFacebookInit is the completion callback, and it
            // only logs.
            if (!FB.IsInitialized) {
                FB.Init("YOUR_FACEBOOK_APP_ID", null, true, true, true, false, true, null, "en_US", null, OnFacebookInit);
            }
        }

		/// <summary>
		/// The next few methods pass their arguments straight to the tracker with no checks.
		/// </summary>
		public void AFTrackRichEvent(string event_name, Dictionary<string, string> dic) {
			AppsFlyer.trackRichEvent(event_name, dic);
		}

		public string GetAppsFlyerId() {
			return AppsFlyer.getAppsFlyerId ();
		}

		public void SetCollectIMEI(bool collect) {
			AppsFlyer.setCollectIMEI (collect);
		}

		public void SetCollectAndroidID(bool collect) {
			AppsFlyer.setCollectAndroidID (collect);
		}
		
		public void ReportLoginTrack() {
			Ads.AdTrackInvoker.ReportLoginTrack("YOUR_AD_TRACK_KEY");
		}
		//初始化mobgi视频广告
		public void InitMobgiVideoAd(string app_key)
		{
			AggregationVideoAd.InitSDK (app_key, new string[]{"YOUR_VIDEO_AD_BLOCK_ID"});

			AggregationVideoAd.SetVideoAdListener ((msg, block_id) => {
			
				// Maps listener messages to codes: "AggregationVideoAdCanSendReward" gives 0,
				// "AggregationVideoAdCannotSendReward" gives 1, "PlayVideoAdError" gives 2, and
				// anything else gives -1. For example, "PlayVideoAdError" sends
				// {"func_name":"OnAggregationVideoAd","param":2}, with the code as a bare JSON
				// number.
				string value = "-1";
				if(msg == "AggregationVideoAdCanSendReward")
				{
					Debug.Log("AggregationVideoAdCanSendReward");
					value = "0";
				}
				else if(msg == "AggregationVideoAdCannotSendReward")
				{
					Debug.Log("AggregationVideoAdCannotSendReward");
					value = "1";
				}
				else if(msg == "PlayVideoAdError")
				{
					Debug.Log("PlayVideoAdError");
					value = "2";
				}

				string str = "{\"func_name\":\"OnAggregationVideoAd\",\"param\":" + value + "}";
				CallLua(str);
			});

			// Only logs; failure reasons do not reach Lua.
			AggregationVideoAd.SetVideoAdErrorMsgListener((msg) => {
				Debug.Log("VideoAdErrorMsgListener msg = " + msg);
			});
		}

		public void SetAdDebug(bool debug)
		{
			// One flag switches debug output and log-file writing for both video and interstitial
			// ads, plus cross-promote log printing; banner ads are not touched here.
			AggregationVideoAd.SetDebug (debug);
			AggregationVideoAd.SetWriteLogFile (debug);
			AggregationInterstitialAd.SetDebug (debug);
			AggregationInterstitialAd.SetWriteLogFile (debug);
			Ads.CrossPromoteAd.SetDefaultLogPrint (debug);
		}

		//查询是否有可以播放的视频广告,返回true或false
		public bool IsAvailableVideoAd(string block_id)
		{
			// Stays false unless IsAvailable returns normally. As in the other ad wrappers below,
			// only a DivideByZeroException is caught and logged, and any other exception type
			// reaches the caller.
			bool res = false;
			try 
			{
				res = AggregationVideoAd.IsAvailable(block_id);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("IsAvailableVideoAd Exception caught: " + e);
			}
			finally
			{
			}
			return res;
		}

		//让视频广告展示出来
		public void ShowVideoAd(string block_id)
		{
			try 
			{
				AggregationVideoAd.Show(block_id);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("ShowVideoAd Exception caught: " + e);
			}
			finally
			{
			}
		}

		public void ValidateIntergration()
		{
			// This overload checks the video integration; the string overload further down checks
			// the interstitial one.
			AggregationVideoAd.ValidateIntergration ();
		}

		//强烈建议在初始化完SDK直接调用广告接口前，设置可以回调播放失败原因的方法，
		//方便在接入测试期间，遇到播放失败情况能够得到播放失败的报告。
		public void SetVideoAdErrorMsgListener()
		{
			AggregationAdsSDK.AggregationVideoAd.SetVideoAdErrorMsgListener ((msg) => {
			});
		}

		public void InitMobgiInterstitialAd(string app_key)
		{
			AggregationInterstitialAd.InitSDK (app_key);
		}

		public void SetInterstitialListener()
		{
			AggregationInterstitialAd.SetInterstitialListener ((str1, str2) => {
				Debug.Log("SetInterstitialListener  str1 = " + str1 + " str2 = " + str2);
				// Both strings become a nested object, e.g. str1 "a" and str2 "b" send
				// {"func_name":"OnAggregationInterstitiaAd","param":{"str1":"a","str2":"b"}}.
				string json_info = "{\"str1\":\"" + str1 + "\",\"str2\":\"" + str2 + "\"}";
				string json_str = "{\"func_name\":\"OnAggregationInterstitiaAd\",\"param\":" + json_info + "}";
				CallLua(json_str);
			});
		}

		//查询是否有可以播放的插屏广告,返回true或false
		public bool IsAvailableInterstitialAd(string block_id)
		{
			bool res = false;
			try 
			{
				res = AggregationInterstitialAd.IsAvailable(block_id);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("IsAvailableInterstitialAd Exception caught: " + e);
			}
			finally
			{
			}
			return res;
		}

		//预加载插屏广告
		public void PreloadInterstitialAd(string block_id)
		{
			try 
			{
                //预加载过，重复预加载会引起native crash,这里判断一下
				if(preload_interstitial_ad_id_list.ContainsKey(block_id))
					return;
				
				AggregationInterstitialAd.Preload(block_id);
                // The id is recorded only after Preload returns; if Preload throws, the id stays
                // unrecorded and a later call tries again.
                preload_interstitial_ad_id_list.Add(block_id, true);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("PreloadInterstitialAd Exception caught: }" + e);
			}
			finally
			{
			}
		}

		//预加载插屏广告
		public void PreloadInterstitialAd2(string block_id)
		{
			try 
			{
				//预加载过，重复预加载会引起native crash,这里判断一下
				if(preload_interstitial_ad_id_list.ContainsKey(block_id))
					return;

				// The completion callback only logs its three strings, along with the block_id
				// captured from this call.
				AggregationInterstitialAd.Preload(block_id,(str1, str2, str3) => {
					Debug.Log("AggregationInterstitialAd.Preload block_id = " + block_id + 
					          " str1 = " + str1 + 
					          " str2 = " + str2 + 
					          " str3 = " + str3);
				});
				preload_interstitial_ad_id_list.Add(block_id, true);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("PreloadInterstitialAd2 Exception caught" + e);
			}
			finally
			{
			}
		}

		//展示插屏广告
		public void ShowInterstitialAd(string block_id)
		{
			try 
			{
				// Shows a cached ad, so a matching preload has to come first; this overload passes
				// no callbacks.
				AggregationInterstitialAd.ShowCache(block_id);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("ShowInterstitialAd Exception caught" + e);
			}
			finally
			{
			}
		}

		//展示插屏广告
		public void ShowInterstitialAd2(string block_id)
		{
			try 
			{
				// The three callbacks log under the present, dismiss and show-fail labels; none of
				// them reaches Lua.
				AggregationInterstitialAd.ShowCache (block_id, 
				                                    (str1, str2) => {
					Debug.Log("interstitialAdDidPresentListener block_id = " + block_id + " str1 = " + str1 + " str2 = " + str2);
				}, 
				                                    (str1, str2) => {
					Debug.Log("interstitialAdDidDismissListener block_id = " + block_id + " str1 = " + str1 + " str2 = " + str2);
				},
				                                    (str1, str2, str3) => {
					Debug.Log("interstitialAdShowFailListener block_id = " + block_id + " str1 = " + str1 
					          										   + " str2 = " + str2
											                           + " str3 = " + str3);
				});
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("ShowInterstitialAd2 Exception caught" + e);
			}
			finally
			{
			}
		}

		public void ValidateIntergration(string block_id)
		{
			// Checks the interstitial integration; the block_id argument is not passed on.
			AggregationInterstitialAd.ValidateIntergration ();
		}

		//banner广告
		public void InitAggregationBannerAd(string app_key)
		{
			try 
			{			
				AggregationBannerAd.InitSDK (app_key, new string[]{"YOUR_BANNER_AD_BLOCK_ID"});
;
				Debug.Log("AggregationBannerAd.InitSDK app_key " + app_key);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("InitAggregationBannerAd Exception caught" + e);
			}
			finally
			{
			}
		}

		//banner广告
		public void LoadAndShowBannerAd(string block_id)
		{
			try 
			{			
				// The log line runs only if LoadAndShow returns without throwing.
				AggregationBannerAd.LoadAndShow (block_id);

				Debug.Log("AggregationBannerAd.LoadAndShow block_id = " + block_id);
			}
			catch (DivideByZeroException e) 
			{
				Debug.Log ("LoadAndShowBannerAd Exception caught" + e);
			}
			finally
			{
			}
		}

		//设置广告加载回调事件
		public void SetBannerAdLoadSuccessListener(string block_id)
		{			
			AggregationBannerAd.SetBannerAdLoadSuccessListener ((blockid, platName) => {
				Debug.Log("Banner ad success blockid = " + blockid + " platName = " + platName);
				// The block id and platform are only logged; Lua receives just the event name, as
				// a quoted JSON string such as "BannerAdLoadSuccess". The three listener setters
				// below follow the same pattern.
				string str = "{\"func_name\":\"OnBannerEvent\",\"param\":\"BannerAdLoadSuccess\"}";
				CallLua(str);
			});
		}

		//设置广告已展示的回调事件
		public void SetBannerAdDidPresentListener(string block_id)
		{			
			AggregationBannerAd.SetBannerAdDidPresentListener ((blockid, platName) => {
				Debug.Log("Banner ad present blockid = " + blockid + " platName = " + platName);
				string str = "{\"func_name\":\"OnBannerEvent\",\"param\":\"BannerAdDidPresent\"}";
				CallLua(str);
			});
		}

		//设置广告已点击的回调事件
		public void SetBannerAdDidClickedListener(string block_id)
		{			
			AggregationBannerAd.SetBannerAdDidClickedListener ((blockid, platName) => {
				Debug.Log("Banner ad click blockid = " + blockid + " platName = " + platName);
				string str = "{\"func_name\":\"OnBannerEvent\",\"param\":\"BannerAdDidClicked\"}";
				CallLua(str);
			});
		}

		//设置广告已关闭的回调事件
		public void SetBannerAdDidDismissListener(string block_id)
		{
			AggregationBannerAd.SetBannerAdDidDismissListener ((blockid, platName) => {
				Debug.Log("Banner ad click dismiss = " + blockid + " platName = " + platName);
				string str = "{\"func_name\":\"OnBannerEvent\",\"param\":\"BannerAdDidDismiss\"}";
				CallLua(str);
			});
		}

		public void BannerAdValidateIntergration(string block_id)
		{
			AggregationBannerAd.ValidateIntergration();
		}

		// Update is called once per frame
		void Update () {
		
		}
		#endregion
		private void OnFacebookInit()
		{
			Debug.Log ("fffffffffffffffff OnFaceBookInit ");
		}
        public static bool IsFacebookInit()
        {
            return FB.IsInitialized;
        }
        private void OnReceiveMessage(string jsonStr)
		{
			Debug.Log("recv----message-----" + jsonStr);
		}

		private void OnReceiveNotification(string jsonStr)
		{
			Debug.Log("recv---notification---" + jsonStr);
		}

		private void OnOpenNotification(string jsonStr)
		{
			Debug.Log("recv---openNotification---" + jsonStr);
			// jsonStr is inserted without quotes, so it must already be a JSON value: {"id":1}
			// gives {"func_name":"OnReceiveJPush","param":{"id":1}}.
			string str = "{\"func_name\":\"OnReceiveJPush\",\"param\":" + jsonStr + "}";
			CallLua (str);
		}

		private void OnJPushTagOperateResult(string result) {
			Debug.Log("JPush tag operate result: " + result);
		}

		private void OnJPushAliasOperateResult(string result) {
			Debug.Log("JPush alias operate result: " + result);
		}

		private void OnGetRegistrationId(string result) {
			Debug.Log("JPush on get registration Id: " + result);
			// result is inserted without quotes, the same way as jsonStr above.
			string str = "{\"func_name\":\"OnGetRegistrationId\",\"param\":" + result + "}";
			CallLua (str);
		}


		public void RegisterLuaObj(LuaTable obj)
		{
			// CallLua and CatchError both use this table; registering again replaces it.
			lua_obj = obj;
		}

		public void SendNotification(int id, long delay, string title, string message, Color bgColor,
			bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
		{
			string _PNClassName = "net.agasper.unitynotification.UnityNotificationManager";
			string _mainClassName = "net.obbelia.shunwanshumeng.MainActivity";
			AndroidJavaClass mUPNClass = new AndroidJavaClass (_PNClassName);

			if (mUPNClass != null) 
			{
				// Packs the colour as a plain 0xRRGGBB from 0..1 floats; r=1, g=0, b=0 gives 0xFF0000.
				int color = (int)(bgColor.r * 255.0f) * 65536 + (int)(bgColor.g * 255.0f) * 256 + (int)(bgColor.b * 255.0f);
				int _repeatTime = 2;
				// The delay is multiplied by 1000 before the Java call, so 60 becomes 60000. The
				// message is passed twice, the three flags become 1 or 0, and the repeat count is
				// fixed at 2.
				mUPNClass.CallStatic ("SetNotification", id, delay*1000, title, message, message, sound?1:0, vibrate?1:0, lights?1:0, 
					bigIcon, "app_icon", color, _repeatTime, _mainClassName);
			}
			
		}

		public void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color bgColor,
			bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
		{
			string _PNClassName = "net.agasper.unitynotification.UnityNotificationManager";
			string _mainClassName = "net.obbelia.shunwanshumeng.MainActivity";
			AndroidJavaClass mUPNClass = new AndroidJavaClass (_PNClassName);

			if (mUPNClass != null) 
			{
				int color = (int)(bgColor.r * 255.0f) * 65536 + (int)(bgColor.g * 255.0f) * 256 + (int)(bgColor.b * 255.0f);
				
				// Both delay and timeout are multiplied by 1000, and the colour is packed the same
				// way as in SendNotification. No repeat count is passed.
				mUPNClass.CallStatic ("SetRepeatingNotification", id, delay*1000, title, message, message, timeout*1000, sound?1:0, vibrate?1:0, lights?1:0, 
					bigIcon, "app_icon", color, _mainClassName);
			}
			
		}

		public void CleanNotification(int id)
		{
			string _PNClassName = "net.agasper.unitynotification.UnityNotificationManager";
			AndroidJavaClass mUPNClass = new AndroidJavaClass (_PNClassName);
			if (mUPNClass != null) {
				// Cancels by the same id that was given to SendNotification or
				// SendRepeatingNotification.
				mUPNClass.CallStatic ("CancelNotification", id);
			}
		}

		public void CallMainActicity(string func_name, string str)
		{
			Debug.LogFormat("CallMainActicity {0}:{1}", func_name, str);
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			// The method runs later on the Android UI thread, so this call returns before
			// func_name executes. The overload below does the same without an argument.
			jo.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				jo.Call(func_name,str);
			}));
		}

		public void CallMainActicity(string func_name)
		{
			Debug.LogFormat("CallMainActicity {0}", func_name);
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				jo.Call(func_name);
			}));
		}

		public void CallJavaStaticFunc(string class_name, string func_name, string json_param)
		{
			Debug.LogFormat("CallJavaStaticFunc {0} {1}:{2}", class_name, func_name, json_param);
			AndroidJavaClass jc = new AndroidJavaClass(class_name);
			// Unlike the other Java calls, this one runs directly on the calling thread, with a
			// single string argument.
			jc.CallStatic(func_name, json_param);
		}

		public void CallJavaFunc(string class_name, string obj_name, string func_name, String json_param)
		{
			Debug.LogFormat("CallJavaFunc {0} {1} {2}:{3}", class_name, obj_name, func_name, json_param);
			AndroidJavaClass jc = new AndroidJavaClass(class_name);
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(obj_name);
			// The static field obj_name must hold an object that has runOnUiThread, because
			// func_name is posted through it.
			jo.Call ("runOnUiThread",new AndroidJavaRunnable(() => {
				jo.Call(func_name, json_param);
			}));
		}

		public void CallLua(string json_str)
		{
			// RawGetFunc reads the function without metatable lookup. lua_obj is passed as the
			// first argument, so the Lua side receives it as self followed by the JSON string.
			lua_obj.RawGetFunc("RecvFromSDK").Call(lua_obj, json_str);
		}

		public void CatchError(string json_str)
		{
			// Same calling pattern as CallLua, but it reports through the "CatchSDKError"
			// function.
			lua_obj.RawGetFunc("CatchSDKError").Call(lua_obj, json_str);
		}

		/// <summary>
		/// Routes the sound to the speaker through the native _forceToSpeaker.
		/// </summary>
		public static void ForceToSpeaker(){
			_forceToSpeaker ();
		}

		public static float GetIOSBatterPower()
		{
			// These wrappers call "__Internal" externs, which are bound only in an iOS build.
			return __GetIOSBatterPower ();

		}

		public static int GetIOSBatteryState(){
			return __GetIOSBatteryState ();
		}

		public static void SetIOSClipboard(string text)
		{
			_CopyTextToClipboard (text);
		}

		public static void GetIOSClipboard() {
			// Returns nothing, so the clipboard text is not available from this call.
			_GetClipboardText ();
		}
		
		public static void GetUrlSchemeInfo() {
			_GetUrlSchemeInfo ();
		}
		
		public static void CleanUrlSchemeInfo() {
			_CleanUrlSchemeInfo ();
		}
		
		public static void FeedbackVibratorIOS() {
			__FeedbackVibratorIOS ();		
		}
	}
}
