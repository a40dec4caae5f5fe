using System;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// Names the payroll screen a view model is shown in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ViewAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute for the given screen.
        /// </summary>
        /// <param name="view">The screen the view model is shown in.</param>
        public ViewAttribute(View view)
        {
            View = view;
        }

        /// <summary>
        /// Gets the screen the view model is shown in.
        /// </summary>
        public View View { get; }
    }
}
