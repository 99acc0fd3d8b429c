using System;
#if ENABLE_UNILUA
using UniLua;

namespace UniLuaBinder
{
    /// <summary>
    /// Declare as the bind method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class MethodAttribute : Attribute
    {
        private string name_;

        /// <summary>
        /// Create a instance.
        /// </summary>
        /// <param name="name">Name.</param>
        public MethodAttribute(string name)
        {
            name_ = name;
        }

        /// <summary>
        /// Property of name.
        /// </summary>
        public string name
        {
            get { return name_; }
        }
    }
}
#endif
