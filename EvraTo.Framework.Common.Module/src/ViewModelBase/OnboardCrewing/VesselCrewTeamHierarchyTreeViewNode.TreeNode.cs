/*
 * Tree node for a crew team hierarchy. It wraps a VesselCrewTeamHierarchyResponseViewModel and
 * keeps a settable parent link and an observable child list. It also exposes expansion flags and a
 * drag title taken from NodeDisplay.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing
{
    public partial class VesselCrewTeamHierarchyTreeViewNode : BaseViewModel, IEditableTreeNode<VesselCrewTeamHierarchyResponseViewModel>, ITreeNode<VesselCrewTeamHierarchyResponseViewModel>, ISearchTreeNode, IDragData
    {

        /// <summary>
        /// Drag operations reuse the node's display text as their title.
        /// </summary>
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

        public bool IsNodeExpandedViewModel
        {
            get
            {
                return _isNodeExpandedViewModel;
            }
            set
            {
                // Stores the model-side flag without a notification of its own, then pushes the
                // same value to IsNodeExpandedView, which raises one; setting the view flag alone
                // leaves this flag unchanged.
                _isNodeExpandedViewModel = value;
                IsNodeExpandedView = value;
            }
        }

        /// <summary>
        /// Both constructors build the child list, and Cleanup sets it to null. This getter,
        /// Children, AppendChild and RemoveChild all need it present.
        /// </summary>
        public bool IsNodeExpandable
        {
            get
            {
                // Derived from the child list: false while the list is empty and true once it
                // holds one child.
                return _children.Any();
            }
            // Assigned values are discarded, so expandability can't be forced from outside.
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

        public bool IsSearched { get; set; }

        public void RemoveChild(ITreeNode<VesselCrewTeamHierarchyResponseViewModel> child)
        {
            // The child's parent link is cleared even when the child wasn't in this list, because
            // the result of Remove isn't checked.
            this._children.Remove(child);
            child.ParentNode = null;
        }

        public void OnTreeNodeExpansion(bool isExpanded) { }

        #region Overrides of BaseViewModel
        #endregion
    }
}
