/*
 * Lua-facing wrapper that forwards calls to one battle MessageWindow; align arrives from Lua as an
 * integer and is cast to MessageWindow.Align.
 */
using UniLuaBinder;

namespace ellania.Battle.Lua
{
	[Class("Battle.MessageWindow")]
	public class MessageWindow
	{
		Battle.MessageWindow instance_;

		public MessageWindow(Battle.MessageWindow instance)
		{
			instance_ = instance;
		}

		public void SetMessage(string message, int align)
		{
			instance_.SetMessage(message, (ellania.Battle.MessageWindow.Align)align);
		}

		public void SetActive(bool active)
		{
			instance_.gameObject.SetActive(active);
		}

		public Battle.MessageWindow GetInstance()
		{
			return instance_;
		}
	}
}
