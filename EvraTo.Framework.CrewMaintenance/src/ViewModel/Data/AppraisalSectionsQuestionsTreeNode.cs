using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Tree Node class for Feedback Template details
    /// </summary>
    public class AppraisalSectionsQuestionsTreeNode : BaseViewModel, IEditableTreeNode<AppraisalItemSectionsResponseViewModel>, ISearchTreeNode, IDragData
    {
        #region Fields

        /// <summary>
        /// Columns start null; only the constructor that takes children creates the collection, so
        /// a node built with the node-only constructor has no Columns.
        /// </summary>
        private SpecialisedObservableCollection<ScaleGenericColumn> _columns;

        /// <summary>
        /// underlying node data
        /// </summary>
        private AppraisalItemSectionsResponseViewModel _node;

        /// <summary>
        /// parent node
        /// </summary>
        private ITreeNode<AppraisalItemSectionsResponseViewModel> _parentNode;

        /// <summary>
        /// Gets or sets the children Tree nodes
        /// </summary>        
        private ObservableCollection<ITreeNode<AppraisalItemSectionsResponseViewModel>> _children;

        /// <summary>
        /// _isNodeExpanded
        /// </summary>
        private bool _isNodeExpandedViewModel;

        /// <summary>
        /// _isNodeExpanded
        /// </summary>
        private bool _isNodeExpandedView;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Columns
        /// </summary>
        public SpecialisedObservableCollection<ScaleGenericColumn> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                Set(() => this.Columns, ref _columns, value);
            }
        }

        /// <summary>
        /// Gets the underlying node
        /// </summary>
        public AppraisalItemSectionsResponseViewModel Node
        {
            get { return _node; }
        }

        /// <summary>
        /// Gets or sets node's parent node
        /// </summary>
        public ITreeNode<AppraisalItemSectionsResponseViewModel> ParentNode
        {
            get { return _parentNode; }
            set { Set(() => ParentNode, ref _parentNode, value); }
        }

        /// <summary>
        /// Gets the Child Tree nodes
        /// </summary>
        public ObservableCollection<ITreeNode<AppraisalItemSectionsResponseViewModel>> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Gets the Node Display
        /// </summary>
        public string NodeDisplay
        {
            get
            {
                return _node != null ? _node.Title : string.Empty;
            }
        }

        /// <summary>
        /// Get the Sr No.
        /// </summary>
        public string SrNo
        {
            get
            {
                return _node != null ? _node.SrNo.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// get description
        /// </summary>
        public string Description
        {
            get
            {
                return (_node != null && !string.IsNullOrWhiteSpace(_node.SectionsCode)) ? _node.Description : string.Empty;
            }
        }

        /// <summary>
        /// get whether the rank is mapped
        /// </summary>
        public bool? IsRollMapped
        {
            get
            {
                return (_node != null && !string.IsNullOrWhiteSpace(_node.SectionsCode)) ? _node.IsRollMapped : default(bool?);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether _isNodeExpanded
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
                // Setting the view-model flag also pushes the same value to IsNodeExpandedView,
                // and only that one raises a change notification; setting IsNodeExpandedView
                // directly leaves this flag untouched.
                IsNodeExpandedView = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether _isNodeExpanded
        /// </summary>
        public bool IsNodeExpandedView
        {
            get
            {
                return _isNodeExpandedView;
            }
            set
            {
                Set(() => this.IsNodeExpandedView, ref _isNodeExpandedView, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether node is expandable or not
        /// </summary>
        public bool IsNodeExpandable
        {
            get
            {
                // Derived from the children: a node built without a child list, or with an empty
                // one, reports not expandable.
                return _children != null && _children.Any();
            }

            // The setter ignores the value so a binding can write to it without changing the
            // derived result.
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// get /set  flag _isSearched
        /// </summary>
        public bool IsSearched
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the drag title.
        /// </summary>
        /// <value>
        /// The drag title.
        /// </value>
        public string DragTitle
        {
            get { return NodeDisplay; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// compact constructor
        /// </summary>
        /// <param name="node">underlying node for the tree item</param>
        /// <param name="children">collection of child items</param>
        public AppraisalSectionsQuestionsTreeNode(AppraisalItemSectionsResponseViewModel node, IEnumerable<AppraisalSectionsQuestionsTreeNode> children)
            : this(node)
        {
            // Columns come first from the node's own Columns, then from the scale details of the
            // matching question below.
            Columns = new SpecialisedObservableCollection<ScaleGenericColumn>(NavigationContext);

            if (node != null && node.Columns != null)
            {
                Columns.AddRange(node.Columns);
            }

            // node is dereferenced here without a null check, so passing a null node to this
            // constructor throws even though the line above allows null.
            if (!string.IsNullOrWhiteSpace(node.ChdParent))
            {
                // Only a node with a ChdParent gets question columns, taken from the first
                // question whose AihId equals the node's AihId; with no match, no extra columns
                // are added.
                if (node.AppraisalItemQuestionList != null && node.AppraisalItemQuestionList.Any(x => !string.IsNullOrWhiteSpace(x.AihId) && x.AihId.Equals(node.AihId)))
                {
                    AppraisalItemQuestionsResponse AppraisalItemQuestionsResponse = node.AppraisalItemQuestionList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.AihId) && x.AihId.Equals(node.AihId));
                    if (AppraisalItemQuestionsResponse != null)
                    {
                        foreach (AppraisalItemDetailsResponse item in AppraisalItemQuestionsResponse.AppraisalItemDetailList)
                        {
                            Columns.Add(new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = item.AslId,
                                AidId = item.AidId,
                                Value = item.ScaleDescription,
                                IsTrainingRequired = item.IsTrainingRequired
                            });
                        }
                    }
                }
            }
            if (children != null)
            {
                // The child list exists only when children is passed; with null it stays null, and
                // AppendChild and RemoveChild would then throw.
                _children = new ObservableCollection<ITreeNode<AppraisalItemSectionsResponseViewModel>>();

                IEnumerator<AppraisalSectionsQuestionsTreeNode> enumerator = children.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    _children.Add(enumerator.Current);
                    // Each child is re-parented to this node as it is added, so ParentNode always
                    // points back up the tree.
                    enumerator.Current.ParentNode = this;
                }
            }
        }

        /// <summary>
        /// Simple constructor
        /// </summary>
        /// <param name="node">underlying node for the tree item</param>
        public AppraisalSectionsQuestionsTreeNode(AppraisalItemSectionsResponseViewModel node)
        {
            _node = node;
            // Only the Node change is raised; NodeDisplay, SrNo, Description and IsRollMapped read
            // from _node but are not notified.
            RaisePropertyChanged(() => Node);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Updates the tempate tree node.
        /// </summary>
        /// <param name="node">The node.</param>
        public void UpdateSectionsQuestionsTreeNode(AppraisalItemSectionsResponseViewModel node)
        {
            // Replacing the data keeps the existing children and columns; only bindings on Node
            // are told of the change.
            _node = node;

            RaisePropertyChanged(() => Node);
        }

        /// <summary>
        /// append child node, if parameter is null, nothing is done
        /// </summary>
        /// <param name="child">child Tree Node</param>
        public void AppendChild(ITreeNode<AppraisalItemSectionsResponseViewModel> child)
        {
            if (child != null)
            {
                // Throws if the node was built without a child list.
                _children.Add(child);
                child.ParentNode = this;
            }
        }

        /// <summary>
        ///    method for OnTreeNodeExpansion
        /// </summary>
        /// <param name="isExpanded">flag determining whether node is expanded</param>
        public void OnTreeNodeExpansion(bool isExpanded)
        {
            //// do nothing
        }

        /// <summary>
        /// remove child node
        /// </summary>
        /// <param name="child">child Tree Node</param>
        public void RemoveChild(ITreeNode<AppraisalItemSectionsResponseViewModel> child)
        {
            _children.Remove(child);
            // child is used without a null check, unlike AppendChild, so a null argument throws.
            child.ParentNode = null;
        }

        #endregion

        #region Clean up
        /// <summary>
        /// Cleanup for object
        /// </summary>
        public override void Cleanup()
        {
            if (_node != null)
            {
                _node.Cleanup();
                _node = null;
            }

            if (_parentNode != null)
            {
                _parentNode = null;
            }

            if (_children != null)
            {
                // Children only have their data cleaned, not their own Cleanup, so their parent
                // links and grandchildren are left as they are.
                foreach (ITreeNode<AppraisalItemSectionsResponseViewModel> node in _children)
                {
                    if (node.Node != null)
                    {
                        node.Node.Cleanup();
                    }
                }

                _children = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
