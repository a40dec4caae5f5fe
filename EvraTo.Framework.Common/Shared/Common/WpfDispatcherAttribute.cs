using System;

namespace EvraTo.Framework.Common.Shared.Common
{
    /// <summary>
    /// Marks a view-model property whose change notice is raised on the WPF dispatcher (UI) thread, also when
    /// the value is set from a background thread.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class WpfDispatcherAttribute : Attribute
    {
    }
}
