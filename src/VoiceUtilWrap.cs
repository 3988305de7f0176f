using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Lua binding for VoiceUtil; every entry point is static except New, which builds an instance, and
/// each returns how many values it pushed onto the Lua stack.
/// </summary>
public class VoiceUtilWrap
{
	private static Type classType = typeof(VoiceUtil);

	public static void Register(IntPtr L)
	{
		// The array length must equal the number of entries listed; adding a method here means
		// raising the size as well.
		LuaMethod[] reg = new LuaMethod[16]
		{
			new LuaMethod("CleanReduceNoiseData", new LuaCSFunction(CleanReduceNoiseData)),
			new LuaMethod("StartRecord", new LuaCSFunction(StartRecord)),
			new LuaMethod("EndRecord", new LuaCSFunction(EndRecord)),
			new LuaMethod("EncodeAudio", new LuaCSFunction(EncodeAudio)),
			new LuaMethod("ReduceNoise", new LuaCSFunction(ReduceNoise)),
			new LuaMethod("NewFloatArray", new LuaCSFunction(NewFloatArray)),
			new LuaMethod("SetFloatTable", new LuaCSFunction(SetFloatTable)),
			new LuaMethod("GetFloatData", new LuaCSFunction(GetFloatData)),
			new LuaMethod("DecodeAudio", new LuaCSFunction(DecodeAudio)),
			new LuaMethod("PayAudio", new LuaCSFunction(PayAudio)),
			new LuaMethod("SaveWav", new LuaCSFunction(SaveWav)),
			new LuaMethod("Test1", new LuaCSFunction(Test1)),
			new LuaMethod("Log", new LuaCSFunction(Log)),
			new LuaMethod("ReadData", new LuaCSFunction(ReadData)),
			new LuaMethod("New", new LuaCSFunction(_CreateVoiceUtil)),
			new LuaMethod("GetClassType", new LuaCSFunction(GetClassType))
		};
		LuaField[] fields = new LuaField[2]
		{
			new LuaField("reduce_noise_data", new LuaCSFunction(get_reduce_noise_data), new LuaCSFunction(set_reduce_noise_data)),
			new LuaField("reduce_noise_lock", new LuaCSFunction(get_reduce_noise_lock), new LuaCSFunction(set_reduce_noise_lock))
		};
		// Registers the table under the global name VoiceUtil with object as its base type, so
		// scripts call these as VoiceUtil.Name(...).
		LuaScriptMgr.RegisterLib(L, "VoiceUtil", typeof(VoiceUtil), reg, fields, typeof(object));
	}

