// Stand-in for Prism's Region: holds the views registered for one name and activates them on navigation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using Unity;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// A named region. Loading it creates the views registered with it and activates the first.
    /// Navigation reuses a view of the region that answers to the name (its type's name, the key it
    /// was created under, or the type that key is registered as in the container) when its target
    /// accepts the request, otherwise creates one from a registered view type of that name or from
    /// the container's registration of <see cref="object"/> under that name, and tells
    /// INavigationAware targets. A name nothing answers to leaves the region as it is, as a
    /// navigation that fails does for callers that pass no callback.
    /// </summary>
    public class Region : IRegion
    {
        private readonly List<Type> _viewTypes = new List<Type>();
        private readonly List<Type> _loadedViewTypes = new List<Type>();
        private readonly List<object> _views = new List<object>();
        private readonly Dictionary<object, string> _viewKeys = new Dictionary<object, string>();
        private bool _isLoaded;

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
        /// Adds <paramref name="viewType"/> to the types this region shows; once the region is
        /// loaded, the view is created at once.
        /// </summary>
        public void RegisterViewType(Type viewType)
        {
            if (!_viewTypes.Contains(viewType))
            {
                _viewTypes.Add(viewType);
            }

            if (_isLoaded)
            {
                Load();
            }
        }

        /// <summary>
        /// Called when a host shows the region: creates each registered view not created yet and
        /// activates the first view when none is active.
        /// </summary>
        public void Load()
        {
            _isLoaded = true;
            foreach (var viewType in _viewTypes.Except(_loadedViewTypes).ToList())
            {
                _loadedViewTypes.Add(viewType);
                _views.Add(Create(viewType, null));
            }

            if (ActiveView == null && _views.Count > 0)
            {
                Activate(_views[0], new NavigationContext(this, new Uri(_views[0].GetType().Name, UriKind.Relative), null));
            }
        }

        /// <inheritdoc />
        public void RequestNavigate(string source, NavigationParameters navigationParameters)
        {
            var context = new NavigationContext(this, new Uri(source, UriKind.RelativeOrAbsolute), navigationParameters);
            var viewType = _viewTypes.FirstOrDefault(t => Matches(t, source));
            var keyedType = viewType == null ? FindKeyedType(source) : null;
            var target = _views.FirstOrDefault(v => AnswersTo(v, source, keyedType) && (AsNavigationAware(v)?.IsNavigationTarget(context) ?? true));
            if (target == null)
            {
                if (viewType == null && keyedType == null)
                {
                    return;
                }

                if (viewType != null)
                {
                    _loadedViewTypes.Add(viewType);
                    target = Create(viewType, null);
                }
                else
                {
                    target = Create(typeof(object), source);
                }

                _views.Add(target);
                _viewKeys[target] = source;
            }

            Activate(target, context);
        }

        private void Activate(object target, NavigationContext context)
        {
            if (ActiveView != null && !ReferenceEquals(ActiveView, target))
            {
                AsNavigationAware(ActiveView)?.OnNavigatedFrom(context);
            }

            ActiveView = target;
            AsNavigationAware(target)?.OnNavigatedTo(context);
            ActiveViewChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool AnswersTo(object view, string source, Type keyedType)
        {
            return Matches(view.GetType(), source) || (_viewKeys.TryGetValue(view, out var key) && key == source) || view.GetType() == keyedType;
        }

        private static bool Matches(Type viewType, string source)
        {
            return string.Equals(viewType.Name, source, StringComparison.Ordinal) || string.Equals(viewType.FullName, source, StringComparison.Ordinal);
        }

        /// <summary>
        /// The type the container maps <see cref="object"/> to under <paramref name="key"/>, or null.
        /// </summary>
        private static Type FindKeyedType(string key)
        {
            if (!ServiceLocator.IsLocationProviderSet)
            {
                return null;
            }

            var container = ServiceLocator.Current.GetInstance<IUnityContainer>();
            return container.Registrations.FirstOrDefault(r => r.RegisteredType == typeof(object) && r.Name == key)?.MappedToType;
        }

        private static object Create(Type viewType, string key)
        {
            if (ServiceLocator.IsLocationProviderSet)
            {
                return ServiceLocator.Current.GetInstance(viewType, key);
            }

            return Activator.CreateInstance(viewType);
        }

        private static INavigationAware AsNavigationAware(object view)
        {
            if (view is INavigationAware aware)
            {
                return aware;
            }

            return view is DependencyObject element ? DataContextOf(element) as INavigationAware : null;
        }

        private static object DataContextOf(DependencyObject element)
        {
            return (element as FrameworkElement)?.DataContext;
        }
    }
}
