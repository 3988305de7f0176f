/*
 * Records microphone audio, compresses it to a 4-bit ADPCM byte stream and back, and saves clips
 * as 16-bit PCM WAV files under the persistent data path. It also applies gain and hands samples
 * to noise reduction. EndRecord returns the recorded sample position, and the encoders take a
 * sample count. Encoder and decoder share the step tables and must walk the same predictor and
 * step index to stay in sync. SetFloatTable stores an array that one EncodeAudio overload copies
 * instead of reading the clip.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System;
using System.Collections.Generic;
using SelneRo;

public class  VoiceUtil {
    /// <summary>
    /// Set by SetFloatTable and copied by EncodeAudio when use_data_array is true; it is null until
    /// set.
    /// </summary>
    static float[] data_array;

    /// <summary>
    /// Matches what WriteHeader writes: 12 bytes for the RIFF part, 24 for fmt and 8 for the data
    /// header.
    /// </summary>
    const int HEADER_SIZE = 44;

    static string filePath = Application.persistentDataPath + "/";

    public static float[] reduce_noise_data;

    public static bool reduce_noise_lock = false;

    /// <summary>
    /// Scale between float samples in -1..1 and 16-bit integers, used by encoding, decoding and WAV
    /// conversion.
    /// </summary>
    const int rescale_factor_ = 32767;

    public static void CleanReduceNoiseData()
    {
        reduce_noise_data = null;
    }

     // Start recording
     public static AudioClip StartRecord(int max_samples,int sample_rate)
     {
         // Returns null rather than starting a second recording on the default device.
         if (Microphone.IsRecording(null))
         {
             return null;
         }

         int lengthInSec;

         // Rounded up to whole seconds: 16000 samples at 8000 Hz give 2 s, and 16001 give 3 s.
         lengthInSec = (int)Mathf.Ceil((float)max_samples / sample_rate);

         // Uses the default device (null) without looping, so recording stops at the clip's end.
         AudioClip clip = Microphone.Start(null, false, lengthInSec, sample_rate);


         return clip;
     }

     // End recording
     public static int EndRecord()
     {
         if (!Microphone.IsRecording(null))
         {
             // -1 means nothing was recording.
             return -1;
         }

         // The position is read before End stops the device.
         int samples = Microphone.GetPosition(null);

         Microphone.End(null);

         return samples;
     }

     /// <summary>
     /// Writes data into the clip, then encodes its first samples values, so data must hold at
     /// least that many.
     /// </summary>
     public static byte[]  EncodeAudio(AudioClip clip, int samples,float[] data)
     {

         clip.SetData(data, 0);
         var ary = EncodeADPCM(data, samples);
         return ary;
     }

     public static byte[] EncodeAudio(AudioClip clip, int samples)
     {
         
         // Buffer sized to the whole clip; only the first samples entries are encoded.
         float[] data = new float[clip.samples];

         clip.GetData(data, 0);

         var ary = EncodeADPCM(data, samples);

         return ary;
     }


    public static byte[] EncodeAudio(AudioClip clip, int voice_len, int samples, int nfr, int len_1, int perc_1, int thres, int expnt, double beta1, double g)
    {
        float[] raw_data = ReduceNoise(clip, voice_len, samples, nfr, len_1, perc_1, thres, expnt, beta1, g);

        clip.SetData(raw_data, 0);
        var ary = EncodeADPCM(raw_data, voice_len);
        return ary;
    }

    public static float[] ReduceNoise(AudioClip clip, int voice_len, int samples, int nfr, int len_1, int perc_1, int thres, int expnt, double beta1, double g)
    {
        // Only voice_len samples are read, from the start of the clip.
        float[] raw_data = new float[voice_len];

        clip.GetData(raw_data, 0);

        Program.RecordParam(clip.samples, raw_data, samples, voice_len, nfr, len_1, perc_1, thres, expnt, beta1, g);

        // Program.Start runs on a new thread that is not joined, so ReduceNoise returns right away
        // with the samples it read.
        System.Threading.Thread st = new System.Threading.Thread(Program.Start);
        st.Start();

        return raw_data;
    }




    public static float[] NewFloatArray(int count)
    {
        return new float[count];
    }

    /// <summary>
    ///  预存数据
    /// </summary>
    /// <param name="array"></param>
    public static void SetFloatTable(float[] array, bool log)
     {
         // Keeps a reference to the caller's array.
         data_array = array;
    }

    public static float[] GetFloatData(AudioClip clip)
    {

        float[] data = new float[clip.samples];

        clip.GetData(data, 0);

        return data;
    }

    public static byte[] EncodeAudio(AudioClip clip, int samples, float gain, bool use_data_array)
    {
        float[] data = new float[clip.samples];

        // A copy of the stored array is scaled below, so repeated calls start from the same samples.
        if (use_data_array)
            data = (float[])data_array.Clone();
        else
            clip.GetData(data,0);

        // Gain is applied in place: with gain 2, a sample of 0.3 becomes 0.6, and values may leave
        // -1..1.
        for (int i=0;i<data.Length;i++)
        {
            data[i] = data[i] * gain;
        }

        // The scaled samples are written back into the clip before encoding.
        clip.SetData(data,0);

        var ary = EncodeADPCM(data, samples);


        return ary;
    }



    /// <summary>
    /// samples must match the encoded count, at two samples per byte.
    /// </summary>
    public static AudioClip DecodeAudio(byte[] bytes, int samples, int sample_rate)
    {
        float[] data = DecodeADPCM(bytes, samples);

        return PayAudio(data, samples, sample_rate);
        
    }

    public static AudioClip PayAudio(float[] data, int samples, int sample_rate)
    {
        // A mono, non-streamed clip of samples length at sample_rate.
        AudioClip clip = AudioClip.Create("convert_audio", samples, 1, sample_rate, false);

        clip.SetData(data, 0);

        return clip;

    }


    /// <summary>
    /// Indexed by the 3-bit magnitude code: codes 0-3 shrink the step index and codes 4-7 grow it.
    /// </summary>
    static int[] index_adjust_ = {
        -1, -1, -1, -1, 2, 4, 6, 8
    };

    /// <summary>
    /// 89 steps, index 0 to 88, matching the clamp in both coders.
    /// </summary>
    static int[] step_table_ = {
        7, 8, 9, 10, 11, 12, 13, 14, 16, 17,
        19, 21, 23, 25, 28, 31, 34, 37, 41, 45,
        50, 55, 60, 66, 73, 80, 88, 97, 107, 118,
        130, 143, 157, 173, 190, 209, 230, 253, 279, 307,
        337, 371, 408, 449, 494, 544, 598, 658, 724, 796,
        876, 963, 1060, 1166, 1282, 1411, 1552, 1707, 1878, 2066,
        2272, 2499, 2749, 3024, 3327, 3660, 4026, 4428, 4871, 5358,
        5894, 6484, 7132, 7845, 8630, 9493, 10442, 11487, 12635, 13899,
        15289, 16818, 18500, 20350, 22385, 24623, 27086, 29794, 32767
    };


    static private byte[] EncodeADPCM(float[] raw_data, int samples)
    {
        // Two 4-bit codes per byte, rounded up: 5 samples need 3 bytes.
        byte[] output = new byte[(samples + 1) / 2];

        // Both coders start at step index 0 and predictor 0, so a stream decodes only from its
        // beginning.
        int step_index = 0;

        int current = 0;

        int i = 0;

        bool buf = false;

        for (i = 0; i < samples; ++i)
        {
            // Scaled to the integer range; for example, 0.01 becomes 327.
            int sample = (int)(raw_data[i]*rescale_factor_);

            int diff = sample - current;

            byte sign = 0;

            if (diff < 0)
            {
                diff = -diff;

                sign = 8;
            }

            // The magnitude code is 4*diff/step, capped at 7. For a first sample of 327 with step
            // 7: d = 186, tag 7, delta = 49/4 + 7/8 = 12, the step index moves to 8 and current
            // becomes 12.
            int d = 4 * diff / step_table_[step_index];
            byte tag = (byte)d;

            if (d > 7)
                tag = 7;

            // The same formula the decoder uses, so current follows the decoder's output rather
            // than the input.
            int delta = step_table_[step_index] * tag / 4 + step_table_[step_index] / 8;

            step_index += index_adjust_[tag];

            if (step_index < 0)
                step_index = 0;
            else if (step_index > 88)
                step_index = 88;

            // Tracks what the decoder rebuilds: the same signed delta and the same clamp.
            current = Math.Max(-32768, Math.Min(rescale_factor_, current + (sign == 8 ? -delta : delta)));

            // Bit 3 carries the sign and bits 0-2 the magnitude.
            tag |= sign;

            // Even samples take the low nibble; odd samples are added into the high nibble of the
            // same byte.
            if (buf)
            {
                output[i / 2] += (byte)(tag << 4);
            }
            else
            {
                output[i / 2] = tag;
            }

            buf = !buf;
        }

        return output;
    }

    /// <summary>
    /// Mirrors EncodeADPCM step for step; samples may be at most twice the byte count, or indexing
    /// runs past the array.
    /// </summary>
    static float[] DecodeADPCM(byte[] adpcm_data, int samples)
    {
        float[] output = new float[samples];

        int step_index = 0;

        int current = 0;

        int i = 0;

        bool buf = false;

        for (i = 0; i < samples; ++i)
        {
            int tag = 0;

            if (buf)
            {
                tag = ((adpcm_data[i / 2] >> 4) & 0x0f);
            }
            else
            {
                tag = (adpcm_data[i / 2] & 0x0f);
            }

            buf = !buf;

            int sign = 0;

            if ((tag & 8) != 0)
                sign = 1;

            tag &= 0x7;

            // Uses the step from before the index update, as the encoder does.
            int diff = ((step_table_[step_index] * tag) / 4 + step_table_[step_index] / 8);

            step_index += index_adjust_[tag];

            if (step_index < 0)
            {
                step_index = 0;
            }
            else if (step_index > 88)
            {
                step_index = 88;
            }

            if (sign == 1)
            {
                diff = -diff;
            }

            current += diff;

            // Clamped to the 16-bit range before scaling back to about -1..1.
            if (current > rescale_factor_)
            {
                current = rescale_factor_;
            }
            else if (current < -32768)
            {
                current = -32768;
            }

            output[i] = ((float)current / rescale_factor_);
        }

        return output;
    }

    // Save audio clip as .wav file to specific path
    public static bool SaveWav(string filename, AudioClip clip)
    {

        // The check is case-insensitive: "a.WAV" is kept and "a" becomes "a.wav".
        if (!filename.ToLower().EndsWith(".wav"))
        {
            filename += ".wav";
        }
        var filePath = VoiceUtil.filePath + filename;

        Debug.Log("Record Ok :" + filePath);

        // Creates any subfolders named in filename.
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));

        using (var fileStream = CreateEmpty(filePath))
        {

            ConvertAndWrite(fileStream, clip);
        }

        // Returns true whenever no exception was thrown.
        return true;
    }

    //创建空文件
    static FileStream CreateEmpty(string filePath)
    {
        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        byte emptyByte = new byte();

        // Zero placeholder so the sample data starts after the header, which WriteHeader fills in
        // at the end.
        for (int i = 0; i < HEADER_SIZE; i++)
        {
            fileStream.WriteByte(emptyByte);
        }

        return fileStream;
    }

    static void ConvertAndWrite(FileStream fileStream, AudioClip clip)
    {
        //拿出浮点数据
        float[] sourceFloatArray = new float[clip.samples];

        clip.GetData(sourceFloatArray, 0);

        //wav转换到电脑音频数据比例
        short[] intData = new short[sourceFloatArray.Length];

        byte[] bytedData = new byte[sourceFloatArray.Length * 2];

        for (int i = 0; i < sourceFloatArray.Length; i++)
        {
            // Each sample becomes a 16-bit integer written as two bytes; for example, 0.5 becomes
            // 16383.
            intData[i] = (short)(sourceFloatArray[i] * rescale_factor_);

            byte[] byteVoice = BitConverter.GetBytes(intData[i]);

            byteVoice.CopyTo(bytedData, i * 2);
        }

        // Don't see the need to pre- and append any sort of data for these types.
        fileStream.Write(bytedData, 0, bytedData.Length);

        // The header is written last because the RIFF size depends on the final file length.
        WriteHeader(fileStream, clip);
    }
    static void WriteHeader(FileStream fileStream, AudioClip clip)
    {
        var hz = clip.frequency;
        var channels = clip.channels;
        var samples = clip.samples;

        //wav头文件
        fileStream.Seek(0, SeekOrigin.Begin);

        Byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
        fileStream.Write(riff, 0, 4);

        // Total length minus the 8 bytes of "RIFF" and this field; only the first 4 bytes of the
        // long are written.
        Byte[] chunkSize = BitConverter.GetBytes(fileStream.Length - 8);
        fileStream.Write(chunkSize, 0, 4);

        Byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
        fileStream.Write(wave, 0, 4);

        Byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
        fileStream.Write(fmt, 0, 4);

        Byte[] subChunk1 = BitConverter.GetBytes(16);
        fileStream.Write(subChunk1, 0, 4);

        UInt16 audioFormat = 1;
        Byte[] audioFormatBytes = BitConverter.GetBytes(audioFormat);
        fileStream.Write(audioFormatBytes, 0, 2);

        // GetBytes(int) yields 4 bytes, and only 2 are written for this 16-bit field.
        Byte[] numChannels = BitConverter.GetBytes(channels);
        fileStream.Write(numChannels, 0, 2);

        Byte[] sampleRate = BitConverter.GetBytes(hz);
        fileStream.Write(sampleRate, 0, 4);

        // Mono at 16000 Hz gives 32000 bytes per second and a block align of 2.
        Byte[] byteRate = BitConverter.GetBytes(hz * channels * 2); // sampleRate * bytesPerSample*number of channels, here 44100*2*2
        fileStream.Write(byteRate, 0, 4);

        UInt16 blockAlign = (ushort)(channels * 2);
        fileStream.Write(BitConverter.GetBytes(blockAlign), 0, 2);

        UInt16 bps = 16;
        Byte[] bitsPerSample = BitConverter.GetBytes(bps);
        fileStream.Write(bitsPerSample, 0, 2);

        Byte[] datastring = System.Text.Encoding.UTF8.GetBytes("data");
        fileStream.Write(datastring, 0, 4);

        // Data size in bytes: samples × channels × 2.
        Byte[] subChunk2 = BitConverter.GetBytes(samples * 1 * channels * 2);
        fileStream.Write(subChunk2, 0, 4);

        // Closes the stream; SaveWav's using block then disposes it again, which FileStream
        // allows.
        fileStream.Close();
        Debug.Log(" OK ");
    }

    /// <summary>
    /// Builds 16 fixed values with 16 zero imaginary parts, logs each pair, and returns the nested
    /// float ComplexArray rather than SelneRo's.
    /// </summary>
    public static ComplexArray Test1()
    {
        float[] a =
        {
            0.5751f, 0.4514f, 0.0439f, 0.0272f, 0.3127f, 0.0129f, 0.3840f, 0.6831f, 0.0928f, 0.0353f,

            0.6124f, 0.6085f, 0.0158f, 0.0164f, 0.1901f, 0.5869f,
        };
        float[] b = new float[16];

        for (int i = 0; i < a.Length; i++)
        {
            Debug.LogWarning("a[i] = " + a[i] + "b[i] = " + b[i]);
        }

        ComplexArray array = new ComplexArray(a, b);

        return array;
    }

    public static void Log(string str)
    {
       Debug.Log(str);
    }

    static void Warn(string str)
    {
        Debug.LogWarning(str);
    }

    public static float[] ReadData()
    {
        string fileName = Application.persistentDataPath + "/" + "voise_data";

        // One float per line, parsed with float.Parse in the current culture; a blank or malformed
        // line throws.
        string[] voice_data = System.IO.File.ReadAllLines(fileName);

        float[] raw_data = new float[voice_data.Length];

        int i = 0;

        foreach (string data in voice_data)
        {
            raw_data[i] = float.Parse(data);

            ++i;
        }
        return raw_data;
    }



    /// <summary>
    /// Inside VoiceUtil, this float version hides the double-based SelneRo.ComplexArray.
    /// </summary>
    public class ComplexArray
    {
        public float[] real;//实数组
        public float[] img;//矢量数组

        public ComplexArray(float[] r, float[] i)
        {
            real = r;
            img = i;
        }

    }

}
