/*
 * A tree node that wraps one compliance coverage document view model for tree and search views.
 * Children are kept in an observable collection, and each child given to the second constructor
 * gets this node as its ParentNode, so the tree can be walked in both directions. NodeDisplay
 * shows the document description, and IsNodeExpandable reports whether any children exist. Cleanup
 * cleans each child's document view model before this node's own.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VSFW = EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class ComplianceCoverageDocumentResponseTreeNode : BaseViewModel, ITreeNode<ComplianceCoverageDocumentResponseViewModel>, ISearchTreeNode
    {
        private ComplianceCoverageDocumentResponseViewModel _node;
        private ObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>> _children;

        /// <summary>
        /// The two expansion flags are stored separately, and each raises its own change
        /// notification through Set.
        /// </summary>
        private bool _isNodeExpandedViewModel;
        private bool _isNodeExpandedView;
        private ITreeNode<ComplianceCoverageDocumentResponseViewModel> _parentNode;

        public ComplianceCoverageDocumentResponseViewModel Node
        {
            get { return _node; }
        }

        public ITreeNode<ComplianceCoverageDocumentResponseViewModel> ParentNode
        {
            get { return _parentNode; }
            set { Set(() => ParentNode, ref _parentNode, value); }
        }

        public ObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>> Children
        {
            get { return _children; }
        }

        public bool IsNodeExpandedViewModel
        {
            get { return _isNodeExpandedViewModel; }
            set { Set(() => IsNodeExpandedViewModel, ref _isNodeExpandedViewModel, value); }
        }

        public bool IsNodeExpandedView
        {
            get { return _isNodeExpandedView; }
            set { Set(() => IsNodeExpandedView, ref _isNodeExpandedView, value); }
        }

        public string NodeDisplay
        {
            get
            {
                // Example: a null node or a description of only spaces displays as an empty
                // string.
                return _node != null && !string.IsNullOrWhiteSpace(_node.DocumentDescription) ? this._node.DocumentDescription : string.Empty;
            }
        }

        public bool IsNodeExpandable
        {
            get
            {
                // Computed from the children on each read; the setter accepts and discards any
                // value.
                return _children.Any();
            }

            set
            {
            }
        }

        #region Constructors
        /// <summary>
        /// A leaf node; the constructor that takes children adds them.
        /// </summary>
        public ComplianceCoverageDocumentResponseTreeNode(ComplianceCoverageDocumentResponseViewModel node)
        {
            _node = node;
            _children = new ObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>>();
        }

        /// <summary>
        /// Children are added in enumeration order, and each gets this node as its ParentNode; a
        /// null children argument throws when GetEnumerator is called.
        /// </summary>
        public ComplianceCoverageDocumentResponseTreeNode(ComplianceCoverageDocumentResponseViewModel node, IEnumerable<ComplianceCoverageDocumentResponseTreeNode> children)
            : this(node)
        {
            _children = new ObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>>();
            var childEnumerator = children.GetEnumerator();
            while (childEnumerator.MoveNext())
            {
                _children.Add(childEnumerator.Current);
                // The back-link is set after the child is added, so each child in the collection
                // points to this node.
                childEnumerator.Current.ParentNode = this;
            }
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_children != null)
            {
                foreach (var child in _children)
                {
                    // Only each child's document view model is cleaned here; the child nodes and
                    // their own children are not visited.
                    child.Node.Cleanup();
                }

                _children = null;
            }

            if (_node != null)
            {
                _node.Cleanup();
                _node = null;
            }

            base.Cleanup();
        }

        #endregion

    }
}
