// Stand-in for Prism's RegionManager: the region manager and its attached RegionManager property.
using System;
using System.Windows;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// Keeps named regions; views declare their manager through the attached RegionManager property.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        /// <summary>
        /// The region manager attached to an element.
        /// </summary>
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        private readonly RegionCollection _regions = new RegionCollection();

        /// <inheritdoc />
        public IRegionCollection Regions
        {
            get { return _regions; }
        }

        /// <summary>
        /// Attaches <paramref name="regionManager"/> to <paramref name="target"/>.
        /// </summary>
        public static void SetRegionManager(DependencyObject target, IRegionManager regionManager)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            target.SetValue(RegionManagerProperty, regionManager);
        }

        /// <summary>
        /// The region manager attached to <paramref name="target"/>.
        /// </summary>
        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        /// <inheritdoc />
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            ((Region)_regions[regionName]).RegisterViewType(viewType);
            return this;
        }

        /// <inheritdoc />
        public void RequestNavigate(string regionName, string source)
        {
            RequestNavigate(regionName, source, null);
        }

        /// <inheritdoc />
        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            _regions[regionName].RequestNavigate(source, navigationParameters);
        }
    }
}
