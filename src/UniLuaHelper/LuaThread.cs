/*
 * Runs a Lua function as a coroutine on its own thread of a given state and converts what each
 * resume yields or returns into C# objects. SetFunction places the function on the thread's stack,
 * and each Resume pushes arguments and resumes the coroutine. is_running stays true only while the
 * coroutine is suspended at a yield. Errors are kept in error_message and passed to the error
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLua;

namespace UniLuaHelper
{
  public class LuaThread
  {
    public LuaThread(ILuaState lua)
    {
      lua_state_     = lua.NewThread();
      is_running_    = false;
      error_message_ = null;

      error_callback_ = Utility.DefaultErrorCallback;
    }
    //-------- properties --------
    public ILuaState    lua_state      { get { return lua_state_; } }
    public bool         is_running     { get { return is_running_; } }
    public string       error_message  { get { return error_message_; } }
    public Utility.ErrorCallbackDelegate        error_callback { get { return error_callback_; } set { error_callback_ = value; } }

    //-------- methods --------
    public void SetFunction(string path)
    {
      // Ignored while the coroutine is suspended, so a yielded body is not displaced; once it
      // finishes or fails, a new function can be set.
      if(! is_running_)
      {
        is_running_ = true;
        LuaTable.GetValueFromGlobal(lua_state_, path);
      }
    }

    public ThreadStatus Resume(params object[] arguments)
    {
      object[] returns;
      return Resume(out returns, 0, arguments);
    }

    public ThreadStatus Resume(out object[] returns, int return_count, params object[] arguments)
    {
      LuaFunction.PushArguments(lua_state_, arguments);
      return ResumeFromStack(out returns, return_count, arguments.Length);
    }

    public ThreadStatus ResumeFromStack(out object[] returns, int return_count, int argument_count)
    {
      var status = lua_state_.Resume(null, argument_count);
      switch(status)
      {
        case ThreadStatus.LUA_OK:
        case ThreadStatus.LUA_YIELD:
          // A negative return_count takes every value on the thread's stack. Example: yielding 1,
          // 2, 3 with return_count -1 gives three returns; with 2 it gives 1 and 2.
          if(return_count < 0) {
            return_count = lua_state_.GetTop();
          }
          returns = new object[return_count];
          for(int i = 0; i < return_count; ++i) {
            returns[i] = Utility.ToObject(lua_state_, 1 + i);
          }
          // Clearing the stack means the next resume sees only its newly pushed arguments.
          lua_state_.Pop(lua_state_.GetTop());
          error_message_ = null;
          break;
        default:
          returns = new object[] {};
          error_message_ = lua_state_.ToString(-1);
          if(error_callback_ != null)  error_callback_(error_message_);
          break;
      }

      is_running_ = status == ThreadStatus.LUA_YIELD;
      return status;
    }

    //-------- fields --------
    private ILuaState lua_state_;
    private bool      is_running_;
    private string    error_message_;
    private Utility.ErrorCallbackDelegate error_callback_;
  }
}
