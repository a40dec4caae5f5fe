using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Marks a class as a view model whose properties carry view-model attributes (such as
    /// <see cref="DependsOnAttribute"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ViewModelAttribute : Attribute
    {
    }
}
