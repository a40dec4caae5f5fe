// Stand-in for Prism's Region: holds the views registered for one name and activates them on navigation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// A named region. Navigation finds a registered view type by name, reuses an existing view when
    /// its target accepts the request, otherwise creates one, and tells INavigationAware targets.
    /// </summary>
    public class Region : IRegion
    {
        private readonly List<Type> _viewTypes = new List<Type>();
        private readonly List<object> _views = new List<object>();

        /// <summary>
        /// Creates a region named <paramref name="name"/>.
        /// </summary>
        public Region(string name)
        {
            Name = name;
        }

        /// <inheritdoc />
        public string Name { get; private set; }

        /// <inheritdoc />
        public IEnumerable<object> Views
        {
            get { return _views; }
        }

        /// <inheritdoc />
        public object ActiveView { get; private set; }

        /// <inheritdoc />
        public IEnumerable<object> ActiveViews
        {
            get { return ActiveView == null ? new object[0] : new[] { ActiveView }; }
        }

        /// <summary>
        /// Raised after the active view changes.
        /// </summary>
        public event EventHandler ActiveViewChanged;

        /// <summary>
        /// Adds <paramref name="viewType"/> to the types this region can show.
        /// </summary>
        public void RegisterViewType(Type viewType)
        {
            if (!_viewTypes.Contains(viewType))
            {
                _viewTypes.Add(viewType);
            }
        }

        /// <inheritdoc />
        public void RequestNavigate(string source, NavigationParameters navigationParameters)
        {
            var context = new NavigationContext(this, new Uri(source, UriKind.RelativeOrAbsolute), navigationParameters);
            var target = _views.FirstOrDefault(v => Matches(v.GetType(), source) && (AsNavigationAware(v)?.IsNavigationTarget(context) ?? true));
            if (target == null)
            {
                var viewType = _viewTypes.FirstOrDefault(t => Matches(t, source));
                if (viewType == null)
                {
                    throw new InvalidOperationException("No view named '" + source + "' is registered with region '" + Name + "'.");
                }

                target = Create(viewType);
                _views.Add(target);
            }

            if (ActiveView != null && !ReferenceEquals(ActiveView, target))
            {
                AsNavigationAware(ActiveView)?.OnNavigatedFrom(context);
            }

            ActiveView = target;
            AsNavigationAware(target)?.OnNavigatedTo(context);
            ActiveViewChanged?.Invoke(this, EventArgs.Empty);
        }

        private static bool Matches(Type viewType, string source)
        {
            return string.Equals(viewType.Name, source, StringComparison.Ordinal) || string.Equals(viewType.FullName, source, StringComparison.Ordinal);
        }

        private static object Create(Type viewType)
        {
            if (ServiceLocator.IsLocationProviderSet)
            {
                return ServiceLocator.Current.GetInstance(viewType);
            }

            return Activator.CreateInstance(viewType);
        }

        private static INavigationAware AsNavigationAware(object view)
        {
            if (view is INavigationAware aware)
            {
                return aware;
            }

            return (view as FrameworkElement)?.DataContext as INavigationAware;
        }
    }
}