	/// <summary>
	/// The callback attribute lets these static methods be called from native Lua on AOT platforms
	/// such as iOS.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateVoiceUtil(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		// Only the zero-argument constructor is exposed; any argument makes the call fail with a
		// Lua error.
		if (num == 0)
		{
			VoiceUtil o = new VoiceUtil();
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: VoiceUtil.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_reduce_noise_data(IntPtr L)
	{
		// Pushes the array to Lua as an array value, so scripts read from whatever VoiceUtil
		// currently holds.
		LuaScriptMgr.PushArray(L, VoiceUtil.reduce_noise_data);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_reduce_noise_lock(IntPtr L)
	{
		LuaScriptMgr.Push(L, VoiceUtil.reduce_noise_lock);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_reduce_noise_data(IntPtr L)
	{
		// Setters read the new value from stack index 3 because field assignment from Lua places
		// the table and key at indexes 1 and 2.
		VoiceUtil.reduce_noise_data = LuaScriptMgr.GetArrayNumber<float>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_reduce_noise_lock(IntPtr L)
	{
		VoiceUtil.reduce_noise_lock = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CleanReduceNoiseData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		VoiceUtil.CleanReduceNoiseData();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartRecord(IntPtr L)
	{
		// The argument count is checked before reading so a wrong call raises a Lua error instead
		// of reading missing stack slots.
		LuaScriptMgr.CheckArgsCount(L, 2);
		int lastFrameType = (int)LuaScriptMgr.GetNumber(L, 1);
		int num = (int)LuaScriptMgr.GetNumber(L, 2);
		AudioClip clip = VoiceUtil.StartRecord(lastFrameType, num);
		LuaScriptMgr.Push(L, clip);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EndRecord(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		int num = VoiceUtil.EndRecord();
		LuaScriptMgr.Push(L, num);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EncodeAudio(IntPtr L)
	{
		// Overloads are chosen purely by argument count, with no type checks; counts other than 2,
		// 3, 4 or 10 raise a Lua error.
		int num = LuaDLL.lua_gettop(L);
		if (num == 2)
		{
			AudioClip audioClip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			int audioClip2 = (int)LuaScriptMgr.GetNumber(L, 2);
			byte[] o = VoiceUtil.EncodeAudio(audioClip, audioClip2);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		if (num == 3)
		{
			AudioClip audioClip3 = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			int num2 = (int)LuaScriptMgr.GetNumber(L, 2);
			float[] gateData = LuaScriptMgr.GetArrayNumber<float>(L, 3);
			byte[] o2 = VoiceUtil.EncodeAudio(audioClip3, num2, gateData);
			LuaScriptMgr.PushArray(L, o2);
			return 1;
		}
		if (num == 4)
		{
			AudioClip audioClip4 = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			int sampleRate = (int)LuaScriptMgr.GetNumber(L, 2);
			float weight_gain = (float)LuaScriptMgr.GetNumber(L, 3);
			bool noise_gate_on = LuaScriptMgr.GetBoolean(L, 4);
			byte[] o3 = VoiceUtil.EncodeAudio(audioClip4, sampleRate, weight_gain, noise_gate_on);
			LuaScriptMgr.PushArray(L, o3);
			return 1;
		}
		// The 10-argument form passes ints in the slots the 4-argument form uses for gain and gate
		// switch; only argument count picks the overload, so Lua callers must match it exactly.
		if (num == 10)
		{
			AudioClip audioClip5 = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			// Arguments 2 to 8 are truncated to int by the cast, so fractional values passed from
			// Lua lose their fraction, e.g. 2.7 becomes 2.
			int weight_gain2 = (int)LuaScriptMgr.GetNumber(L, 2);
			int noise_gate_on2 = (int)LuaScriptMgr.GetNumber(L, 3);
			int num3 = (int)LuaScriptMgr.GetNumber(L, 4);
			int attack_multiplier = (int)LuaScriptMgr.GetNumber(L, 5);
			int release_multiplier = (int)LuaScriptMgr.GetNumber(L, 6);
			int noise_gate_output = (int)LuaScriptMgr.GetNumber(L, 7);
			int noise_gate_floor = (int)LuaScriptMgr.GetNumber(L, 8);
			// The last two arguments stay double and are passed through without truncation.
			double noise_gate_window = LuaScriptMgr.GetNumber(L, 9);
			double gate_level = LuaScriptMgr.GetNumber(L, 10);
			byte[] o4 = VoiceUtil.EncodeAudio(audioClip5, weight_gain2, noise_gate_on2, num3, attack_multiplier, release_multiplier, noise_gate_output, noise_gate_floor, noise_gate_window, gate_level);
			LuaScriptMgr.PushArray(L, o4);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: VoiceUtil.EncodeAudio");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReduceNoise(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 10);
		AudioClip audioClip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
		int bklevel = (int)LuaScriptMgr.GetNumber(L, 2);
		int rklevel = (int)LuaScriptMgr.GetNumber(L, 3);
		int nrfactor = (int)LuaScriptMgr.GetNumber(L, 4);
		int highDif = (int)LuaScriptMgr.GetNumber(L, 5);
		int highDefVar = (int)LuaScriptMgr.GetNumber(L, 6);
		int bufsizeIs2pow = (int)LuaScriptMgr.GetNumber(L, 7);
		int frequency = (int)LuaScriptMgr.GetNumber(L, 8);
		// Timing arguments are kept as double while the other eight settings are cast to int.
		double init_time = LuaScriptMgr.GetNumber(L, 9);
		double nr_time = LuaScriptMgr.GetNumber(L, 10);
		float[] o = VoiceUtil.ReduceNoise(audioClip, bklevel, rklevel, nrfactor, highDif, highDefVar, bufsizeIs2pow, frequency, init_time, nr_time);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int NewFloatArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int num = (int)LuaScriptMgr.GetNumber(L, 1);
		float[] o = VoiceUtil.NewFloatArray(num);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetFloatTable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		float[] outArray = LuaScriptMgr.GetArrayNumber<float>(L, 1);
		bool recordEnd = LuaScriptMgr.GetBoolean(L, 2);
		VoiceUtil.SetFloatTable(outArray, recordEnd);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFloatData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AudioClip clip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
		float[] o = VoiceUtil.GetFloatData(clip);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DecodeAudio(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The byte array comes from a Lua numeric array; each element is converted to a byte.
		byte[] data = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
		int channel = (int)LuaScriptMgr.GetNumber(L, 2);
		int num = (int)LuaScriptMgr.GetNumber(L, 3);
		// The decode result is pushed with the general Push, so its Lua form depends on the type
		// VoiceUtil.DecodeAudio returns.
		LuaScriptMgr.Push(L, VoiceUtil.DecodeAudio(data, channel, num));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PayAudio(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		float[] outAll = LuaScriptMgr.GetArrayNumber<float>(L, 1);
		int channel = (int)LuaScriptMgr.GetNumber(L, 2);
		int sampleRate = (int)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.Push(L, VoiceUtil.PayAudio(outAll, channel, sampleRate));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SaveWav(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string filepath = LuaScriptMgr.GetLuaString(L, 1);
		AudioClip clip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 2, typeof(AudioClip));
		// Returns the boolean result to Lua so scripts can check whether the file was written.
		bool value = VoiceUtil.SaveWav(filepath, clip);
		LuaScriptMgr.Push(L, value);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Test1(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		VoiceUtil.ComplexArray o = VoiceUtil.Test1();
		// The result is pushed as an object reference, so Lua gets userdata rather than a table.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Log(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string message = LuaScriptMgr.GetLuaString(L, 1);
		VoiceUtil.Log(message);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReadData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		float[] o = VoiceUtil.ReadData();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
}
