using Xunit;

public class NoiseTests
{
    // Noise alone for the first six frames of 256, then a tone under the same noise. The script
    // waits for the thread and prints how much energy each part kept.
    static (int, string) Reduce(string call, int expnt, int returned) => LuaTest.Host(@"
math.randomseed(7)
local n, rate, len, nfr = 16000, 16000, 256, 6
local voice = {}
for i = 1, n do
    voice[i] = (math.random() - 0.5) * 0.1
    if i > len * nfr then voice[i] = voice[i] + 0.3 * math.sin(2 * math.pi * 440 * i / rate) end
end
local clip = VoiceUtil.PayAudio(voice, n, rate)
VoiceUtil.CleanReduceNoiseData()
local started = VoiceUtil." + call + "(clip, n, rate, nfr, len, 50, 3, " + expnt + @", 0.002, 0.9)
assert(#started == " + returned + @")
local function energy(data, from, to)
    local sum = 0
    for i = from, to do sum = sum + data[i] * data[i] end
    return sum
end
function Update()
    local clean = VoiceUtil.reduce_noise_data
    if clean == nil then return false end
    assert(#clean == n and not VoiceUtil.reduce_noise_lock)
    print(energy(clean, len, len * (nfr - 1)) / energy(voice, len, len * (nfr - 1)),
        energy(clean, len * (nfr + 1), n - len) / energy(voice, len * (nfr + 1), n - len))
    assert(#VoiceUtil.EncodeAudio(clip, n, clean) == n / 2)
    VoiceUtil.reduce_noise_lock = true
    assert(VoiceUtil.reduce_noise_lock)
    VoiceUtil.reduce_noise_lock = false
    VoiceUtil.CleanReduceNoiseData()
    assert(VoiceUtil.reduce_noise_data == nil)
    return true
end");

    static void AssertCleaned((int code, string output) run)
    {
        Assert.True(run.code == 0, run.output);
        string[] kept = run.output.Trim().Split('\n')[^1].Split('\t');
        Assert.True(double.Parse(kept[0]) < 0.1, "noise kept " + kept[0]);
        Assert.True(double.Parse(kept[1]) > 0.8, "tone kept " + kept[1]);
    }

    [Fact]
    public void Power_subtraction_takes_the_noise_and_keeps_the_tone() => AssertCleaned(Reduce("ReduceNoise", 2, 16000));

    // The ten-argument EncodeAudio starts the same thread and returns the raw voice's ADPCM.
    [Fact]
    public void Magnitude_subtraction_takes_the_noise_and_keeps_the_tone() => AssertCleaned(Reduce("EncodeAudio", 1, 8000));
}
