// The battle's Lua layer (src/UniLuaHelper) over UniLua's stand-in on KeraLua: a script's errors reach the
// game's error callback (the battle's chunks, calls and threads run in tests/MapBattleStoryTests.cs).
using System.Collections.Generic;
using UniLuaHelper;
using Xunit;

public class LuaLayerTests
{
	[Fact]
	public void Syntax_and_runtime_errors_go_to_the_error_callback()
	{
		LuaState lua = LuaState.NewState();
		var errors = new List<string>();
		lua.error_callback = errors.Add;
		Assert.False(lua.DoString("function broken( return end"));
		Assert.True(lua.DoString("function fails() error('no target') end"));
		Assert.False(lua.CallFunction("fails"));
		Assert.Equal(2, errors.Count);
		Assert.Contains("no target", errors[1]);
	}
}
