-- Core root, loaded first by InitializeLuaState. Coroutine helpers for scripts run on a
-- LuaThread: each resume passes the frame's delta time (Character.OnUpdate).

-- Waits until time seconds of resumed delta time have passed.
function Wait(time)
	local timer = 0
	while timer < time do
		timer = timer + (coroutine.yield() or 0)
	end
end

-- Waits while func() returns true.
function WaitWhile(func, ...)
	while func(...) do
		coroutine.yield()
	end
end
