/*
 * Wraps a UnityEngine.WWW download for Lua, exposing its status and error text. ToLuaFunction
 * compiles the downloaded bytes as a Lua chunk, with an optional environment table. Scripts create
 * a request with New, poll isDone, then compile or read the error.
 */
using System;
using UnityEngine;
using UniLua;
using Convert = UniLuaHelper.UnityClasses.Convert;

namespace UniLuaHelper.UnityClasses
{
	[UniLuaBinder.Class("UnityClasses.WWW")]
	public class WWW
	{
		private UnityEngine.WWW instance_;

		public WWW(UnityEngine.WWW instance)
		{
			instance_ = instance;
		}

		public bool isDone
		{
			get
			{
				return instance_.isDone;
			}
		}

		public string url
		{
			get
			{
				return instance_.url;
			}
		}

		public string error
		{
			get
			{
				return instance_.error;
			}
		}

		/// <summary>
		/// True whenever error is neither null nor "".
		/// </summary>
		public bool isError
		{
			get
			{
				return !string.IsNullOrEmpty(instance_.error);
			}
		}

		/// <summary>
		/// Takes (self, mode, env). On success it returns the compiled function. On failure it
		/// returns nil plus a message, whether the failure is a download error, an exception, or a
		/// syntax error from Load.
		/// </summary>
		public static int ToLuaFunction(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as WWW;
			if (self == null) {
				return lua.L_Error("ToLuaFunction() is not static.");
			}

			// get mode
			string mode = null;
			if (!lua.IsNil(2)) {
				mode = lua.ToString(2);
			}

			// get env
			bool envArgIsGive = false;
			if (!lua.IsNoneOrNil(3)) {
				envArgIsGive = true;
				// This rearranges the stack to hold just env: Replace(1) moves env from slot 3
				// over slot 1, and SetTop(1) drops mode. Load then pushes the function above it,
				// giving [env, func].
				lua.SetTop(3);
				lua.Replace(1);
				lua.SetTop(1);
			} else {
				lua.SetTop(0);
			}

			string errorMessage = null;
			try {
				if (!string.IsNullOrEmpty(self.instance_.error)) {
					throw new Exception(self.instance_.error);
				}
				var info = new BytesLoadInfo(self.instance_.bytes);
				var chunkName = self.instance_.url;
				// The chunk name is cut to start at "StreamingAssets", so error messages show a
				// short path. For example, ".../Data/StreamingAssets/lua/a.lua" becomes
				// "StreamingAssets/lua/a.lua".
				int idx = chunkName.IndexOf("StreamingAssets");
				if (idx >= 0) {
					chunkName = chunkName.Substring(idx);
				}
				var status = lua.Load(info, chunkName, mode);
				if (ThreadStatus.LUA_OK == status) {
					// set upvalue if has env
					if (envArgIsGive) {
						lua.PushValue(1);
						// The env copy is assigned as the function's first upvalue. SetUpvalue
						// pops the value when it succeeds.
						if (lua.SetUpvalue(2, 1) == null) {
							// [_ENV] upvalue 没有生成优化，参看 lstate.c 的 luaE_newCallInfo()
							// _ENV 没有用到时，luaV_finishOp() 不会调用，upvalue[1].v 没有指向 
							// 栈地址不会生成，所以 SetUpvalue 会返回 null
							lua.Pop(1);
						}
						// remove 'env' because luaL_loadbufferx don't return env.
						lua.Remove(1); 
					}
				} else {
					// When Load fails, it leaves the error message on top of the stack.
					errorMessage = lua.ToString(-1);
				}
			} catch (Exception err) {
				errorMessage = err.Message;
			}

			if (errorMessage != null) {
				lua.SetTop(0);
				lua.PushNil();
				lua.PushString(errorMessage);
				return 2;
			}

			return 1;
		}

		public void Dispose()
		{
			instance_.Dispose();
		}

		public static string streamingAssetsPath
		{
			get
			{
				return Application.streamingAssetsPath;
			}
		}

		/// <summary>
		/// Joins the streaming assets folder and a relative path with "/". For example, "lua/a.lua"
		/// becomes streamingAssetsPath + "/lua/a.lua".
		/// </summary>
		public static string GetStreamingAssetsPath(string path)
		{
			string fullpath = Application.streamingAssetsPath + "/" + path;
			return fullpath;
		}

		/// <summary>
		/// Starts a request for the given URL or path right away. Completion has to be checked
		/// through isDone before the result is used.
		/// </summary>
		public static WWW New(string path) {
			return new WWW(new UnityEngine.WWW(path));
		}
	}
}
