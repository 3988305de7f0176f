/*
 * Runs small Lua scripts through the host in its own process and checks the exit code and the
 * printed text: how the image fill type's values read by name and through IntToEnum, and that a
 * call with the wrong number of arguments ends the run.
 */
using Xunit;

public class BindingTests
{
    [Fact]
    public void Image_fill_modes_are_read_by_name_and_by_number()
    {
        (int code, string output) = LuaTest.Host(@"
local Type = UnityEngine.UI.Image.Type
print(Type.Simple, Type.Sliced, Type.Tiled, Type.Filled, Type.IntToEnum(3), Type.IntToEnum(2.9))
");
        Assert.Equal(0, code);
        // IntToEnum(2.9) gives 2, so a fractional number is cut down rather than rounded.
        Assert.Equal("0\t1\t2\t3\t3\t2", output.Trim());
    }

    [Fact]
    public void A_wrong_argument_count_is_a_Lua_error_that_stops_the_host()
    {
        (int code, string output) = LuaTest.Host("VoiceUtil.Log('one')\nVoiceUtil.Log()\nprint('not reached')");
        Assert.Equal(1, code);
        Assert.Contains(".lua:2: expected 1 arguments, got 0", output);
        Assert.DoesNotContain("not reached", output);
    }
}
