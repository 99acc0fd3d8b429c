/*
 * Lua-facing wrapper for the battle SkillProduction: it starts the skill coroutine for the
 * unwrapped character at the given zoom and reports whether one is running.
 */
using UniLua;
using UniLuaBinder;

namespace ellania.Battle.Lua
{
	[Class("Battle.SkillProduction")]
	public class SkillProduction
	{
		Battle.SkillProduction instance_;

		public SkillProduction(Battle.SkillProduction instance)
		{
			instance_ = instance;
		}

		public bool is_running
		{
			get { return instance_.is_running; }
		}

		public void Start(Character lua_character, string skill_name, float zoom)
		{
			var character = lua_character.GetInstance();
			if (string.IsNullOrEmpty(skill_name))
			{
				skill_name = character.data.skill_name_;
			}
			instance_.StartSkillCoroutine(character, zoom);
		}

		public void End()
		{
		}

	}
}
