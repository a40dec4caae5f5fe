// Stand-in for Telerik UI for WPF's RadTreeView: a tree of RadTreeViewItems with a bindable SelectedItem and load-on-demand.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(RadTreeView),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public static readonly DependencyProperty IsLoadOnDemandEnabledProperty =
            DependencyProperty.Register(nameof(IsLoadOnDemandEnabled), typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent LoadOnDemandEvent =
            EventManager.RegisterRoutedEvent(nameof(LoadOnDemand), RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent ItemPreparedEvent =
            EventManager.RegisterRoutedEvent(nameof(ItemPrepared), RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewItemPreparedEventArgs>), typeof(RadTreeView));

        private RadTreeViewItem _selectedContainer;
        private bool _selecting;

        static RadTreeView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTreeView), new FrameworkPropertyMetadata(typeof(RadTreeView)));
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        /// <summary>
        /// Raised, from the item, when an item is expanded for the first time and load-on-demand is on.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> LoadOnDemand
        {
            add { AddHandler(LoadOnDemandEvent, value); }
            remove { RemoveHandler(LoadOnDemandEvent, value); }
        }

        public event EventHandler<RadTreeViewItemPreparedEventArgs> ItemPrepared
        {
            add { AddHandler(ItemPreparedEvent, value); }
            remove { RemoveHandler(ItemPreparedEvent, value); }
        }

        /// <summary>
        /// Only one item can be selected here: this stub has no SelectionMode or SelectedItems,
        /// which Telerik's RadTreeView offers for multiple selection.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool IsLoadOnDemandEnabled
        {
            get { return (bool)GetValue(IsLoadOnDemandEnabledProperty); }
            set { SetValue(IsLoadOnDemandEnabledProperty, value); }
        }

        /// <summary>
        /// The container of the item at any depth among the items generated so far; null when there is none.
        /// </summary>
        public RadTreeViewItem ContainerFromItemRecursive(object item)
        {
            return FindContainer(this, item);
        }

        internal void OnItemSelected(RadTreeViewItem container)
        {
            if (_selecting)
            {
                return;
            }

            _selecting = true;
            try
            {
                if (_selectedContainer != null && !ReferenceEquals(_selectedContainer, container))
                {
                    _selectedContainer.IsSelected = false;
                }

                _selectedContainer = container;
                object item = container.ParentItemsControl().ItemContainerGenerator.ItemFromContainer(container);
                SelectedItem = item == DependencyProperty.UnsetValue ? container : item;
            }
            finally
            {
                _selecting = false;
            }
        }

        internal void OnItemPrepared(RadTreeViewItem container)
        {
            container.RaiseEvent(new RadTreeViewItemPreparedEventArgs(ItemPreparedEvent, container));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is RadTreeViewItem container)
            {
                container.Prepared(this);
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tree = (RadTreeView)d;
            if (!tree._selecting)
            {
                RadTreeViewItem container = e.NewValue == null ? null : tree.ContainerFromItemRecursive(e.NewValue);
                tree._selecting = true;
                try
                {
                    if (tree._selectedContainer != null && !ReferenceEquals(tree._selectedContainer, container))
                    {
                        tree._selectedContainer.IsSelected = false;
                    }

                    tree._selectedContainer = container;
                    if (container != null)
                    {
                        container.IsSelected = true;
                    }
                }
                finally
                {
                    tree._selecting = false;
                }
            }

            tree.RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent,
                e.OldValue == null ? new object[0] : new[] { e.OldValue },
                e.NewValue == null ? new object[0] : new[] { e.NewValue }));
        }

        private static RadTreeViewItem FindContainer(ItemsControl parent, object item)
        {
            if (parent.ItemContainerGenerator.ContainerFromItem(item) is RadTreeViewItem direct)
            {
                return direct;
            }

            foreach (object child in parent.Items)
            {
                if (parent.ItemContainerGenerator.ContainerFromItem(child) is RadTreeViewItem container)
                {
                    RadTreeViewItem found = FindContainer(container, item);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }
    }
}
