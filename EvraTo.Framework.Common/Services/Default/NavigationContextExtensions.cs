namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Lets code inside a view model, where the name NavigationContext means the view model's own
    /// context, ask for a design context as <c>NavigationContext.DesignContext()</c> does elsewhere (it is
    /// in this namespace because the files that make that call import it for the NavigationContext class).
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
