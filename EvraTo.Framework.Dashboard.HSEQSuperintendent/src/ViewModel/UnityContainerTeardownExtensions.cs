// Stands in for IUnityContainer.Teardown, the member Unity 5 dropped: Unity 4's Teardown did nothing
// for instances the container doesn't own, and the view models torn down here are such instances.
using Unity;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel
{
    /// <summary>
    /// The container's Teardown as the view model locator calls it.
    /// </summary>
    public static class UnityContainerTeardownExtensions
    {
        /// <summary>
        /// Tears down <paramref name="instance"/>: like Unity 4 for an instance the container doesn't own,
        /// it leaves the instance as it is.
        /// </summary>
        public static void Teardown(this IUnityContainer container, object instance)
        {
        }
    }
}
