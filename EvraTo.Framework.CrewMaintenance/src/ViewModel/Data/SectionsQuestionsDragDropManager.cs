/*
 * Handles drag and drop in a tree of appraisal sections, moving a child node from one top-level
 * node to another. DragInitialize stores the dragged node in a field, and CanDrop and Move both
 * read that field, so they only act after DragInitialize has run for the current drag. Move
 * detaches the node, attaches it under the target, numbers it after the target's children, then
 * renumbers the live children left in the old section. Nothing may be dragged or dropped when
 * canEditView was false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class SectionsQuestionsDragDropManager : BaseViewModel, IDragDropHandler
    {
        #region // private variables

        /// <summary>
        /// Top-level nodes shared with the caller; Move finds the target and the old parent here by
        /// AihId, and skips re-parenting and renumbering for any node not listed.
        /// </summary>
        private readonly SpecialisedObservableCollection<SectionsQuestionsTreeNode> _dataSource;
        /// <summary>
        /// Set by DragInitialize and kept until the next drag or Cleanup; while it is null, CanDrop
        /// returns false and Move does nothing.
        /// </summary>
        private IEditableTreeNode<AppraisalItemSectionsResponseViewModel> _sourceDraggedTreeSectionNode;
        private bool _canEditView;
        #endregion

        public SectionsQuestionsDragDropManager(SpecialisedObservableCollection<SectionsQuestionsTreeNode> dataSource, bool canEditView,
            INavigationContext navigationContext)
            : base(navigationContext)
        {
            _dataSource = dataSource;
            _canEditView = canEditView;
        }

        #region IDragDropHandler Members

        public bool CanDrag(Collection<object> sourceCollection)
        {
            if (!_canEditView)
                return false;

            if (sourceCollection != null)
            {
                // Only the first item of the selection is checked, and only child nodes (with a
                // ChdParent) may be dragged, so top-level nodes never move.
                var sourceItem = sourceCollection[0] as IEditableTreeNode<AppraisalItemSectionsResponseViewModel>;
                if (sourceItem != null)
                {
                    return sourceItem.Node.ChdParent != null;
                }
            }
            return false;
        }

        public void DragInitialize(Collection<object> sourceCollection)
        {
            if (sourceCollection != null && sourceCollection.Any())
            {
                _sourceDraggedTreeSectionNode = sourceCollection[0] as IEditableTreeNode<AppraisalItemSectionsResponseViewModel>;
            }
        }

        public void DropPositionUpdated(DropPosition relativeDropPosition)
        {

        }

        public void DragDropComplete(object target)
        {
        }

        public bool CanDrop(object target)
        {
            if (!_canEditView)
                return false;

            var targetItem = target as IEditableTreeNode<AppraisalItemSectionsResponseViewModel>;
            if (targetItem != null)
            {
                if (_sourceDraggedTreeSectionNode != null)
                {
                    // The target must be a top-level node (no ChdParent) that is neither the
                    // dragged node's current parent nor the dragged node itself; a child of A may
                    // drop on B but not back on A.
                    return targetItem.Node.Entity.AihId != _sourceDraggedTreeSectionNode.Node.ChdParent && targetItem.Node.ChdParent == null && _sourceDraggedTreeSectionNode.Node.Entity.AihId != targetItem.Node.Entity.AihId;
                }
            }
            return false;
        }

        public void Drop(object target)
        {
            var targetItem = target as IEditableTreeNode<AppraisalItemSectionsResponseViewModel>;
            if (targetItem != null)
            {
                IEnumerable<AppraisalItemSectionsResponseViewModel> draggedItems = null;
                if (_sourceDraggedTreeSectionNode != null)
                {
                    draggedItems = new[] { _sourceDraggedTreeSectionNode.Node };

                }
            }
        }

        public void Move(object droppedItem, object targetItem, TreeListViewDropPosition relativeDropPosition)
        {
            if (droppedItem == targetItem) return;
            if (_sourceDraggedTreeSectionNode != null)
            {
                // Remove node to drag from source collection
                var sourceParent = _sourceDraggedTreeSectionNode.ParentNode as IEditableTreeNode<AppraisalItemSectionsResponseViewModel>;
                if (sourceParent != null)
                {
                    sourceParent.RemoveChild(_sourceDraggedTreeSectionNode);
                }
                // We follow a specific rule
                // when drag and drop happens source item becomes child of target item
                var target = targetItem as IEditableTreeNode<AppraisalItemSectionsResponseViewModel>;
                if (target != null)
                {
                    string currentSourceParent = null;
                    // If the target is not a top-level node in _dataSource, the node is still
                    // appended below but keeps its old SrNo and ChdParent.
                    if (_dataSource.Any(x => x.Node.AihId == target.Node.AihId))
                    {
                        var newChild = _dataSource.First(x => x.Node.AihId == target.Node.AihId);
                        // The new number follows the highest existing child, or the section itself
                        // when it has none. For example, under section 2 with children 2.1 and 2.2
                        // the dragged node becomes 2.3; under an empty section 3 it becomes 3.1.
                        // From a tenth child on the step is a hundredth, so 2.9 is followed by 2.91.
                        decimal step = 1 / (decimal)Math.Pow(10, (newChild.Children.Count() + 1).ToString().Length);
                        _sourceDraggedTreeSectionNode.Node.SrNo = newChild.Children.Any() ? newChild.Children.Max(obj => obj.Node.SrNo) + step : newChild.Node.SrNo + step;
                        // Captured before ChdParent is overwritten, because the renumbering below
                        // needs it to find the section the node left.
                        currentSourceParent = _sourceDraggedTreeSectionNode.Node.ChdParent;
                        // The new parent key is the target's AihId, or its ChdLevel as text ("0"
                        // when ChdLevel is null) if the AihId is blank.
                        _sourceDraggedTreeSectionNode.Node.ChdParent = !string.IsNullOrWhiteSpace(target.Node.AihId) ?
                            target.Node.AihId : (target.Node.ChdLevel.GetValueOrDefault()).ToString();
                    }
                    target.AppendChild(_sourceDraggedTreeSectionNode);
                    AddIsDirty();
                    // Update srnos
                    if (_dataSource.Any(x => x.Node.AihId == currentSourceParent))
                    {
                        // Closes the gap in the old section: its remaining live children are
                        // renumbered in collection order from the section's own number, ignoring
                        // their previous SrNo.
                        var oldChild = _dataSource.First(x => x.Node.AihId == currentSourceParent);
                        if (oldChild.Children != null && oldChild.Children.Any())
                        {
                            var liveChildren = oldChild.Children.Where(obj => !obj.Node.IsDeleted.GetValueOrDefault()).ToList();
                            // The step depends on the digit count of the live total: 3 children
                            // under section 2 become 2.1, 2.2, 2.3; 10 children become 2.01 to
                            // 2.10. Deleted children keep their old numbers.
                            decimal step = 1 / (decimal)Math.Pow(10, liveChildren.Count.ToString().Length);
                            decimal srNo = oldChild.Node.SrNo + step;
                            foreach (var children in liveChildren)
                            {
                                children.Node.SrNo = srNo;
                                srNo += step;
                            }
                        }
                    }
                }
            }
        }

        public override void Cleanup()
        {
            if (_sourceDraggedTreeSectionNode != null)
            {
                _sourceDraggedTreeSectionNode = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
