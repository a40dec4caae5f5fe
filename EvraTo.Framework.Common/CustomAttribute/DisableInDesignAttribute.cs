using System;

namespace EvraTo.Framework.Common.CustomAttribute
{
    /// <summary>
    /// Marks a member that must not run while the view is shown in a designer, where no services
    /// are available.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DisableInDesignAttribute : Attribute
    {
    }
}
