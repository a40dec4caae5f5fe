/*
 * Tree node wrapping a chart detail account for a lazily loaded account tree. A node built with an
 * empty child list gets one placeholder child whose AccountId is "#", so the tree can show it as
 * expandable before any data exists. The first OnTreeNodeExpansion call removes the placeholder
 * and, if the node is expanding, passes the node to the load action. Every later call does
 * nothing. Setting the view model expansion flag also sets the view flag. Cleanup releases the
 * account view models and drops links to the parent and the action.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Lookups
{
    public class ChartDetailAccountsTreeNode : BaseViewModel,
        ITreeNode<ChartDetailAccountResponseViewModel>,
        ISearchTreeNode
    {
        #region Fields

        private ChartDetailAccountResponseViewModel _node;
        private ITreeNode<ChartDetailAccountResponseViewModel> _parentNode;
        private ObservableCollection<ITreeNode<ChartDetailAccountResponseViewModel>> _children;
        private bool _isNodeExpandedView;
        private bool _isNodeExpandedViewModel;
        private Action<object> _myAction;
        /// <summary>
        /// This becomes true after the first expansion call and makes every later call a no-op.
        /// </summary>
        private bool _nodeAlreadyExpanded;
        private bool _isSummaryAccountNode;

        #endregion Fields

        #region Properties
        public ChartDetailAccountResponseViewModel Node
        {
            get
            {
                return _node;
            }
        }

        public ITreeNode<ChartDetailAccountResponseViewModel> ParentNode
        {
            get => _parentNode;
            set => _parentNode = value;
        }

        public ObservableCollection<ITreeNode<ChartDetailAccountResponseViewModel>> Children
        {
            get => _children;
        }

        public bool IsNodeExpandedView
        {
            get => _isNodeExpandedView;
            set => Set(() => IsNodeExpandedView, ref _isNodeExpandedView, value);
        }

        /// <summary>
        /// Writing this flag also writes IsNodeExpandedView, so both flags carry the same value
        /// afterwards.
        /// </summary>
        public bool IsNodeExpandedViewModel
        {
            get => _isNodeExpandedViewModel;
            set
            {
                Set(() => IsNodeExpandedViewModel, ref _isNodeExpandedViewModel, value);
                IsNodeExpandedView = value;
            }
        }

        /// <summary>
        /// Returns the summary-account flag given at construction. The setter discards values, so a
        /// binding cannot change it.
        /// </summary>
        public bool IsNodeExpandable
        {
            get => _isSummaryAccountNode;
            set { }
        }

        public string NodeDisplay
        {
            get
            {
                return (Node != null && !string.IsNullOrWhiteSpace(Node.AccountId)) ? Node.AccountDisplayName : string.Empty;
            }
        }

        public bool IsRootNode
        {
            get
            {
                // A node counts as a root when its ParentIdentifier is null or "0". It is never a
                // root when Node is null.
                return (Node != null && (Node.ParentIdentifier == null || Node.ParentIdentifier == "0"));
            }
        }

        public bool IsSearched { get; set; }
        
        #endregion Properties

        #region Ctor

        /// <summary>
        /// Chains to the single-argument constructor to set Node. Each supplied child is added and
        /// has its ParentNode pointed at this node.
        /// </summary>
        public ChartDetailAccountsTreeNode(ChartDetailAccountResponseViewModel node, IEnumerable<ChartDetailAccountsTreeNode> children, Action<object> _action, bool isSummarAccount) : this(node)
        {
            _isSummaryAccountNode = isSummarAccount;
            _myAction = _action;

            _children = new SpecialisedObservableCollection<ITreeNode<ChartDetailAccountResponseViewModel>>();
            var enumerator = children.GetEnumerator();
            while (enumerator.MoveNext())
            {
                _children.Add(enumerator.Current);
                enumerator.Current.ParentNode = this;
            }
            // The placeholder is built with the single-argument constructor, so it has no children
            // and no action, and IsNodeExpandable is false.
            if (!children.Any())
            {
                // Creating empty node to mark as not loaded to avoid recursive loading
                ITreeNode<ChartDetailAccountResponseViewModel> emptyNode = new ChartDetailAccountsTreeNode(new ChartDetailAccountResponseViewModel(new ChartDetailAccountResponse() { AccountId = "#" }, NavigationContext, false));
                emptyNode.ParentNode = this;
                _children.Add(emptyNode);
            }
        }

        /// <summary>
        /// Used alone, this constructor leaves Children null and no action.
        /// </summary>
        public ChartDetailAccountsTreeNode(ChartDetailAccountResponseViewModel node)
        {
            _node = node;

            RaisePropertyChanged(() => Node);
        }

        #endregion Ctor
        
        #region Public methods
        /// <summary>
        /// Only the first call acts. A first call with isExpanded false still removes the
        /// placeholder and marks the node done, so a later expansion never invokes the action.
        /// </summary>
        public void OnTreeNodeExpansion(bool isExpanded)
        {
            if (!_nodeAlreadyExpanded)
            {
                Children.Remove(Children.Where(x => x.Node.AccountId == "#").FirstOrDefault());
                if (isExpanded)
                {
                    _myAction?.Invoke(this);
                }
                _nodeAlreadyExpanded = true;
            }
        }
        #endregion Public methods

        #region Cleanup
         /// <summary>
         /// For each child this cleans only the child's account view model, not the child tree node
         /// itself.
         /// </summary>
         public override void Cleanup()
        {
            if (_children != null)
            {
                foreach(var child in _children)
                {
                    child.Node.Cleanup();
                }
                _children.Clear();
                _children = null;
            }
            if (_node != null)
            {
                _node.Cleanup();
                _node = null;
            }
            _parentNode = null;
            _myAction = null;

            base.Cleanup();
        }
        #endregion Cleanup
    }
}
