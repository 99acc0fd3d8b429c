// The battle's Lua layer (src/UniLuaHelper) over UniLua's stand-in on KeraLua: chunks load and run, C#
// calls Lua functions and gets their results, and errors reach the game's error callback.
using System.Collections.Generic;
using UniLuaHelper;
using Xunit;

public class LuaLayerTests
{
	[Fact]
	public void A_chunk_loads_and_its_function_is_called_from_CSharp()
	{
		LuaState lua = LuaState.NewState();
		Assert.True(lua.DoString("Battle = { rate = 3 } function Battle.damage(power) return power * Battle.rate end"));
		object[] returns;
		Assert.True(lua.CallFunction("Battle.damage", out returns, 1, 7));
		Assert.Equal(21.0, System.Convert.ToDouble(returns[0]));
		Assert.Equal(3, lua.GetInteger("Battle.rate"));
	}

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

	[Fact]
	public void A_thread_yields_back_to_CSharp_and_resumes()
	{
		LuaState lua = LuaState.NewState();
		Assert.True(lua.DoString("function steps(n) for i = 1, n do coroutine.yield(i) end return 'done' end"));
		LuaThread thread = lua.StartThread("steps", 2);
		object[] returns;
		Assert.Equal(UniLua.ThreadStatus.LUA_YIELD, lua.ResumeThread(thread, out returns, 1));
		Assert.Equal(2L, System.Convert.ToInt64(returns[0]));
		Assert.Equal(UniLua.ThreadStatus.LUA_OK, lua.ResumeThread(thread, out returns, 1));
		Assert.Equal("done", returns[0]);
	}
}
