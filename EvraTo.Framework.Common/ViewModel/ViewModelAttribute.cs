using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Marks a class as a view model whose properties carry view-model attributes (such as
    /// <see cref="DependsOnAttribute"/>). Two options may be given; their use is not shown by the code that
    /// sets them, so they are only kept.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ViewModelAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with both options on.
        /// </summary>
        public ViewModelAttribute()
            : this(true, true)
        {
        }

        /// <summary>
        /// Creates the attribute with the given options.
        /// </summary>
        /// <param name="firstOption">The first option.</param>
        /// <param name="secondOption">The second option.</param>
        public ViewModelAttribute(bool firstOption, bool secondOption)
        {
            FirstOption = firstOption;
            SecondOption = secondOption;
        }

        /// <summary>
        /// Gets the first option.
        /// </summary>
        public bool FirstOption { get; }

        /// <summary>
        /// Gets the second option.
        /// </summary>
        public bool SecondOption { get; }
    }
}
