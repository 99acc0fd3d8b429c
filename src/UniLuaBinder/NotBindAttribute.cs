using System;
#if ENABLE_UNILUA
using UniLua;

namespace UniLuaBinder
{
    /// <summary>
    /// Declare as not the bind target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
    public class NotBindAttribute : Attribute
    {
    }
}
#endif
