/*
 * Wraps one appraisal section model as a node of an editable, searchable, draggable tree, holding
 * its parent link, child nodes and the scale columns for its row. The flat-list constructor builds
 * a whole subtree by recursion, passing its built children to the children constructor, which
 * fills the columns and links each child back through ParentNode. AppendChild and RemoveChild keep
 * ParentNode and Children in step, which the drag-drop manager relies on when moving nodes.
 * Display properties read straight from the model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class SectionsQuestionsTreeNode : BaseViewModel, IEditableTreeNode<AppraisalItemSectionsResponseViewModel>, ISearchTreeNode, IDragData
    {
        #region // private variables
        private SpecialisedObservableCollection<ScaleGenericColumn> _columns;
        private AppraisalItemSectionsResponseViewModel _node;
        private ITreeNode<AppraisalItemSectionsResponseViewModel> _parentNode;
        private ObservableCollection<ITreeNode<AppraisalItemSectionsResponseViewModel>> _children;
        private bool _isNodeExpandedViewModel;
        private bool _isNodeExpandedView;
        #endregion

        /// <summary>
        /// Created only by the constructor that takes children; a node built from the model alone
        /// keeps Columns null.
        /// </summary>
        public SpecialisedObservableCollection<ScaleGenericColumn> Columns { get { return _columns; } set { Set(() => Columns, ref _columns, value); } }
        public AppraisalItemSectionsResponseViewModel Node
        {
            get { return _node; }
        }

        public ITreeNode<AppraisalItemSectionsResponseViewModel> ParentNode
        {
            get { return _parentNode; }
            set { Set(() => ParentNode, ref _parentNode, value); }
        }

        public ObservableCollection<ITreeNode<AppraisalItemSectionsResponseViewModel>> Children
        {
            get { return _children; }
        }
        public string NodeDisplay { get => Node != null ? Node.Title : string.Empty; }
        /// <summary>
        /// Formats the decimal sort number with the current culture; empty when there is no model.
        /// </summary>
        public string SrNo { get => Node != null ? Node.SrNo.ToString() : string.Empty; }
        /// <summary>
        /// Description and roll mapping are shown only for rows whose model has a SectionsCode;
        /// other rows get empty text and null.
        /// </summary>
        public string Description { get => Node != null && !string.IsNullOrWhiteSpace(Node.SectionsCode) ? Node.Description : string.Empty; }
        public bool? IsRollMapped { get => Node == null || string.IsNullOrWhiteSpace(Node.SectionsCode) ? default(bool?) : Node.IsRollMapped; }
        public bool IsNodeExpandedViewModel
        {
            get => _isNodeExpandedViewModel;
            set
            {
                // The field is set without notification; the view learns of the change through
                // IsNodeExpandedView, which raises PropertyChanged.
                _isNodeExpandedViewModel = value;
                IsNodeExpandedView = value;
            }
        }

        public bool IsNodeExpandedView { get => _isNodeExpandedView; set => Set(() => IsNodeExpandedView, ref _isNodeExpandedView, value); }
        /// <summary>
        /// Derived from whether any children exist; the setter discards the value, so assigning it
        /// has no effect.
        /// </summary>
        public bool IsNodeExpandable { get { return _children != null && _children.Any(); } set { } }
        public bool IsSearched { get; set; }
        public string DragTitle { get { return NodeDisplay; } }

        public SectionsQuestionsTreeNode(AppraisalItemSectionsResponseViewModel node, IEnumerable<SectionsQuestionsTreeNode> children) : this(node)
        {
            Columns = new SpecialisedObservableCollection<ScaleGenericColumn>(NavigationContext);
            if (node != null && node.Columns != null)
            {
                Columns.AddRange(node.Columns);
            }
            // Only child rows (ChdParent set) get scale columns, from the first question whose
            // AihId equals this node's AihId; each scale detail adds one column.
            if (!string.IsNullOrWhiteSpace(node.ChdParent) && node.AppraisalItemQuestionList != null && 
                node.AppraisalItemQuestionList.Any(x => !string.IsNullOrWhiteSpace(x.AihId) && x.AihId.Equals(node.AihId)))
            {
                var scaleColumnList = node.AppraisalItemQuestionList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.AihId) && x.AihId.Equals(node.AihId));
                if (scaleColumnList != null)
                {
                    foreach (var itemScale in scaleColumnList.AppraisalItemDetailList)
                    {
                        Columns.Add(new ScaleGenericColumn(NavigationContext)
                        {
                            Identifier = itemScale.AslId,
                            AidId = itemScale.AidId,
                            Value = itemScale.ScaleDescription,
                            IsTrainingRequired = itemScale.IsTrainingRequired
                        });
                    }
                }
            }
            if (children != null)
            {
                // Children stay null when none are passed until AppendChild creates them;
                // RemoveChild would then throw.
                _children = new ObservableCollection<ITreeNode<AppraisalItemSectionsResponseViewModel>>();
                using (var enumerator = children.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        _children.Add(enumerator.Current);
                        // Back-link so that moving or removing the child later can reach this node
                        // through ParentNode.
                        enumerator.Current.ParentNode = this;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the node and its whole subtree from a flat list: the entries whose ChdParent is
        /// this node's AihId become its children, each built the same way from the same list.
        /// </summary>
        public SectionsQuestionsTreeNode(List<AppraisalItemSectionsResponseViewModel> flatList, AppraisalItemSectionsResponseViewModel node)
            : this(node, flatList.Where(x => !string.IsNullOrWhiteSpace(x.ChdParent) && x.ChdParent == node.AihId).Select(x => new SectionsQuestionsTreeNode(flatList, x)).ToList())
        {
        }

        /// <summary>
        /// Sets only the model, leaving Columns and Children null until assigned or until
        /// AppendChild runs.
        /// </summary>
        public SectionsQuestionsTreeNode(AppraisalItemSectionsResponseViewModel node)
        {
            _node = node;
            RaisePropertyChanged(() => Node);
        }

        /// <summary>
        /// Swaps the model in place, keeping parent, children and columns; only Node is announced
        /// as changed.
        /// </summary>
        public void UpdateSectionsQuestionsTreeNode(AppraisalItemSectionsResponseViewModel node)
        {
            _node = node;
            RaisePropertyChanged(() => Node);
        }

        public void AppendChild(ITreeNode<AppraisalItemSectionsResponseViewModel> child)
        {
            if (child != null)
            {
                if (_children == null)
                {
                    _children = new ObservableCollection<ITreeNode<AppraisalItemSectionsResponseViewModel>>();
                    RaisePropertyChanged(() => Children);
                }
                _children.Add(child);
                // The child is not removed from any earlier parent here, so callers detach it
                // first, as Move does.
                child.ParentNode = this;
            }
        }

        public void OnTreeNodeExpansion(bool isExpanded)
        {
        }
        /// <summary>
        /// Clears the child's back-link too, so a removed node no longer points at this section.
        /// </summary>
        public void RemoveChild(ITreeNode<AppraisalItemSectionsResponseViewModel> child)
        {
            _children.Remove(child);
            child.ParentNode = null;
        }

        /// <summary>
        /// Cleans up this node's model and the models of its direct children, then drops the links;
        /// the child tree nodes themselves are not cleaned up here.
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
                foreach (var child in _children)
                {
                    if (child.Node != null)
                    {
                        child.Node.Cleanup();
                    }
                }
                _children = null;
            }
            base.Cleanup();
        }
    }
}
