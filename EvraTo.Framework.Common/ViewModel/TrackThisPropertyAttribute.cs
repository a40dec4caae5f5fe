using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Marks a view-model property whose changes are tracked (for example to tell which values a user edited).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class TrackThisPropertyAttribute : Attribute
    {
    }
}
