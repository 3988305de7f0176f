/*
 * Checks the SDK object as Lua sees it. Each test gets a fresh Lua state, and its constructor
 * takes SelneRo.SDK.Instance and registers a receiver table that appends every message to got. It
 * then runs a frame so that Start has run before the test body. Most tests run Lua on that state,
 * capture the console, where the stubbed Android and native calls are printed, and compare Got's
 * joined messages. The iOS tests and one preload case instead run a whole script through the host
 * process, to see the native side's lines and the exit code.
 */
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// xUnit builds the class once per test, so every test starts from a newly bound state.
    /// </summary>
    readonly LuaScriptMgr lua = LuaTest.New();

    // The SDK object as the game takes it, started by a frame, with a table that keeps what
    // reaches RecvFromSDK and CatchSDKError.
    public SdkTests()
    {
        // got keeps messages in arrival order; the 'error ' prefix marks those that came through
        // CatchSDKError, so the two routes can be told apart in Got's joined text.
        lua.Run(@"
sdk = SelneRo.SDK.Instance
got = {}
receiver = {
    RecvFromSDK = function(self, json) got[#got + 1] = json end,
    CatchSDKError = function(self, json) got[#got + 1] = 'error ' .. json end,
}
sdk:RegisterLuaObj(receiver)");
        // Runs Start for the components added so far, the SDK's included; the first test relies on
        // this, since it expects Facebook to be initialised without calling anything itself.
        MonoBehaviour.RunStarts();
    }

    /// <summary>
    /// The text printed while the script ran, Debug.Log included, which is where the stubbed
    /// Android and SDK calls leave their lines.
    /// </summary>
    string Printed(string script) => LuaTest.Capture(() => lua.Run(script));

    /// <summary>
    /// Returns the messages joined with '|', or an empty string when none arrived.
    /// </summary>
    string Got() => (string)lua.Run("return table.concat(got, '|')")[0];

    [Fact]
    public void Start_initialises_AppsFlyer_and_Facebook_and_tracking_reaches_them()
    {
        string output = Printed(@"
assert(SelneRo.SDK.IsFacebookInit())
assert(sdk:GetAppsFlyerId():match('^%d+%-%d+$'))
sdk:AFTrackRichEvent('af_purchase', { af_revenue = '6', af_currency = 'CNY' })
sdk:SetCollectIMEI(false)
sdk:SetCollectAndroidID(true)
sdk:ReportLoginTrack()
sdk:SetAdDebug(true)");
        Assert.Contains("AppsFlyer.trackRichEvent af_purchase ", output);
        // The event's Lua table reaches the native side as key/value pairs printed as "[key,
        // value]", for example "[af_revenue, 6]".
        Assert.Contains("[af_revenue, 6]", output);
        Assert.Contains("[af_currency, CNY]", output);
        // Booleans reach the native side as C# values, so they print as "False" and "True".
        Assert.Contains("AppsFlyer.setCollectIMEI False", output);
        Assert.Contains("AppsFlyer.setCollectAndroidID True", output);
        Assert.Contains("AdTrackInvoker.ReportLoginTrack", output);
        Assert.Contains("CrossPromoteAd.SetDefaultLogPrint True", output);
    }

    [Fact]
    public void A_shown_video_ad_rewards_and_an_unknown_block_fails()
    {
        Printed(@"
sdk:InitMobgiVideoAd('app')
sdk:SetVideoAdErrorMsgListener()
assert(sdk:IsAvailableVideoAd('YOUR_VIDEO_AD_BLOCK_ID') and not sdk:IsAvailableVideoAd('other'))
sdk:ShowVideoAd('YOUR_VIDEO_AD_BLOCK_ID')
sdk:ShowVideoAd('other')
sdk:ValidateIntergration()");
        // Only two messages arrive: param 0 for the known block being shown, and param 2 for the
        // unknown one. SetVideoAdErrorMsgListener and ValidateIntergration add nothing to got.
        Assert.Equal("{\"func_name\":\"OnAggregationVideoAd\",\"param\":0}|{\"func_name\":\"OnAggregationVideoAd\",\"param\":2}", Got());
    }

    [Fact]
    public void An_interstitial_is_preloaded_once_and_shown_to_the_listener()
    {
        string output = Printed(@"
sdk:InitMobgiInterstitialAd('app')
sdk:SetInterstitialListener()
assert(not sdk:IsAvailableInterstitialAd('first'))
sdk:PreloadInterstitialAd('first')
sdk:PreloadInterstitialAd('first')
sdk:PreloadInterstitialAd2('second')
sdk:PreloadInterstitialAd2('second')
assert(sdk:IsAvailableInterstitialAd('first'))
sdk:ShowInterstitialAd('first')
sdk:ShowInterstitialAd2('second')
sdk:ValidateIntergration('first')");
        // Split gives one part more than the number of matches, so 2 means the Preload line for
        // 'first' was printed exactly once, although it was requested twice.
        Assert.Equal(2, output.Split("AggregationInterstitialAd.Preload first").Length);
        Assert.Equal(2, output.Split("AggregationInterstitialAd.Preload second").Length);
        Assert.Equal("{\"func_name\":\"OnAggregationInterstitiaAd\",\"param\":{\"str1\":\"InterstitialAdDidPresent\",\"str2\":\"first\"}}|"
            + "{\"func_name\":\"OnAggregationInterstitiaAd\",\"param\":{\"str1\":\"InterstitialAdDidPresent\",\"str2\":\"second\"}}", Got());

        // A preload on the new Instance before its Start, and again after it, reaches the ad SDK once.
        (int code, string early) = LuaTest.Host(@"
local sdk = SelneRo.SDK.Instance
sdk:PreloadInterstitialAd('early')
function Update() sdk:PreloadInterstitialAd('early') return true end");
        // Passing the host's output as the message shows it when the run fails.
        Assert.True(code == 0, early);
        // One Preload line in total: the call before Start and the one in the first Update reach
        // the ad SDK once between them.
        Assert.Equal(2, early.Split("AggregationInterstitialAd.Preload early").Length);
        Assert.Contains("interstitialAdDidDismissListener block_id = second", output);
    }

    [Fact]
    public void A_banner_reaches_the_listeners_that_were_set()
    {
        Printed(@"
sdk:InitAggregationBannerAd('app')
sdk:SetBannerAdLoadSuccessListener('YOUR_BANNER_AD_BLOCK_ID')
sdk:SetBannerAdDidPresentListener('YOUR_BANNER_AD_BLOCK_ID')
sdk:SetBannerAdDidClickedListener('YOUR_BANNER_AD_BLOCK_ID')
sdk:SetBannerAdDidDismissListener('YOUR_BANNER_AD_BLOCK_ID')
sdk:LoadAndShowBannerAd('YOUR_BANNER_AD_BLOCK_ID')
sdk:BannerAdValidateIntergration('YOUR_BANNER_AD_BLOCK_ID')");
        // Four listeners are set, but only the load-success and present events reach got; the
        // clicked and dismiss events send nothing here.
        Assert.Equal("{\"func_name\":\"OnBannerEvent\",\"param\":\"BannerAdLoadSuccess\"}|{\"func_name\":\"OnBannerEvent\",\"param\":\"BannerAdDidPresent\"}", Got());
    }

    [Fact]
    public void Messages_and_native_pushes_reach_the_registered_table()
    {
        string output = LuaTest.Capture(() =>
        {
            // CallLua passes its JSON to RecvFromSDK unchanged, and CatchError passes its JSON to
            // CatchSDKError.
            lua.Run("sdk:CallLua('{\"a\":1}') sdk:CatchError('{\"b\":2}')");
            // The SDK's object is found by its name "SDK", and it must be active for Find to
            // return it.
            GameObject sdk = GameObject.Find("SDK");
            // The push payload reaches got wrapped as OnReceiveJPush; the registration id keeps
            // its quotes as JSON; OnReceiveNotification is only printed and adds nothing to got.
            sdk.SendMessage("OnOpenNotification", "{\"id\":7}");
            sdk.SendMessage("OnGetRegistrationId", "\"reg\"");
            sdk.SendMessage("OnReceiveNotification", "{\"id\":8}");
        });
        Assert.Equal("{\"a\":1}|error {\"b\":2}|{\"func_name\":\"OnReceiveJPush\",\"param\":{\"id\":7}}|{\"func_name\":\"OnGetRegistrationId\",\"param\":\"reg\"}", Got());
        Assert.Contains("recv---notification---{\"id\":8}", output);
    }

    [Fact]
    public void Notifications_reach_Android_in_milliseconds_with_the_packed_colour()
    {
        string output = Printed(@"
local red = { r = 1, g = 0, b = 0, a = 1 }
sdk:SendNotification(3, 5, 'title', 'body', red, true, false, true, '')
sdk:SendRepeatingNotification(4, 5, 60, 'title', 'body', red, false, true, false, 'icon')
sdk:CleanNotification(3)");
        const string manager = "net.agasper.unitynotification.UnityNotificationManager.";
        // 5 seconds become 5000 ms, and true, false, true become 1, 0, 1. The colour packs as
        // r·65536 + g·256 + b with each channel scaled to 255: 255·65536 = 16711680, with alpha
        // left out. 'body' appears twice and the empty string stays empty.
        Assert.Contains(manager + "SetNotification(3, 5000, title, body, body, 1, 0, 1, , app_icon, 16711680, 2, net.obbelia.shunwanshumeng.MainActivity)", output);
        // Both the delay and the 60-second interval are sent in milliseconds (5000 and 60000);
        // false, true, false become 0, 1, 0, and the 'icon' argument comes before app_icon.
        Assert.Contains(manager + "SetRepeatingNotification(4, 5000, title, body, body, 60000, 0, 1, 0, icon, app_icon, 16711680, net.obbelia.shunwanshumeng.MainActivity)", output);
        Assert.Contains(manager + "CancelNotification(3)", output);
    }

    [Fact]
    public void Android_calls_run_on_the_activity_and_the_class()
    {
        string output = Printed(@"
sdk:CallMainActicity('login')
sdk:CallMainActicity('share', '{}')
sdk:CallJavaStaticFunc('com.game.Tools', 'copy', 'text')
sdk:CallJavaFunc('com.game.Tools', 'instance', 'open', 'url')
assert(not pcall(sdk.CallMainActicity, sdk, 'a', 'b', 'c'))");
        // Activity calls go through runOnUiThread, and the stub then runs the runnable, so the
        // activity's own call is printed as well.
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.runOnUiThread(", output);
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.login()", output);
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.share({})", output);
        Assert.Contains("com.game.Tools.copy(text)", output);
        Assert.Contains("com.game.Tools.instance.open(url)", output);
    }

    [Fact]
    public void IOS_login_share_and_pay_reach_the_native_side()
    {
        string[] calls = { "WechatInit", "WechatLogin", "WechatShare", "XianLiaoLogin", "XianLiaoShareText", "XianLiaoShareDataImage",
            "XianLiaoShareUrlImage", "XianLiaoShareGame", "XianLiaoShareLink", "QQInit", "QQLogin", "AlipayInit", "WechatPay", "AlipayPay" };
        (int code, string output) = LuaTest.Host(@"
for _, f in ipairs({ '" + string.Join("', '", calls) + @"' }) do SelneRo.SDK[f]('{""n"":1}') end
SelneRo.SDK.QueryXianLiaoOpenInfo()
SelneRo.SDK.CleanXianLiaoOpenInfo()");
        Assert.True(code == 0, output);
        // calls[..^2] leaves out WechatPay and AlipayPay, whose lines carry "unpaid" before the
        // JSON and are checked below.
        foreach (string call in calls[..^2])
            Assert.Contains(call + " {\"n\":1}", output);
        Assert.Contains("WechatPay unpaid {\"n\":1}", output);
        Assert.Contains("AlipayPay unpaid {\"n\":1}", output);
        Assert.Contains("QueryXianLiaoOpenInfo", output);
        Assert.Contains("CleanXianLiaoOpenInfo", output);
    }

    [Fact]
    public void IOS_device_calls_reach_the_native_side()
    {
        (int code, string output) = LuaTest.Host(@"
local SDK = SelneRo.SDK
SDK.ForceToSpeaker()
SDK.SetIOSClipboard('copied')
SDK.GetIOSClipboard()
SDK.GetUrlSchemeInfo()
SDK.CleanUrlSchemeInfo()
SDK.__FeedbackVibratorIOS()
SDK.FeedbackVibratorIOS()
print('battery', SDK.GetIOSBatterPower(), SDK.GetIOSBatteryState())");
        Assert.True(code == 0, output);
        foreach (string call in new[] { "_forceToSpeaker", "_GetClipboardText copied", "_GetUrlSchemeInfo", "_CleanUrlSchemeInfo" })
            Assert.Contains(call, output);
        // The count of matches is one less than the parts: 2 means each of the two vibration calls
        // printed the same native line.
        Assert.Equal(2, output.Split("__FeedbackVibratorIOS").Length - 1);
        // -1.0 and 0 are expected only on a machine without a Linux battery entry; where one
        // exists, the values come from it and are not checked.
        if (!Directory.Exists("/sys/class/power_supply/BAT0"))
            Assert.Contains("battery\t-1.0\t0", output);
    }

    [Fact]
    public void The_class_has_no_constructor_and_compares_its_objects()
    {
        // The script expects SDK.New to fail with a missing-constructor error, the same Instance
        // to compare equal while a VoiceUtil object does not, and a two-argument
        // ValidateIntergration call to raise an error.
        object[] results = lua.Run(@"
local ok, err = pcall(SelneRo.SDK.New)
assert(not ok and err:find('does not have a constructor'))
assert(sdk == SelneRo.SDK.Instance and sdk ~= VoiceUtil.New())
assert(not pcall(sdk.ValidateIntergration, sdk, 'a', 'b'))
return SelneRo.SDK.GetClassType()");
        // GetClassType reaches C# as the System.Type of the class.
        Assert.Equal(typeof(SelneRo.SDK), results[0]);
    }
}
