using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing
{
    /// <summary>
    /// git: VesselCrewTeamHierarchyTreeViewNode: Class to define the nodes of the Vessel department and team hierarchy.
    /// </summary>
    /// <seealso cref="VesselCrewTeamHierarchyResponseViewModel" />
    /// <seealso cref="BaseViewModel" />
    /// <seealso cref="IEditableTreeNode{VesselCrewTeamHierarchyResponseViewModel}" />
    /// <seealso cref="ISearchTreeNode" />
    /// <seealso cref="IDragData" />
    public partial class VesselCrewTeamHierarchyTreeViewNode : BaseViewModel, IEditableTreeNode<VesselCrewTeamHierarchyResponseViewModel>, ISearchTreeNode, IDragData
    {
        private bool _isNodeExpandedView;
        private bool _isNodeExpandedViewModel;
        private VesselCrewTeamHierarchyResponseViewModel _node; // The node of the tree
        private ITreeNode<VesselCrewTeamHierarchyResponseViewModel> _parentNode; // The parent node of the tree
        private ObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>> _children; // The child nodes of the tree


        /// <summary>
        /// Gets the node display.
        /// </summary>
        /// <value>
        /// The node display.
        /// </value>
        public string NodeDisplay => _node != null && !string.IsNullOrWhiteSpace(_node.TeamName) ? _node.TeamName : string.Empty;


        /// <summary>
        /// Initializes a new instance of the <see cref="VesselCrewTeamHierarchyTreeViewNode"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="children">The children.</param>
        public VesselCrewTeamHierarchyTreeViewNode(VesselCrewTeamHierarchyResponseViewModel node, IEnumerable<VesselCrewTeamHierarchyTreeViewNode> children) : this(node)
        {
            // The list is built fresh here from the given children.
            _children = new ObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>>();
            foreach (VesselCrewTeamHierarchyTreeViewNode child in children)
            {
                // Each child is linked back to this node so a tree search or drag can walk upward
                // from any node.
                _children.Add(child);

                //its needed is for only keep the track of parent node.
                child.ParentNode = this;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselCrewTeamHierarchyTreeViewNode"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        public VesselCrewTeamHierarchyTreeViewNode(VesselCrewTeamHierarchyResponseViewModel node)
        {
            // The wrapped item may be null, in which case NodeDisplay shows an empty string.
            _node = node;
            _children = new ObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>>();
            RaisePropertyChanged(() => Node);
        }

     

        /// <summary>
        /// Appends the child.
        /// </summary>
        /// <param name="child">The child.</param>
        public void AppendChild(ITreeNode<VesselCrewTeamHierarchyResponseViewModel> child)
        {
            _children.Add(child);
            // The parent link is set after adding, so every child in the list points back to its
            // holder.
            child.ParentNode = this;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Cleanup()
        {
            if (_children != null)
            {
                foreach (ITreeNode<VesselCrewTeamHierarchyResponseViewModel> child in _children)
                {
                    // Only the child's wrapped item is cleaned, not the child tree node itself, so
                    // deeper nodes are released through their own Cleanup calls.
                    child.Node.Cleanup();
                }
                // Clearing the list makes a second Cleanup call skip this block.
                _children = null;
            }

            if (_node != null)
            {
                _node.Cleanup();
                _node = null;
            }

            // Dropping the parent reference lets a removed subtree be collected apart from the
            // rest of the tree.
            _parentNode = null;

            base.Cleanup();
        }
    }
}
