using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A node of a filter tree (for example fleets and their vessels): it wraps an entity, has child nodes and a
    /// parent, and tells its <see cref="FilterGroupTree{T}"/> when the user selects it.
    /// </summary>
    /// <typeparam name="T">The type of the entity of a node.</typeparam>
    public class FilterItemTree<T> : BaseFilterItem<T>, IFilterItem
    {
        private readonly SpecialisedObservableCollection<FilterItemTree<T>> _items = new SpecialisedObservableCollection<FilterItemTree<T>>();
        private FilterGroupTree<T> _group;
        private T _entity;
        private BaseIconViewModel _icon;
        private bool _isExpanded;
        private bool _suppressIsSelectedChanged;

        /// <summary>
        /// Creates a node.
        /// </summary>
        /// <param name="navigationContext">The context of the view.</param>
        /// <param name="parent">The parent node, or null for a top node.</param>
        /// <param name="label">The text shown.</param>
        /// <param name="icon">The icon shown.</param>
        /// <param name="description">The description.</param>
        /// <param name="entity">The entity of the node.</param>
        /// <param name="isExpanded">Whether the node starts expanded.</param>
        public FilterItemTree(INavigationContext navigationContext, FilterItemTree<T> parent, string label, BaseIconViewModel icon, string description, T entity, bool isExpanded = false)
            : base(navigationContext)
        {
            Parent = parent;
            Title = label;
            Description = description;
            _icon = icon;
            _entity = entity;
            _isExpanded = isExpanded;
        }

        /// <summary>
        /// Gets the parent node.
        /// </summary>
        public FilterItemTree<T> Parent { get; private set; }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        public SpecialisedObservableCollection<FilterItemTree<T>> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets the entity of the node.
        /// </summary>
        public override T Entity
        {
            get { return _entity; }
            set { Set(() => Entity, ref _entity, value); }
        }

        /// <summary>
        /// Gets the text shown.
        /// </summary>
        public string Label
        {
            get { return Title; }
        }

        /// <summary>
        /// Gets the name of the item: the text shown.
        /// </summary>
        public override string Name
        {
            get { return Label; }
        }

        /// <summary>
        /// Gets or sets the icon shown.
        /// </summary>
        public BaseIconViewModel Icon
        {
            get { return _icon; }
            set { Set(() => Icon, ref _icon, value); }
        }

        /// <summary>
        /// Gets or sets whether the node is expanded.
        /// </summary>
        public virtual bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        /// Gets whether the node has child nodes.
        /// </summary>
        public virtual bool HasItems
        {
            get { return _items.Any(); }
        }

        /// <summary>
        /// Gets whether a selection change is being made without notification.
        /// </summary>
        protected bool SuppressIsSelectedChanged
        {
            get { return _suppressIsSelectedChanged; }
        }

        /// <summary>
        /// Gets or sets the group the tree belongs to; a child node finds it through its parent.
        /// </summary>
        internal FilterGroupTree<T> Group
        {
            get { return _group ?? Parent?.Group; }
            set { _group = value; }
        }

        /// <summary>
        /// Selects the first node, this one or one below it, whose entity equals the value; returns whether one
        /// was found.
        /// </summary>
        public bool SelectItemByValue(T value)
        {
            if (Equals(_entity, value))
            {
                IsSelected = true;
                return true;
            }

            return _items.Any(item => item.SelectItemByValue(value));
        }

        /// <summary>
        /// Sets the selected state without telling the group.
        /// </summary>
        public void SetSelectedWithoutRaise(bool isSelected)
        {
            _suppressIsSelectedChanged = true;
            try
            {
                IsSelected = isSelected;
            }
            finally
            {
                _suppressIsSelectedChanged = false;
            }
        }

        /// <summary>
        /// Tells the group that the node was selected.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            if (!_suppressIsSelectedChanged)
            {
                Group?.OnItemSelectionChanged(this);
            }
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            _items.Cleanup();
            Parent = null;
            _group = null;
            base.Cleanup();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return Title ?? string.Empty;
        }
    }
}
