using System;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// A view registered with the module service: its module, its name, and the types of the view and
    /// (when given) its view model.
    /// </summary>
    public class ViewRegistration
    {
        /// <summary>
        /// Creates a registration.
        /// </summary>
        public ViewRegistration(string moduleName, string viewName, Type viewType, Type viewModelType)
        {
            ModuleName = moduleName;
            ViewName = viewName;
            ViewType = viewType;
            ViewModelType = viewModelType;
        }

        /// <summary>
        /// Gets the module the view belongs to.
        /// </summary>
        public string ModuleName { get; private set; }

        /// <summary>
        /// Gets the name the view is opened by.
        /// </summary>
        public string ViewName { get; private set; }

        /// <summary>
        /// Gets the view's type.
        /// </summary>
        public Type ViewType { get; private set; }

        /// <summary>
        /// Gets the view model's type, or null when the view is registered without one.
        /// </summary>
        public Type ViewModelType { get; private set; }
    }
}
