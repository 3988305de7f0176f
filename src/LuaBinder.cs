using System;

/// <summary>
/// Registers the wraps on a Lua state, so that scripts reach VoiceUtil, SelneRo.SDK and the Image fill
/// modes by name.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		VoiceUtilWrap.Register(L);
		SelneRo_SDKWrap.Register(L);
		UnityEngine_UI_Image_TypeWrap.Register(L);
	}
}
