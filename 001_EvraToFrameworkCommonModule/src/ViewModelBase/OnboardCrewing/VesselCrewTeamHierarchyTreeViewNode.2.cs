using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing
{
    /// <summary>
    /// Tree node over one crew team hierarchy entry. A parent keeps its children in Children, and
    /// each child points back through ParentNode. The constructor, AppendChild and RemoveChild keep
    /// the two in step.
    /// </summary>
    public class VesselCrewTeamHierarchyTreeViewNode : BaseViewModel, IEditableTreeNode<VesselCrewTeamHierarchyResponseViewModel>, ITreeNode<VesselCrewTeamHierarchyResponseViewModel>, ISearchTreeNode, IDragData
    {
        private ObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>> _children;

        private bool _isNodeExpandedView;

        private bool _isNodeExpandedViewModel;

        private VesselCrewTeamHierarchyResponseViewModel _node;

        private ITreeNode<VesselCrewTeamHierarchyResponseViewModel> _parentNode;

        public string DragTitle { get { return NodeDisplay; } }

        /// <summary>
        /// Indicates the IsExpanded Propert
        /// </summary>
        public bool IsNodeExpandedView
        {
            get
            {

                return _isNodeExpandedView;
            }
            set
            {
                Set(() => IsNodeExpandedView, ref _isNodeExpandedView, value);
            }
        }

        /// <summary>
        /// Setting this also sets IsNodeExpandedView, which raises the change notification. Setting
        /// IsNodeExpandedView alone leaves this flag unchanged.
        /// </summary>
        public bool IsNodeExpandedViewModel
        {
            get
            {
                return _isNodeExpandedViewModel;
            }
            set
            {
                _isNodeExpandedViewModel = value;
                IsNodeExpandedView = value;
            }
        }

        /// <summary>
        /// Children exist only when the node was built with the children constructor, and Cleanup
        /// sets them to null. This getter, Children, AppendChild and RemoveChild all need them
        /// present.
        /// </summary>
        public bool IsNodeExpandable
        {
            get
            {
                return _children.Any();
            }
            set
            {
            }
        }

        public VesselCrewTeamHierarchyResponseViewModel Node
        {
            get
            {
                return _node;
            }
        }

        public ITreeNode<VesselCrewTeamHierarchyResponseViewModel> ParentNode
        {
            get
            {
                return _parentNode;
            }
            set
            {
                _parentNode = value;
            }
        }

        public ObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>> Children
        {
            get
            {
                return _children;
            }
        }

        public string NodeDisplay
        {
            get
            {
                // Empty string when there is no node or the team name is blank or whitespace.
                return _node != null && !string.IsNullOrWhiteSpace(_node.TeamName) ? _node.TeamName : string.Empty;
            }
        }

        public bool IsSearched { get; set; }


        /// <summary>
        /// Chains to the single-argument constructor first, so Node is set before the children are
        /// attached. The children sequence is enumerated once.
        /// </summary>
        public VesselCrewTeamHierarchyTreeViewNode(VesselCrewTeamHierarchyResponseViewModel node, IEnumerable<VesselCrewTeamHierarchyTreeViewNode> children) : this(node)
        {
            this._children = new ObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>>();

            using (var enumerator = children.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    this._children.Add(enumerator.Current);
                    enumerator.Current.ParentNode = this;
                }
            }
        }

        public VesselCrewTeamHierarchyTreeViewNode(VesselCrewTeamHierarchyResponseViewModel node)
        {
            this._node = node;
            RaisePropertyChanged(() => Node);
        }


        public void AppendChild(ITreeNode<VesselCrewTeamHierarchyResponseViewModel> child)
        {
            bool isAlreadyExist = false;

            for (int i = 0; i < this._children.Count; i++)
            {
                

            }
            if (!isAlreadyExist)
            {
                this._children.Add(child);
            }

            child.ParentNode = this;
        }

        /// <summary>
        /// ParentNode is cleared even when the child was not in the collection.
        /// </summary>
        public void RemoveChild(ITreeNode<VesselCrewTeamHierarchyResponseViewModel> child)
        {
            this._children.Remove(child);
            child.ParentNode = null;
        }

        public void OnTreeNodeExpansion(bool isExpanded) { }


        #region Overrides of BaseViewModel

        /// <summary>
        /// Cleanup of Children, Node, Parent Node included in comprehensive Cleanup
        /// </summary>
        public override void Cleanup()
        {

            // Cleans up each child's Node, then this node's own, then drops the references before
            // the base cleanup.
            if (_children != null)
            {
                foreach (var childNode in _children)
                {
                    childNode.Node.Cleanup();
                }
                _children = null;
            }

            if (_node != null)
            {
                _node.Cleanup();
                _node = null;
            }
            _parentNode = null;
            base.Cleanup();
        }
        #endregion
    }
}
