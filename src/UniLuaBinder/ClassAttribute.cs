using System;
#if ENABLE_UNILUA
using UniLua;

namespace UniLuaBinder
{
    /// <summary>
    /// Declare as the bind class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ClassAttribute : Attribute
    {
        private string name_;

        /// <summary>
        /// Create a instance.
        /// </summary>
        /// <param name="name">Name.</param>
        public ClassAttribute(string name)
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
