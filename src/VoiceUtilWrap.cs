/*
 * Exposes the static members of VoiceUtil to Lua scripts as a library named "VoiceUtil". Register
 * builds one table of method callbacks and one table of field accessors, then hands both to
 * LuaScriptMgr.RegisterLib. Each callback reads its arguments from the Lua stack by position,
 * converts them to C# types, calls the matching VoiceUtil member, and pushes any result back. The
 * return value is the number of results pushed. Calls share the static fields reduce_noise_data
 * and reduce_noise_lock, which Lua can also read and assign directly. Register must run on a Lua
 * state before scripts can use any of these names.
 */
using System;
using LuaInterface;
using UnityEngine;

public class VoiceUtilWrap
{
	/// <summary>
	/// Computed once per process and pushed unchanged by GetClassType.
	/// </summary>
	private static Type classType = typeof(VoiceUtil);

	public static void Register(IntPtr L)
	{
		// The strings are the names Lua code calls, each paired with the callback that runs. "New"
		// maps to _CreateVoiceUtil rather than a VoiceUtil method. The declared size of 16 must
		// match the number of entries, or the initializer will not compile.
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
		// Each field gets a getter for reads and a setter for assignments, so Lua sees both
		// VoiceUtil statics as readable and writable properties.
		LuaField[] fields = new LuaField[2]
		{
			new LuaField("reduce_noise_data", new LuaCSFunction(get_reduce_noise_data), new LuaCSFunction(set_reduce_noise_data)),
			new LuaField("reduce_noise_lock", new LuaCSFunction(get_reduce_noise_lock), new LuaCSFunction(set_reduce_noise_lock))
		};
		// typeof(object) is passed as the base type, so no other wrapped type is given as
		// VoiceUtil's parent.
		LuaScriptMgr.RegisterLib(L, "VoiceUtil", typeof(VoiceUtil), reg, fields, typeof(object));
	}

