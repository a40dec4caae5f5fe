/*
 * Lays out a grid by finding a provider for its row type and handing that provider's layouts to
 * the grid. Attaching subscribes to DataContextChanged and applies once at once; a data context
 * change or a new LayoutProvider value applies again. Each apply uses the given provider, or else
 * scans the loaded assemblies for one. The scan's list of candidate types is built once and kept
 * in a static field shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Interactivity;
using Infragistics.Windows.DataPresenter;

namespace EvraTo.Framework.Resource.Common.Behaviors
{
    /// <summary>
    /// Lays out a data grid by the type of its rows: finds, among the loaded assemblies, the
    /// <see cref="IXamDataGridLayoutProvider"/> that handles the rows' type, and gives its layouts
    /// to the grid (its FieldLayouts collection, when it has one) and to <see cref="Layouts"/>.
    /// A provider can also be given directly.
    /// </summary>
    public class XamDataGridLayoutBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty LayoutProviderProperty = DependencyProperty.Register(
            "LayoutProvider",
            typeof(IXamDataGridLayoutProvider),
            typeof(XamDataGridLayoutBehavior),
            new PropertyMetadata(null, OnLayoutSourceChanged));

        public static readonly DependencyProperty LayoutsProperty = DependencyProperty.Register(
            "Layouts",
            typeof(IList<FieldLayout>),
            typeof(XamDataGridLayoutBehavior),
            new PropertyMetadata(null));

        /// <summary>
        /// Filled by the first scan and never rebuilt, so assemblies loaded after that scan are not
        /// searched.
        /// </summary>
        private static List<Type> _providerTypes;

        /// <summary>
        /// The provider used; when not given, one is found by the rows' type.
        /// </summary>
        public IXamDataGridLayoutProvider LayoutProvider
        {
            get { return (IXamDataGridLayoutProvider)GetValue(LayoutProviderProperty); }
            set { SetValue(LayoutProviderProperty, value); }
        }

        /// <summary>
        /// The layouts last applied.
        /// </summary>
        public IList<FieldLayout> Layouts
        {
            get { return (IList<FieldLayout>)GetValue(LayoutsProperty); }
            set { SetValue(LayoutsProperty, value); }
        }

        /// <summary>
        /// Finds a provider, among the types of the loaded assemblies, that handles the given row type.
        /// </summary>
        public static IXamDataGridLayoutProvider FindProvider(Type rowType)
        {
            if (rowType == null)
            {
                return null;
            }

            foreach (Type providerType in GetProviderTypes())
            {
                // A new instance is created for each candidate in scan order until one accepts the
                // row type, so the first match wins. The true argument allows a non-public
                // constructor.
                var provider = (IXamDataGridLayoutProvider)Activator.CreateInstance(providerType, true);
                if (provider.HandlesType(rowType))
                {
                    return provider;
                }
            }

            return null;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // A new data context can bring rows of another type, so the layouts are chosen again.
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            ApplyLayouts();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            base.OnDetaching();
        }

        /// <summary>
        /// This can run before the behavior is attached; ApplyLayouts then returns at once because
        /// AssociatedObject is null.
        /// </summary>
        private static void OnLayoutSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamDataGridLayoutBehavior)d).ApplyLayouts();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ApplyLayouts();
        }

        private void ApplyLayouts()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            // An explicit provider wins over the search. When no row type or no provider is found,
            // nothing changes and Layouts keeps its last value.
            IXamDataGridLayoutProvider provider = LayoutProvider ?? FindProvider(GetRowType());
            if (provider == null)
            {
                return;
            }

            // A null result counts as an empty list, which still clears the grid's current
            // layouts.
            List<FieldLayout> layouts = provider.CreateLayouts() ?? new List<FieldLayout>();
            Layouts = layouts;
            // FieldLayouts is found by reflection, so any element can host the behavior. An
            // element without an IList property of that name only gets Layouts set.
            PropertyInfo fieldLayouts = AssociatedObject.GetType().GetProperty("FieldLayouts", BindingFlags.Public | BindingFlags.Instance);
            if (fieldLayouts?.GetValue(AssociatedObject, null) is IList target)
            {
                // Cleared first so the new layouts replace the old ones instead of adding to them.
                target.Clear();
                foreach (FieldLayout layout in layouts)
                {
                    target.Add(layout);
                }
            }
        }

        private Type GetRowType()
        {
            // The row source is taken from DataSource, then ItemsSource, then DataContext; the
            // first non-null one is used.
            object source = AssociatedObject.GetType().GetProperty("DataSource")?.GetValue(AssociatedObject, null)
                ?? AssociatedObject.GetType().GetProperty("ItemsSource")?.GetValue(AssociatedObject, null)
                ?? AssociatedObject.DataContext;
            // Strings are excluded because a string is itself an IEnumerable of characters.
            if (source is IEnumerable rows && !(source is string))
            {
                // The element type comes from a generic IEnumerable interface other than
                // IEnumerable of object. For example, a List of Vessel gives Vessel, while an
                // ArrayList falls back to its first item's type, and an empty ArrayList gives
                // null.
                Type itemType = source.GetType().GetInterfaces()
                    .Where(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    .Select(type => type.GetGenericArguments()[0])
                    .FirstOrDefault(type => type != typeof(object));
                return itemType ?? rows.Cast<object>().FirstOrDefault()?.GetType();
            }

            // A source that is not a collection, such as a single view model, is laid out by its
            // own type.
            return source?.GetType();
        }

        private static IEnumerable<Type> GetProviderTypes()
        {
            if (_providerTypes == null)
            {
                var found = new List<Type>();
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        // Keeps the types that did load; the null entries are the ones that
                        // failed.
                        types = ex.Types.Where(type => type != null).ToArray();
                    }

                    // Only concrete types with a parameterless constructor, public or not, are
                    // kept, because that is what the instance creation in FindProvider needs.
                    found.AddRange(types.Where(type => typeof(IXamDataGridLayoutProvider).IsAssignableFrom(type)
                        && !type.IsAbstract && !type.IsInterface && type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null));
                }

                _providerTypes = found;
            }

            return _providerTypes;
        }
    }
}
