using System;

namespace EvraTo.Framework.Common.Module.Patterns.ListDetailView
{
    /// <summary>
    /// Names the view that shows a list/detail view model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class RelatedViewAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute for the given view type.
        /// </summary>
        /// <param name="viewType">The view that shows the view model.</param>
        public RelatedViewAttribute(Type viewType)
        {
            ViewType = viewType;
        }

        /// <summary>
        /// Gets the view that shows the view model.
        /// </summary>
        public Type ViewType { get; }
    }
}
