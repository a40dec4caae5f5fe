using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Marks a view model of which one instance serves every navigation to its view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class SingleInstanceViewModelAttribute : Attribute
    {
    }
}
