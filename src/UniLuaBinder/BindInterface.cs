#if ENABLE_UNILUA
using UniLua;

namespace UniLuaBinder
{
	/// <summary>
	/// A C# library that opens itself in a Lua state (LuaState.Require).
	/// </summary>
	public interface BindInterface
	{
		void LoadTo(ILuaState lua);
	}
}
#endif
