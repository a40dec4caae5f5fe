// Stand-in for Prism's RegionManager: the region manager and its attached RegionManager and RegionName properties.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// Keeps named regions and the view types registered with each name, which a region created again
    /// under that name gets too. Views declare their manager through the attached RegionManager
    /// property; a content control named as a region with RegionName shows that region's active view.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        /// <summary>
        /// The region manager attached to an element.
        /// </summary>
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        /// <summary>
        /// The name of the region an element hosts.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private readonly Dictionary<string, List<Type>> _registeredViews = new Dictionary<string, List<Type>>();
        private readonly RegionCollection _regions;

        /// <summary>
        /// Creates a region manager without regions.
        /// </summary>
        public RegionManager()
        {
            _regions = new RegionCollection(CreateRegion);
        }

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

        /// <summary>
        /// Names <paramref name="target"/> as the host of the region <paramref name="regionName"/>.
        /// </summary>
        public static void SetRegionName(DependencyObject target, string regionName)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            target.SetValue(RegionNameProperty, regionName);
        }

        /// <summary>
        /// The name of the region <paramref name="target"/> hosts.
        /// </summary>
        public static string GetRegionName(DependencyObject target)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            return (string)target.GetValue(RegionNameProperty);
        }

        /// <inheritdoc />
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (!_registeredViews.TryGetValue(regionName, out var viewTypes))
            {
                viewTypes = new List<Type>();
                _registeredViews[regionName] = viewTypes;
            }

            viewTypes.Add(viewType);
            if (_regions.ContainsRegionWithName(regionName))
            {
                ((Region)_regions[regionName]).RegisterViewType(viewType);
            }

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

        private Region CreateRegion(string regionName)
        {
            var region = new Region(regionName);
            if (_registeredViews.TryGetValue(regionName, out var viewTypes))
            {
                viewTypes.ForEach(region.RegisterViewType);
            }

            return region;
        }

        private static void OnRegionNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            if (target is ContentControl host && e.NewValue is string)
            {
                if (host.IsLoaded)
                {
                    Host(host);
                }
                else
                {
                    host.Loaded += OnHostLoaded;
                }
            }
        }

        private static void OnHostLoaded(object sender, RoutedEventArgs e)
        {
            var host = (ContentControl)sender;
            host.Loaded -= OnHostLoaded;
            Host(host);
        }

        /// <summary>
        /// Shows in <paramref name="host"/> the active view of its region, from the region manager set
        /// on the host or the nearest element above it.
        /// </summary>
        private static void Host(ContentControl host)
        {
            IRegionManager regionManager = null;
            DependencyObject element = host;
            while (element != null && regionManager == null)
            {
                regionManager = GetRegionManager(element);
                element = LogicalTreeHelper.GetParent(element) ?? (element is Visual ? VisualTreeHelper.GetParent(element) : null);
            }

            if (regionManager?.Regions[GetRegionName(host)] is Region region)
            {
                region.ActiveViewChanged += (s, args) => host.Content = region.ActiveView;
                region.Load();
                host.Content = region.ActiveView;
            }
        }
    }
}
