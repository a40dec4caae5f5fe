using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Lets code inside a view model, where the name NavigationContext means the view model's own
    /// context, ask for a design context as <c>NavigationContext.DesignContext()</c> does elsewhere.
    /// </summary>
    public static class NavigationContextExtensions
    {
        /// <summary>
        /// Creates a new design-time context (the given context is not used).
        /// </summary>
        public static INavigationContext DesignContext(this INavigationContext navigationContext)
        {
            return NavigationContext.DesignContext();
        }
    }
}
