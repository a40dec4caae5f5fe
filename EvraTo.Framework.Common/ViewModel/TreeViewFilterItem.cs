using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A check box node of a tree filter: checking a node checks its children, and a parent is checked when all
    /// its children are.
    /// </summary>
    public class TreeViewFilterItem : BaseViewModel
    {
        private readonly List<TreeViewFilterItem> _childItems;
        private bool? _isChecked = false;
        private bool _isExpanded;
        private bool _isUpdatingChildren;

        /// <summary>
        /// Creates a node.
        /// </summary>
        /// <param name="navigationContext">The context of the view.</param>
        /// <param name="childItems">The child nodes, or null for a leaf.</param>
        /// <param name="label">The text shown.</param>
        /// <param name="identifier">The value the node filters on.</param>
        /// <param name="filterType">The kind of node.</param>
        public TreeViewFilterItem(INavigationContext navigationContext, List<TreeViewFilterItem> childItems, string label, string identifier, TreeFilterNodeType? filterType = TreeFilterNodeType.Node)
            : base(navigationContext)
        {
            _childItems = childItems ?? new List<TreeViewFilterItem>();
            Label = label;
            Identifier = identifier;
            FilterType = filterType ?? TreeFilterNodeType.Node;
            foreach (var child in _childItems)
            {
                child.ParentItem = this;
            }
        }

        /// <summary>
        /// Creates a leaf node whose label and value are set afterwards.
        /// </summary>
        /// <param name="navigationContext">The context of the view.</param>
        public TreeViewFilterItem(INavigationContext navigationContext)
            : this(navigationContext, null, null, null)
        {
        }

        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the value the node filters on.
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the value of the node before it was made unique in the tree.
        /// </summary>
        public string OriginalId { get; set; }

        /// <summary>
        /// Gets the kind of node.
        /// </summary>
        public TreeFilterNodeType FilterType { get; }

        /// <summary>
        /// Gets the parent node.
        /// </summary>
        public TreeViewFilterItem ParentItem { get; private set; }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        public List<TreeViewFilterItem> ChildItems
        {
            get { return _childItems; }
        }

        /// <summary>
        /// Gets or sets whether the node is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        /// Gets or sets the checked state: null when only some children are checked.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                if (!Set(() => IsChecked, ref _isChecked, value))
                {
                    return;
                }

                if (value.HasValue)
                {
                    _isUpdatingChildren = true;
                    foreach (var child in _childItems)
                    {
                        child.IsChecked = value;
                    }

                    _isUpdatingChildren = false;
                }

                ParentItem?.UpdateFromChildren();
            }
        }

        /// <summary>
        /// Sets the checked state of this node only, without changing its children or parent.
        /// </summary>
        public void UpdateIsCheckedInternally(bool isChecked)
        {
            if (_isChecked != isChecked)
            {
                _isChecked = isChecked;
                RaisePropertyChanged(() => IsChecked);
            }
        }

        /// <summary>
        /// Recomputes the checked state of a node from its children, and of its parents above it.
        /// </summary>
        public void SetParentCheckState(TreeViewFilterItem item)
        {
            item?.UpdateFromChildren();
        }

        /// <summary>
        /// Gets this node and every node below it.
        /// </summary>
        public IEnumerable<TreeViewFilterItem> Flatten()
        {
            yield return this;
            foreach (var item in _childItems.SelectMany(child => child.Flatten()))
            {
                yield return item;
            }
        }

        private void UpdateFromChildren()
        {
            if (_isUpdatingChildren || _childItems.Count == 0)
            {
                return;
            }

            bool? state = _childItems.All(c => c.IsChecked == true) ? true : _childItems.All(c => c.IsChecked == false) ? false : null;
            if (_isChecked != state)
            {
                _isChecked = state;
                RaisePropertyChanged(() => IsChecked);
                ParentItem?.UpdateFromChildren();
            }
        }
    }
}
