// Stands in for IUnityContainer.Teardown, the member Unity 5 dropped: Unity 4's Teardown did nothing for
// instances the container does not own, and this one does the same.
using Unity;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel
{
    /// <summary>
    /// Teardown for the locator's Cleanup under Unity 5.
    /// </summary>
    internal static class UnityContainerTeardownExtensions
    {
        /// <summary>
        /// Tears down an instance the container built. The view models here are resolved as
        /// transient instances the container does not own, so, as in Unity 4, nothing is done.
        /// </summary>
        public static void Teardown(this IUnityContainer container, object instance)
        {
        }
    }
}
