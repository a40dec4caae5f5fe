using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Marks a view-model property that is copied when the view model is cloned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class EnsureCanBeClonedAttribute : Attribute
    {
    }
}
