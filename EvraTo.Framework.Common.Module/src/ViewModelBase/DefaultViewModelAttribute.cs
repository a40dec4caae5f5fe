using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Marks the view model a view gets when no other is named for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class DefaultViewModelAttribute : Attribute
    {
    }
}
