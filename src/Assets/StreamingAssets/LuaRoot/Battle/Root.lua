-- Battle root, loaded after LuaRoot/Root.lua. The Battle.* classes are bound from C# before
-- this runs (BattleScene.InitializeLua).

-- Random numbers come from the battle's own random source.
math.random = Battle.GameSystem.LuaMathRandom

Battle.DamageStyle = Battle.GameSystem.GetDamageNumberStyleTable()

-- A loaded script is a table {env_, func_} (ActionScriptUtility.LoadLuaFunctionWithNewEnvTable):
-- its environment sees the globals, and the chunk gets the call's arguments as "...".
local function Run(script, ...)
	if type(script) == "function" then
		return script(...)
	end
	if getmetatable(script.env_) == nil then
		setmetatable(script.env_, { __index = _G })
	end
	return script.func_(...)
end

-- The damage of a plain hit: power by class rate and both damage rates, at least 1.
function Battle.CalculateDamage(agent, target, rate)
	local damage = agent:power() * (rate or 1)
		* Battle.GameSystem.GetClassRate(agent:class(), target:class())
		* agent:send_damage_rate() * target:receive_damage_rate()
	return math.max(1, math.floor(damage))
end

-- One hit from agent on target. The target is locked by the agent while the hit lands, and a
-- target left at 0 HP is knocked out when the agent unlocks it (Character.UnlockCheck).
function Battle.Hit(agent, target, rate)
	target:Lock(agent)
	agent:OnStartAttack(target)
	target:Damage(Battle.CalculateDamage(agent, target, rate), agent, Battle.DamageStyle.kDamage, false)
	target:OnDamage(agent)
	agent:OnAttack(target)
	target:Unlock(agent)
end

-- Actions a character's own attack.lua or skill.lua does not replace (Character.InitializeActionTable).
Battle.common_actions_ = {
	attack = function(self, target)
		Battle.Hit(self, target, 1)
	end,
	skill = function(self, target)
		Battle.Hit(self, target, 2)
	end,
}
Battle.common_actions_metatable_ = { __index = Battle.common_actions_ }

-- Runs action(self, target, ...) on a character's thread (Character.StartActionLuaFunction).
-- It yields once at the end, so the script is kept and on_end_of_script runs on the next update.
function Battle.ActionCoroutine(action, self, target, ...)
	Run(action, self, target, ...)
	coroutine.yield()
end

-- Runs an enemy's ai script (EnemyCharacter.LoadAILuaFunction). The first yield ends the loading,
-- the script's first empty yield marks it ready. Then each turn it yields an action name with
-- an optional table of arguments per action, and an empty yield when the enemy is done.
function Battle.AICoroutine(ai, self, opponent_party)
	coroutine.yield()
	Run(ai, self, opponent_party)
end

-- Runs a battle piece's action.lua (BattleScene, battle_piece_actions_ by piece id).
function Battle.BattlePieceActionCoroutine(action, battle_piece, party, target, ...)
	Run(action, battle_piece, party, target, ...)
	coroutine.yield()
end
