// Stand-in for Telerik UI for WPF's RadTreeViewItem: an item of a RadTreeView; selecting it selects its data in the tree.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public class RadTreeViewItem : TreeViewItem
    {
        private bool _loadRequested;

        public RadTreeView ParentTreeView
        {
            get { return this.ParentOfType<RadTreeView>(); }
        }

        /// <summary>
        /// The texts of this item and its parent items, from the root down, joined by a backslash.
        /// </summary>
        public string FullPath
        {
            get
            {
                var parts = new System.Collections.Generic.List<string>();
                for (RadTreeViewItem item = this; item != null; item = ItemsControl.ItemsControlFromItemContainer(item) as RadTreeViewItem)
                {
                    parts.Insert(0, item.Text());
                }

                // Telerik's FullPath joins the parts with the tree's PathSeparator property
                // instead, and this stub tree has no such property.
                return string.Join("\\", parts);
            }
        }

        internal ItemsControl ParentItemsControl()
        {
            return ItemsControl.ItemsControlFromItemContainer(this) ?? ParentTreeView;
        }

        private string Text()
        {
            if (Header is string text)
            {
                return text;
            }

            string searchText = TextSearch.GetText(this);
            if (!string.IsNullOrEmpty(searchText))
            {
                return searchText;
            }

            object item = ParentItemsControl()?.ItemContainerGenerator.ItemFromContainer(this);
            return item == null || item == DependencyProperty.UnsetValue ? Convert.ToString(Header) : item.ToString();
        }

        internal void Prepared(RadTreeView tree)
        {
            tree.OnItemPrepared(this);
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
            RadTreeView tree = ParentTreeView;
            if (element is RadTreeViewItem container && tree != null)
            {
                container.Prepared(tree);
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            if (ReferenceEquals(e.OriginalSource, this))
            {
                ParentTreeView?.OnItemSelected(this);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (!IsSelected)
            {
                IsSelected = true;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (ReferenceEquals(e.OriginalSource, this))
            {
                IsSelected = true;
            }
        }

        protected override void OnExpanded(RoutedEventArgs e)
        {
            base.OnExpanded(e);
            RadTreeView tree = ParentTreeView;
            // The stub raises LoadOnDemand at most once per container. Its items lack the
            // IsLoadingOnDemand and per-item IsLoadOnDemandEnabled properties that Telerik's
            // RadTreeViewItem has.
            if (!_loadRequested && tree != null && tree.IsLoadOnDemandEnabled && ReferenceEquals(e.OriginalSource, this))
            {
                _loadRequested = true;
                RaiseEvent(new RadRoutedEventArgs(RadTreeView.LoadOnDemandEvent, this));
            }
        }
    }
}
