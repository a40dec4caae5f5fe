using System;

namespace EvraTo.Framework.Resource.Resources
{
    /// <summary>
    /// Gives a gross payroll field its place among the fields shown in a grid or a form.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class GPYROrderAttribute : Attribute
    {
        public GPYROrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }
}
