-- An enemy's ai: ready, then one attack each turn.
local self, opponent_party = ...
coroutine.yield()
while true do
	coroutine.yield("attack")
	coroutine.yield()
end
