-- Run by the host: this file first, then Update once a frame until it returns true.

local Type = UnityEngine.UI.Image.Type
print("Image.Type Simple " .. Type.Simple .. ", Filled " .. Type.Filled .. ", IntToEnum(2) " .. Type.IntToEnum(2))

-- A tone, compressed in the three forms, decoded and saved as a WAV file.
local n, rate = 16000, 16000
local tone = {}
for i = 1, n do tone[i] = 0.3 * math.sin(2 * math.pi * 440 * i / rate) end
local bytes = VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(tone, n, rate), n)
local given = VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(VoiceUtil.NewFloatArray(n), n, rate), n, tone)
VoiceUtil.SetFloatTable(tone, false)
local louder = VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(VoiceUtil.NewFloatArray(n), n, rate), n, 2, true)
print("ADPCM bytes: plain " .. #bytes .. ", given " .. #given .. ", with gain " .. #louder)
local decoded = VoiceUtil.DecodeAudio(bytes, n, rate)
print("saved tone.wav: " .. tostring(VoiceUtil.SaveWav("tone", decoded)))
local ok, data = pcall(VoiceUtil.ReadData)
print(ok and ("voise_data: " .. #data .. " values") or ("no voise_data: " .. data))

-- Noise alone for six frames of 256, then the tone under it, cleaned on the SDK's own thread.
local noisy = {}
for i = 1, n do noisy[i] = (math.random() - 0.5) * 0.1 + (i > 1536 and tone[i] or 0) end
VoiceUtil.ReduceNoise(VoiceUtil.PayAudio(noisy, n, rate), n, rate, 6, 256, 50, 3, 2, 0.002, 0.9)
local function energy(d, from, to)
    local sum = 0
    for i = from, to do sum = sum + d[i] * d[i] end
    return sum
end

local recording = VoiceUtil.StartRecord(n, rate)
local sdk = SelneRo.SDK.Instance
sdk:RegisterLuaObj({
    RecvFromSDK = function(self, json) print("RecvFromSDK " .. json) end,
    CatchSDKError = function(self, json) print("CatchSDKError " .. json) end,
})

local frame = 0
function Update()
    frame = frame + 1
    if frame == 1 then
        -- The SDK's Start ran before this frame.
        print("Facebook ready: " .. tostring(SelneRo.SDK.IsFacebookInit()) .. ", AppsFlyer id " .. sdk:GetAppsFlyerId())
        sdk:InitMobgiVideoAd("app_key")
        sdk:ShowVideoAd("YOUR_VIDEO_AD_BLOCK_ID")
        sdk:InitMobgiInterstitialAd("app_key")
        sdk:SetInterstitialListener()
        sdk:PreloadInterstitialAd("interstitial")
        sdk:ShowInterstitialAd("interstitial")
        sdk:InitAggregationBannerAd("app_key")
        sdk:SetBannerAdDidPresentListener("YOUR_BANNER_AD_BLOCK_ID")
        sdk:LoadAndShowBannerAd("YOUR_BANNER_AD_BLOCK_ID")
        sdk:SendNotification(1, 60, "Energy full", "Come back and play", { r = 1, g = 0.5, b = 0, a = 1 }, true, true, true, "")
        SelneRo.SDK.WechatLogin('{"scope":"snsapi_userinfo"}')
    end
    local clean = VoiceUtil.reduce_noise_data
    if clean == nil then return false end
    print(string.format("noise reduction: the noise kept %.3f of its energy, the tone %.3f",
        energy(clean, 256, 1280) / energy(noisy, 256, 1280), energy(clean, 2000, n - 256) / energy(noisy, 2000, n - 256)))
    print("recorded " .. VoiceUtil.EndRecord() .. " samples of silence in " .. frame .. " frames")
    return true
end
