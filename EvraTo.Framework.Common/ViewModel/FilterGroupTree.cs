using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A filter tree: the top nodes, the selected node anywhere in the tree (one at a time) and the
    /// <see cref="ValueChanged"/> event raised when the user selects another node.
    /// </summary>
    /// <typeparam name="T">The type of the entity of a node.</typeparam>
    public class FilterGroupTree<T> : SpecialisedObservableCollection<FilterItemTree<T>>
    {
        private string _label;
        private BaseIconViewModel _icon;
        private string _description;
        private bool _isExpanded;

        /// <summary>
        /// Creates a filter tree without title.
        /// </summary>
        public FilterGroupTree(INavigationContext navigationContext)
            : this(navigationContext, null, null, null)
        {
        }

        /// <summary>
        /// Creates a filter tree.
        /// </summary>
        /// <param name="navigationContext">The context of the view.</param>
        /// <param name="label">The title of the tree.</param>
        /// <param name="icon">The icon of the tree.</param>
        /// <param name="description">The description of the tree.</param>
        public FilterGroupTree(INavigationContext navigationContext, string label, BaseIconViewModel icon, string description)
            : base(navigationContext)
        {
            _label = label;
            _icon = icon;
            _description = description;
        }

        /// <summary>
        /// Raised when the user selects another node; carries the node.
        /// </summary>
        public event EventHandler<EventArgs<IFilterItem>> ValueChanged;

        /// <summary>
        /// Gets or sets the title of the tree.
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { Set(() => Label, ref _label, value); }
        }

        /// <summary>
        /// Gets or sets the icon of the tree.
        /// </summary>
        public BaseIconViewModel Icon
        {
            get { return _icon; }
            set { Set(() => Icon, ref _icon, value); }
        }

        /// <summary>
        /// Gets or sets the description of the tree.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        /// <summary>
        /// Gets or sets whether the tree is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        /// Gets the entity of the selected node.
        /// </summary>
        public T SelectedValue
        {
            get { return SelectedItem == null ? default(T) : SelectedItem.Entity; }
        }

        /// <summary>
        /// Gets or sets the selected node; the previous one is unselected and <see cref="ValueChanged"/> is raised.
        /// </summary>
        public override FilterItemTree<T> SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }

            set
            {
                if (ReferenceEquals(_selectedItem, value))
                {
                    return;
                }

                var previous = _selectedItem;
                SetSelectedWithoutRaise(value);
                previous?.SetSelectedWithoutRaise(false);
                value?.SetSelectedWithoutRaise(true);
                OnSelectedItemChanged?.Invoke(value);
                ValueChanged?.Invoke(this, new EventArgs<IFilterItem>(value));
            }
        }

        /// <summary>
        /// Prepares the tree before use.
        /// </summary>
        public virtual void Initialise()
        {
        }

        /// <summary>
        /// Makes a node the selected one without raising <see cref="ValueChanged"/>.
        /// </summary>
        public void SetSelectedWithoutRaise(FilterItemTree<T> item)
        {
            _selectedItem = item;
            RaisePropertyChanged(nameof(SelectedItem));
            RaisePropertyChanged(nameof(SelectedValue));
        }

        /// <summary>
        /// Called by a node when the user selects or unselects it.
        /// </summary>
        internal void OnItemSelectionChanged(FilterItemTree<T> item)
        {
            if (item.IsSelected)
            {
                SelectedItem = item;
            }
            else if (ReferenceEquals(_selectedItem, item))
            {
                SetSelectedWithoutRaise(null);
                ValueChanged?.Invoke(this, new EventArgs<IFilterItem>(null));
            }
        }

        /// <summary>
        /// Joins added top nodes to the tree.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems.OfType<FilterItemTree<T>>())
                {
                    item.Group = this;
                }
            }

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Joins a range of added top nodes to the tree.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<FilterItemTree<T>> items)
        {
            if (action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in items)
                {
                    item.Group = this;
                }
            }

            base.OnCollectionRangeChanged(action, items);
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            ValueChanged = null;
            base.Cleanup();
        }
    }
}
