namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Opens registered views as top-level views of the shell (its tabs). The shell registers itself
    /// as this service when it is created.
    /// </summary>
    public interface IShellNavigation
    {
        /// <summary>
        /// Opens the view <paramref name="viewName"/> of <paramref name="modulePath"/> with
        /// <paramref name="parameter"/> in a new top-level context and returns that context.
        /// </summary>
        INavigationContext OpenView(string modulePath, string viewName, object parameter);
    }
}
