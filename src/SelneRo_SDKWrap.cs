/*
 * Publishes SelneRo.SDK to Lua as a library: Register hands the method table, the field table and
 * the class type to LuaScriptMgr.RegisterLib, after which Lua calls land in the static wrappers
 * below. Wrappers for instance methods take the SDK object as stack index 1 and its arguments from
 * index 2 on. Wrappers for static SDK methods read their arguments from index 1, so their argument
 * counts never include an object. Two wrappers pick an SDK overload by counting stack values. The
 * class also supplies a read-only Instance field, a GetClassType query, a constructor entry that
 * always raises an error, and an __eq metamethod based on Unity object equality.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Exposes SelneRo.SDK to Lua under the name "SelneRo.SDK". Every wrapper reads its arguments off
/// the Lua stack and returns how many results it pushed back. Most wrappers forward to one SDK
/// method.
/// </summary>
public class SelneRo_SDKWrap
{
	/// <summary>
	/// Maps each Lua-visible name to the static wrapper that handles it. The Lua name and the
	/// wrapper name usually match, but "New" goes to the constructor stub and "__eq" to Lua_Eq, so
	/// a renamed wrapper must be updated here too or Lua will still call the old entry.
	/// </summary>
	static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("AFTrackRichEvent", AFTrackRichEvent),
		new LuaMethod("GetAppsFlyerId", GetAppsFlyerId),
		new LuaMethod("SetCollectIMEI", SetCollectIMEI),
		new LuaMethod("SetCollectAndroidID", SetCollectAndroidID),
		new LuaMethod("ReportLoginTrack", ReportLoginTrack),
		new LuaMethod("InitMobgiVideoAd", InitMobgiVideoAd),
		new LuaMethod("SetAdDebug", SetAdDebug),
		new LuaMethod("IsAvailableVideoAd", IsAvailableVideoAd),
		new LuaMethod("ShowVideoAd", ShowVideoAd),
		new LuaMethod("ValidateIntergration", ValidateIntergration),
		new LuaMethod("SetVideoAdErrorMsgListener", SetVideoAdErrorMsgListener),
		new LuaMethod("InitMobgiInterstitialAd", InitMobgiInterstitialAd),
		new LuaMethod("SetInterstitialListener", SetInterstitialListener),
		new LuaMethod("IsAvailableInterstitialAd", IsAvailableInterstitialAd),
		new LuaMethod("PreloadInterstitialAd", PreloadInterstitialAd),
		new LuaMethod("PreloadInterstitialAd2", PreloadInterstitialAd2),
		new LuaMethod("ShowInterstitialAd", ShowInterstitialAd),
		new LuaMethod("ShowInterstitialAd2", ShowInterstitialAd2),
		new LuaMethod("InitAggregationBannerAd", InitAggregationBannerAd),
		new LuaMethod("LoadAndShowBannerAd", LoadAndShowBannerAd),
		new LuaMethod("SetBannerAdLoadSuccessListener", SetBannerAdLoadSuccessListener),
		new LuaMethod("SetBannerAdDidPresentListener", SetBannerAdDidPresentListener),
		new LuaMethod("SetBannerAdDidClickedListener", SetBannerAdDidClickedListener),
		new LuaMethod("SetBannerAdDidDismissListener", SetBannerAdDidDismissListener),
		new LuaMethod("BannerAdValidateIntergration", BannerAdValidateIntergration),
		new LuaMethod("IsFacebookInit", IsFacebookInit),
		new LuaMethod("RegisterLuaObj", RegisterLuaObj),
		new LuaMethod("SendNotification", SendNotification),
		new LuaMethod("SendRepeatingNotification", SendRepeatingNotification),
		new LuaMethod("CleanNotification", CleanNotification),
		new LuaMethod("CallMainActicity", CallMainActicity),
		new LuaMethod("CallJavaStaticFunc", CallJavaStaticFunc),
		new LuaMethod("CallJavaFunc", CallJavaFunc),
		new LuaMethod("CallLua", CallLua),
		new LuaMethod("CatchError", CatchError),
		new LuaMethod("WechatInit", WechatInit),
		new LuaMethod("WechatLogin", WechatLogin),
		new LuaMethod("WechatShare", WechatShare),
		new LuaMethod("WechatPay", WechatPay),
		new LuaMethod("XianLiaoLogin", XianLiaoLogin),
		new LuaMethod("QueryXianLiaoOpenInfo", QueryXianLiaoOpenInfo),
		new LuaMethod("CleanXianLiaoOpenInfo", CleanXianLiaoOpenInfo),
		new LuaMethod("XianLiaoShareText", XianLiaoShareText),
		new LuaMethod("XianLiaoShareDataImage", XianLiaoShareDataImage),
		new LuaMethod("XianLiaoShareUrlImage", XianLiaoShareUrlImage),
		new LuaMethod("XianLiaoShareGame", XianLiaoShareGame),
		new LuaMethod("XianLiaoShareLink", XianLiaoShareLink),
		new LuaMethod("QQInit", QQInit),
		new LuaMethod("QQLogin", QQLogin),
		new LuaMethod("AlipayInit", AlipayInit),
		new LuaMethod("AlipayPay", AlipayPay),
		new LuaMethod("ForceToSpeaker", ForceToSpeaker),
		new LuaMethod("GetIOSBatterPower", GetIOSBatterPower),
		new LuaMethod("GetIOSBatteryState", GetIOSBatteryState),
		new LuaMethod("SetIOSClipboard", SetIOSClipboard),
		new LuaMethod("GetIOSClipboard", GetIOSClipboard),
		new LuaMethod("GetUrlSchemeInfo", GetUrlSchemeInfo),
		new LuaMethod("CleanUrlSchemeInfo", CleanUrlSchemeInfo),
		new LuaMethod("__FeedbackVibratorIOS", __FeedbackVibratorIOS),
		new LuaMethod("FeedbackVibratorIOS", FeedbackVibratorIOS),
		new LuaMethod("New", _CreateSelneRo_SDK),
		new LuaMethod("GetClassType", GetClassType),
		new LuaMethod("__eq", Lua_Eq),
	};

	/// <summary>
	/// Fields exposed on the Lua side; Instance has a getter and a null setter, so Lua can read the
	/// SDK object but not replace it.
	/// </summary>
	static LuaField[] fields = new LuaField[]
	{
		new LuaField("Instance", get_Instance, null),
	};

	/// <summary>
	/// Cached Type passed back to Lua by GetClassType.
	/// </summary>
	static Type classType = typeof(SelneRo.SDK);

	/// <summary>
	/// MonoPInvokeCallback marks each wrapper so ahead-of-time compiled runtimes can pass the
	/// static method to native Lua as a callback; a wrapper without it can fail when Lua calls it
	/// on those platforms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSelneRo_SDK(IntPtr L)
	{
		// luaL_error raises a Lua error at this point, so Lua code cannot create the SDK with New
		// and has to go through Instance; the return after it is only there for the C# compiler.
		LuaDLL.luaL_error(L, "SelneRo.SDK class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type as a single value for Lua-side reflection or type checks.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	public static void Register(IntPtr L)
	{
		// Registers the tables under "SelneRo.SDK" and names UnityEngine.MonoBehaviour as the base
		// type, so members resolved through that base type are presumably reachable as well. This
		// must run on a Lua state before any script uses SelneRo.SDK.
		LuaScriptMgr.RegisterLib(L, "SelneRo.SDK", typeof(SelneRo.SDK), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// The cast to UnityEngine.Object picks the Push overload for Unity objects, so Lua
		// receives the same object that instance wrappers later read back with GetUnityObjectSelf.
		LuaScriptMgr.Push(L, (UnityEngine.Object)SelneRo.SDK.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AFTrackRichEvent(IntPtr L)
	{
		// The count includes the SDK object, so 3 means self plus an event name and a dictionary;
		// any other count is rejected before anything is read.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Index 1 must hold the SDK object; the type name string is passed along for the error
		// message when it does not.
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Index 3 is read as a .NET object of type Dictionary<string, string> and cast.
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.AFTrackRichEvent(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAppsFlyerId(IntPtr L)
	{
		// Only self is expected; the returned string is pushed as the one result.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string o = obj.GetAppsFlyerId();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCollectIMEI(IntPtr L)
	{
		// Self plus one boolean; the same two-value pattern is used by the other boolean setters
		// such as SetCollectAndroidID and SetAdDebug.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetCollectIMEI(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCollectAndroidID(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetCollectAndroidID(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReportLoginTrack(IntPtr L)
	{
		// Takes no arguments besides the SDK object itself, so a Lua call needs only the object,
		// e.g. with colon syntax and empty parentheses.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		obj.ReportLoginTrack();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMobgiVideoAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.InitMobgiVideoAd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAdDebug(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetAdDebug(arg0);
		return 0;
	}

	/// <summary>
	/// Self plus a string; the bool from the SDK is pushed back, so Lua gets true or false as the
	/// single result. IsAvailableInterstitialAd follows the same shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAvailableVideoAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.IsAvailableVideoAd(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowVideoAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.ShowVideoAd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ValidateIntergration(IntPtr L)
	{
		// Uses the raw stack size instead of CheckArgsCount because the count chooses between two
		// ValidateIntergration overloads.
		int count = LuaDLL.lua_gettop(L);

		// One value means only self, e.g. obj:ValidateIntergration(), which goes to the overload
		// without parameters.
		if (count == 1)
		{
			SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
			obj.ValidateIntergration();
			return 0;
		}
		else if (count == 2)
		{
			// Two values mean self plus a string, e.g. obj:ValidateIntergration("x"), which goes
			// to the string overload.
			SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.ValidateIntergration(arg0);
			return 0;
		}

		// Reached for zero or three or more values; raises a Lua error naming the method.
		LuaDLL.luaL_error(L, "invalid arguments to method: SelneRo.SDK.ValidateIntergration");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVideoAdErrorMsgListener(IntPtr L)
	{
		// Only self; this wrapper passes no Lua value to the SDK, so any listener it installs is
		// set up entirely on the SDK side.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		obj.SetVideoAdErrorMsgListener();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMobgiInterstitialAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.InitMobgiInterstitialAd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInterstitialListener(IntPtr L)
	{
		// Same self-only pattern as SetVideoAdErrorMsgListener.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		obj.SetInterstitialListener();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAvailableInterstitialAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.IsAvailableInterstitialAd(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreloadInterstitialAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.PreloadInterstitialAd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreloadInterstitialAd2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.PreloadInterstitialAd2(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowInterstitialAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.ShowInterstitialAd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowInterstitialAd2(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.ShowInterstitialAd2(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitAggregationBannerAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.InitAggregationBannerAd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadAndShowBannerAd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.LoadAndShowBannerAd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBannerAdLoadSuccessListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetBannerAdLoadSuccessListener(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBannerAdDidPresentListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetBannerAdDidPresentListener(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBannerAdDidClickedListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetBannerAdDidClickedListener(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBannerAdDidDismissListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetBannerAdDidDismissListener(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BannerAdValidateIntergration(IntPtr L)
	{
		// Like the other banner wrappers above it, this one expects self plus one string argument.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.BannerAdValidateIntergration(arg0);
		return 0;
	}

	/// <summary>
	/// This wrapper has no object argument because IsFacebookInit is static on the SDK; calling it
	/// with colon syntax would push an extra value and fail the zero-count check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsFacebookInit(IntPtr L)
	{
		// Exactly zero stack values are accepted here.
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = SelneRo.SDK.IsFacebookInit();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterLuaObj(IntPtr L)
	{
		// Self plus a table; the table is forwarded as a LuaTable reference and not converted into
		// a .NET collection.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		// GetLuaTable reads index 2 as a table handle that the SDK method receives as is.
		LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.RegisterLuaObj(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendNotification(IntPtr L)
	{
		// Ten values: self plus nine arguments, taken in a fixed order that must match the SDK
		// signature, since every index below is hard-coded.
		LuaScriptMgr.CheckArgsCount(L, 10);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		// The Lua number is cast to int, so any fraction is cut off toward zero, e.g. 7.9 becomes
		// 7.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Cast to long in the same way, e.g. 1500.6 becomes 1500; the long type gives room for
		// values beyond the int range.
		long arg1 = (long)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		// Index 6 is read as a UnityEngine.Color.
		UnityEngine.Color arg4 = LuaScriptMgr.GetColor(L, 6);
		bool arg5 = LuaScriptMgr.GetBoolean(L, 7);
		bool arg6 = LuaScriptMgr.GetBoolean(L, 8);
		bool arg7 = LuaScriptMgr.GetBoolean(L, 9);
		string arg8 = LuaScriptMgr.GetLuaString(L, 10);
		obj.SendNotification(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRepeatingNotification(IntPtr L)
	{
		// Eleven values: self plus ten arguments; compared with SendNotification there is one
		// extra long at index 4, which moves every later index up by one.
		LuaScriptMgr.CheckArgsCount(L, 11);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		long arg1 = (long)LuaScriptMgr.GetNumber(L, 3);
		// The extra long read here sits between the two longs and the two strings, so a Lua caller
		// moving from SendNotification has to insert one number at this position.
		long arg2 = (long)LuaScriptMgr.GetNumber(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		UnityEngine.Color arg5 = LuaScriptMgr.GetColor(L, 7);
		bool arg6 = LuaScriptMgr.GetBoolean(L, 8);
		bool arg7 = LuaScriptMgr.GetBoolean(L, 9);
		bool arg8 = LuaScriptMgr.GetBoolean(L, 10);
		string arg9 = LuaScriptMgr.GetLuaString(L, 11);
		obj.SendRepeatingNotification(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanNotification(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		// The numeric argument is truncated to int, as in SendNotification.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.CleanNotification(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CallMainActicity(IntPtr L)
	{
		// Counts stack values to choose a CallMainActicity overload, in the same way as
		// ValidateIntergration.
		int count = LuaDLL.lua_gettop(L);

		// Two values are self plus one string, which calls the one-string overload.
		if (count == 2)
		{
			SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.CallMainActicity(arg0);
			return 0;
		}
		else if (count == 3)
		{
			// Three values are self plus two strings, which calls the two-string overload.
			SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			obj.CallMainActicity(arg0, arg1);
			return 0;
		}

		// Any other count, including a call without self, raises a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: SelneRo.SDK.CallMainActicity");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CallJavaStaticFunc(IntPtr L)
	{
		// Self plus three strings, forwarded in stack order to CallJavaStaticFunc.
		LuaScriptMgr.CheckArgsCount(L, 4);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.CallJavaStaticFunc(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CallJavaFunc(IntPtr L)
	{
		// Self plus four strings, forwarded in stack order.
		LuaScriptMgr.CheckArgsCount(L, 5);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		obj.CallJavaFunc(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CallLua(IntPtr L)
	{
		// Self plus a single string.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.CallLua(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CatchError(IntPtr L)
	{
		// Self plus a single string, passed unchanged to CatchError.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SelneRo.SDK obj = (SelneRo.SDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SelneRo.SDK");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.CatchError(arg0);
		return 0;
	}

	/// <summary>
	/// From here on most wrappers call static SDK methods, so the first Lua argument sits at index
	/// 1 and no SDK object is read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WechatInit(IntPtr L)
	{
		// One value only; a colon call such as obj:WechatInit(s) would push two values and fail
		// this check, so Lua has to use dot syntax.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Index 1 holds the argument itself, unlike the instance wrappers above where index 1 is
		// the SDK object.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.WechatInit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WechatLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.WechatLogin(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WechatShare(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.WechatShare(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WechatPay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.WechatPay(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int XianLiaoLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.XianLiaoLogin(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int QueryXianLiaoOpenInfo(IntPtr L)
	{
		// Static method with no arguments; any value passed from Lua makes the count check fail.
		LuaScriptMgr.CheckArgsCount(L, 0);
		SelneRo.SDK.QueryXianLiaoOpenInfo();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanXianLiaoOpenInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Static with no arguments, like QueryXianLiaoOpenInfo.
		SelneRo.SDK.CleanXianLiaoOpenInfo();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int XianLiaoShareText(IntPtr L)
	{
		// Each XianLiao share wrapper from here on takes exactly one string at index 1 and
		// forwards it to the static method with the same name.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.XianLiaoShareText(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int XianLiaoShareDataImage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.XianLiaoShareDataImage(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int XianLiaoShareUrlImage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.XianLiaoShareUrlImage(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int XianLiaoShareGame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.XianLiaoShareGame(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int XianLiaoShareLink(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.XianLiaoShareLink(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int QQInit(IntPtr L)
	{
		// QQ wrappers follow the same one-string static pattern as the Wechat ones.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.QQInit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int QQLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.QQLogin(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AlipayInit(IntPtr L)
	{
		// Alipay wrappers also take one string at index 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.AlipayInit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AlipayPay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.AlipayPay(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ForceToSpeaker(IntPtr L)
	{
		// Static with no arguments and no result.
		LuaScriptMgr.CheckArgsCount(L, 0);
		SelneRo.SDK.ForceToSpeaker();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIOSBatterPower(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The float returned by the SDK is pushed as a Lua number and is the one result.
		float o = SelneRo.SDK.GetIOSBatterPower();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIOSBatteryState(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The int state is pushed as a Lua number; this wrapper does not map it to names.
		int o = SelneRo.SDK.GetIOSBatteryState();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIOSClipboard(IntPtr L)
	{
		// The single string at index 1 is passed to SetIOSClipboard.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		SelneRo.SDK.SetIOSClipboard(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIOSClipboard(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Returns 0 and pushes nothing, so a Lua call to GetIOSClipboard gets no values back from
		// this wrapper.
		SelneRo.SDK.GetIOSClipboard();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUrlSchemeInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Like GetIOSClipboard, this wrapper pushes no result, so Lua receives nothing directly
		// from the call.
		SelneRo.SDK.GetUrlSchemeInfo();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanUrlSchemeInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SelneRo.SDK.CleanUrlSchemeInfo();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int __FeedbackVibratorIOS(IntPtr L)
	{
		// Both vibration entries, the one with the double-underscore name and the one without, are
		// exposed with zero arguments and call separate static methods.
		LuaScriptMgr.CheckArgsCount(L, 0);
		SelneRo.SDK.__FeedbackVibratorIOS();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FeedbackVibratorIOS(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SelneRo.SDK.FeedbackVibratorIOS();
		return 0;
	}

	/// <summary>
	/// Serves as the __eq metamethod, so Lua's == on two SDK values runs this instead of comparing
	/// raw userdata.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Lua calls __eq with exactly two operands, so the count check only fails on direct calls
		// with a different count.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast turns any value that is not a UnityEngine.Object into null rather than
		// throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses Unity's overloaded == for UnityEngine.Object, which also treats a destroyed object
		// as equal to null; two operands that are both not Unity objects both become null and so
		// compare as true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