	/// <summary>
	/// This attribute lets native Lua call the static method back on ahead-of-time compiled
	/// platforms. Every callback in the class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateVoiceUtil(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		// The constructor binding accepts only an empty call. VoiceUtil.New(x) with any argument
		// falls through to the error below.
		if (num == 0)
		{
			VoiceUtil o = new VoiceUtil();
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		// luaL_error raises a Lua error. The return after it is reached only if the error call
		// comes back.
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
		// Pushes the current static array, so a read after a setter call sees the assigned data.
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
		// The new value is read from stack slot 3, not slot 1, because a field assignment places
		// the target and the field name first.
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
		// Any call with arguments is rejected here before VoiceUtil is touched.
		LuaScriptMgr.CheckArgsCount(L, 0);
		VoiceUtil.CleanReduceNoiseData();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartRecord(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Lua numbers arrive as double, and the cast truncates toward zero, so 44100.9 becomes
		// 44100 and -1.5 becomes -1.
		int max_samples = (int)LuaScriptMgr.GetNumber(L, 1);
		int sample_rate = (int)LuaScriptMgr.GetNumber(L, 2);
		AudioClip clip = VoiceUtil.StartRecord(max_samples, sample_rate);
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
		// The overload is chosen only by argument count: 2 gives clip and samples, 3 adds a float
		// table, and 4 adds gain and a flag. Any other count, such as 5, raises the error at the
		// end.
		int num = LuaDLL.lua_gettop(L);
		if (num == 2)
		{
			AudioClip audioClip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			int samples = (int)LuaScriptMgr.GetNumber(L, 2);
			byte[] o = VoiceUtil.EncodeAudio(audioClip, samples);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		if (num == 3)
		{
			AudioClip audioClip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			int samples = (int)LuaScriptMgr.GetNumber(L, 2);
			float[] data = LuaScriptMgr.GetArrayNumber<float>(L, 3);
			byte[] o = VoiceUtil.EncodeAudio(audioClip, samples, data);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		// A Lua boolean in slot 4 selects the overload that takes gain and use_data_array. A table
		// in slot 3 is read here as a number.
		if (num == 4)
		{
			AudioClip audioClip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			int samples = (int)LuaScriptMgr.GetNumber(L, 2);
			float gain = (float)LuaScriptMgr.GetNumber(L, 3);
			bool use_data_array = LuaScriptMgr.GetBoolean(L, 4);
			byte[] o = VoiceUtil.EncodeAudio(audioClip, samples, gain, use_data_array);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		// The 10-argument form passes ints in the slots the 4-argument form uses for the gain and
		// the stored-table switch; only argument count picks the overload, so Lua callers must
		// match it exactly.
		if (num == 10)
		{
			AudioClip audioClip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
			int voice_len = (int)LuaScriptMgr.GetNumber(L, 2);
			int samples = (int)LuaScriptMgr.GetNumber(L, 3);
			int nfr = (int)LuaScriptMgr.GetNumber(L, 4);
			int len_1 = (int)LuaScriptMgr.GetNumber(L, 5);
			int perc_1 = (int)LuaScriptMgr.GetNumber(L, 6);
			int thres = (int)LuaScriptMgr.GetNumber(L, 7);
			int expnt = (int)LuaScriptMgr.GetNumber(L, 8);
			double beta1 = LuaScriptMgr.GetNumber(L, 9);
			double g = LuaScriptMgr.GetNumber(L, 10);
			byte[] o = VoiceUtil.EncodeAudio(audioClip, voice_len, samples, nfr, len_1, perc_1, thres, expnt, beta1, g);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		// Reached for every count other than 2, 3, 4 or 10.
		LuaDLL.luaL_error(L, "invalid arguments to method: VoiceUtil.EncodeAudio");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReduceNoise(IntPtr L)
	{
		// Exactly ten arguments are required, in the same order as the 10-argument EncodeAudio
		// form.
		LuaScriptMgr.CheckArgsCount(L, 10);
		AudioClip audioClip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 1, typeof(AudioClip));
		int voice_len = (int)LuaScriptMgr.GetNumber(L, 2);
		int samples = (int)LuaScriptMgr.GetNumber(L, 3);
		int nfr = (int)LuaScriptMgr.GetNumber(L, 4);
		int len_1 = (int)LuaScriptMgr.GetNumber(L, 5);
		int perc_1 = (int)LuaScriptMgr.GetNumber(L, 6);
		int thres = (int)LuaScriptMgr.GetNumber(L, 7);
		int expnt = (int)LuaScriptMgr.GetNumber(L, 8);
		// beta1 and g are kept as double while the seven settings before them are cast to int.
		double beta1 = LuaScriptMgr.GetNumber(L, 9);
		double g = LuaScriptMgr.GetNumber(L, 10);
		// The float samples come back to Lua as an array, not as an encoded byte array as in
		// EncodeAudio.
		float[] o = VoiceUtil.ReduceNoise(audioClip, voice_len, samples, nfr, len_1, perc_1, thres, expnt, beta1, g);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int NewFloatArray(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The count is truncated like other integer arguments, so 10.7 allocates 10 elements.
		int count = (int)LuaScriptMgr.GetNumber(L, 1);
		float[] o = VoiceUtil.NewFloatArray(count);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetFloatTable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The Lua table in slot 1 is converted into a new float array before the call.
		float[] array = LuaScriptMgr.GetArrayNumber<float>(L, 1);
		bool log = LuaScriptMgr.GetBoolean(L, 2);
		VoiceUtil.SetFloatTable(array, log);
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
		// Each number in the Lua table is converted to a byte, and the table becomes the encoded
		// input.
		byte[] data = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
		int samples = (int)LuaScriptMgr.GetNumber(L, 2);
		int sample_rate = (int)LuaScriptMgr.GetNumber(L, 3);
		// The result is pushed with Push, not PushArray, so Lua receives it as a single value.
		LuaScriptMgr.Push(L, VoiceUtil.DecodeAudio(data, samples, sample_rate));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PayAudio(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		float[] data = LuaScriptMgr.GetArrayNumber<float>(L, 1);
		int samples = (int)LuaScriptMgr.GetNumber(L, 2);
		int sample_rate = (int)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.Push(L, VoiceUtil.PayAudio(data, samples, sample_rate));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SaveWav(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The file name comes first and the clip second, the reverse of the order in the other
		// clip-taking calls.
		string filename = LuaScriptMgr.GetLuaString(L, 1);
		AudioClip clip = (AudioClip)LuaScriptMgr.GetUnityObject(L, 2, typeof(AudioClip));
		bool value = VoiceUtil.SaveWav(filename, clip);
		// The boolean returned by VoiceUtil.SaveWav goes back to Lua as-is.
		LuaScriptMgr.Push(L, value);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Test1(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		VoiceUtil.ComplexArray o = VoiceUtil.Test1();
		// The ComplexArray is pushed with PushObject, so Lua holds a reference to the object
		// rather than a table of its values.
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
		// Takes no input and returns whatever float array VoiceUtil.ReadData produces.
		float[] o = VoiceUtil.ReadData();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
}
