using System;
#if ENABLE_UNILUA
using UniLua;

namespace UniLuaBinder
{
    /// <summary>
    /// Declare as the bind property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PropertyAttribute : Attribute
    {
        private string name_;

        /// <summary>
        /// Create a instance.
        /// </summary>
        /// <param name="name">Name.</param>
        public PropertyAttribute(string name)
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
