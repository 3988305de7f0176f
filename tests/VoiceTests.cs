/*
 * Tests the VoiceUtil audio helpers, mostly through Lua scripts and partly directly from C#. The
 * Lua tests prepend Tone, which fills the global table tone with 1001 samples at rate 16000, so
 * their scripts can encode it, decode it and save it. The tests cover recording, ADPCM encoding
 * and decoding, and WAV output. The remaining Lua-facing helpers are checked on their returned
 * values and logged output.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

public class VoiceTests
{
    // A 440 Hz tone at 16000 Hz, made in Lua as the game makes its clips.
    const string Tone = @"
n, rate = 1001, 16000
tone = {}
for i = 1, n do tone[i] = 0.5 * math.sin(2 * math.pi * 440 * i / rate) end
";

    /// <summary>
    /// Update returns false on its first two calls; on the third it ends the recording and checks
    /// the clip. A second EndRecord must return -1, as must a second StartRecord while the first
    /// recording runs.
    /// </summary>
    [Fact]
    public void Recording_gives_a_clip_and_ends_with_the_samples_so_far()
    {
        (int code, string output) = LuaTest.Host(@"
local clip = VoiceUtil.StartRecord(20000, 16000)
assert(VoiceUtil.StartRecord(16000, 16000) == nil, 'a second recording started')
local frames = 0
function Update()
    frames = frames + 1
    if frames < 3 then return false end
    local recorded = VoiceUtil.EndRecord()
    assert(recorded > 0 and recorded < 32000, recorded)
    assert(VoiceUtil.EndRecord() == -1, 'ended twice')
    local data = VoiceUtil.GetFloatData(clip)
    assert(#data == 32000 and data[1] == 0, #data)
    return true
end");
        // Assert.True is given the captured script output as its message, so a failed Lua assert
        // shows why.
        Assert.True(code == 0, output);
    }

    [Fact]
    public void Encoding_in_each_form_and_decoding_follows_the_tone()
    {
        LuaScriptMgr lua = LuaTest.New();
        // The four encodes must match byte for byte: samples passed in directly, passed as an
        // extra argument beside an empty array, passed with gain 1 and false, and stored first by
        // SetFloatTable. Packing two samples per byte, 1001 samples give (1001 + 1) / 2 = 501
        // bytes.
        lua.Run(Tone + @"
local plain = VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(tone, n, rate), n)
assert(#plain == 501, #plain)
local given = VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(VoiceUtil.NewFloatArray(n), n, rate), n, tone)
local unscaled = VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(tone, n, rate), n, 1, false)
VoiceUtil.SetFloatTable(tone, false)
local stored = VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(VoiceUtil.NewFloatArray(n), n, rate), n, 1, true)
for i = 1, #plain do
    assert(given[i] == plain[i] and unscaled[i] == plain[i] and stored[i] == plain[i], i)
end
-- The decoded clip follows the tone's shape and its gain (correlation and amplitude ratio), no mean taken off.
local function follows(g)
    local back = VoiceUtil.GetFloatData(VoiceUtil.DecodeAudio(VoiceUtil.EncodeAudio(VoiceUtil.PayAudio(tone, n, rate), n, g, false), n, rate))
    assert(#back == n)
    local cross, own, tone_own = 0, 0, 0
    for i = 1, n do
        cross = cross + back[i] * tone[i]
        own = own + back[i] ^ 2
        tone_own = tone_own + tone[i] ^ 2
    end
    local correlation, ratio = cross / math.sqrt(own * tone_own), math.sqrt(own / tone_own)
    assert(correlation > 0.99 and math.abs(ratio - g) < 0.03 * g, correlation .. ' ' .. ratio)
end
follows(1)
follows(0.5)
");
    }

    [Fact]
    public void ADPCM_packs_the_low_nibble_first_and_an_odd_count_in_a_half_byte()
    {
        AudioClip clip = VoiceUtil.PayAudio(new float[] { 0.01f, 0, 0.01f }, 3, 16000);
        // With three samples the third sample's nibble fills the second byte alone, so the result
        // is two bytes.
        byte[] bytes = VoiceUtil.EncodeAudio(clip, 3);
        // 0.01 is 327: 4 * 327 / 7 caps at 7 and rebuilds 12; back to 0 is -12 at step 16, 3 with
        // the sign bit, rebuilding -2; then 329 at step 14 caps at 7.
        Assert.Equal(new byte[] { 0xB7, 0x07 }, bytes);
        float[] back = VoiceUtil.GetFloatData(VoiceUtil.DecodeAudio(bytes, 3, 16000));
        // The decoded values must rise, drop, then rise again, following the input's up, down, up
        // shape.
        Assert.True(back[0] > 0 && back[1] < back[0] && back[2] > back[1]);
    }

    [Fact]
    public void The_decoder_clamps_at_the_16_bit_range()
    {
        // Each 0x77 byte holds two nibbles of 7, the top positive code, so 200 bytes give 400
        // steps that push the decoder to its ceiling.
        byte[] up = new byte[200];
        Array.Fill(up, (byte)0x77);
        float[] data = VoiceUtil.GetFloatData(VoiceUtil.DecodeAudio(up, 400, 16000));
        Assert.Equal(1f, data[399]);
        Assert.All(data, v => Assert.True(v <= 1f));
    }

    [Fact]
    public void SaveWav_writes_16_bit_PCM_under_the_persistent_data_path()
    {
        LuaScriptMgr lua = LuaTest.New();
        lua.Run(Tone + "assert(VoiceUtil.SaveWav('voice/tone', VoiceUtil.PayAudio(tone, n, rate)))");
        // SaveWav adds .wav to the relative name and writes under Application.persistentDataPath.
        byte[] wav = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "voice", "tone.wav"));
        Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
        // The RIFF size field counts everything after its own first 8 bytes.
        Assert.Equal(wav.Length - 8, BitConverter.ToInt32(wav, 4));
        Assert.Equal("WAVEfmt ", System.Text.Encoding.ASCII.GetString(wav, 8, 8));
        // The format tag 1 marks PCM; the two fields after it are the channel count and the sample
        // rate.
        Assert.Equal(1, BitConverter.ToInt16(wav, 20));
        Assert.Equal(1, BitConverter.ToInt16(wav, 22));
        Assert.Equal(16000, BitConverter.ToInt32(wav, 24));
        Assert.Equal(16, BitConverter.ToInt16(wav, 34));
        // The data chunk size is 2 bytes for each of the 1001 samples.
        Assert.Equal(1001 * 2, BitConverter.ToInt32(wav, 40));
        Assert.Equal(44 + 1001 * 2, wav.Length);
        // Byte offset 44 + 3 * 2 holds the fourth sample, which is Lua's tone[4] because Lua
        // tables start at 1; the cast to short truncates the sample scaled by 32767.
        Assert.Equal((short)(0.5 * Math.Sin(2 * Math.PI * 440 * 4 / 16000.0) * 32767), BitConverter.ToInt16(wav, 44 + 3 * 2));
    }

    [Fact]
    public void Voice_data_helpers_reach_Lua()
    {
        // ReadData returns these lines from the file voise_data in the persistent data path as
        // numbers.
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "voise_data"), new[] { "0.5", "-0.25" });
        LuaScriptMgr lua = LuaTest.New();
        object[] results = null;
        // Capture collects what is printed while the script runs, so the test can check that
        // VoiceUtil.Log wrote its text.
        string output = LuaTest.Capture(() => results = lua.Run(@"
local data = VoiceUtil.ReadData()
assert(#data == 2 and data[1] == 0.5 and data[2] == -0.25)
local zeros = VoiceUtil.NewFloatArray(3)
assert(#zeros == 3 and zeros[3] == 0)
VoiceUtil.Log('logged')
return VoiceUtil.GetClassType(), VoiceUtil.New(), VoiceUtil.Test1()"));
        Assert.Contains("logged", output);
        Assert.Equal(typeof(VoiceUtil), results[0]);
        Assert.IsType<VoiceUtil>(results[1]);
        Assert.Equal(0.5751f, ((VoiceUtil.ComplexArray)results[2]).real[0]);
    }
}
