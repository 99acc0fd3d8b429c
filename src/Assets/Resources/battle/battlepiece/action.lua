-- A battle piece's action: its level times its first effect value as damage to the target.
local battle_piece, party, target = ...
if target ~= nil and target:is_alive() then
	target:Damage(math.max(1, battle_piece:level() * battle_piece:GetEffectValue(0)), nil, Battle.DamageStyle.kDamage, false)
end
