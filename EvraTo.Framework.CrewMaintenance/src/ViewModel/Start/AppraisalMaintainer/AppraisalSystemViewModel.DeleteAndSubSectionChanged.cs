/*
 * Handles two edits in the appraisal section tree: deleting a section or sub section after a
 * confirmation dialog, and merging an edited sub section back into the tree. Deletion only sets
 * IsDeleted on nodes, then renumbers the remaining ones so top-level sections count 1, 2, 3 and
 * children take decimal steps under their section's SrNo. SubSectionChanged either adds a new
 * child under the section whose SrNo matches the sub section's ParentLevel, or copies title,
 * description and scale values onto the existing child with the same AihId. Both edits end with
 * RaiseCommandChanges, and the clone helpers build new view models or response objects from the
 * given data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Utility;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        #region private methods    

        /// <summary>
        /// Does nothing unless CanDelete allows it; the actual changes run in the dialog's Closed
        /// callback, not before Confirm returns.
        /// </summary>
        private void Delete()
        {

            if (CanDelete())
            {
                // A node with no ChdParent is treated as a top-level section; any other node is a
                // sub section, which picks both the dialog text and the branch taken.
                var isSection = SectionsQuestionsList.SelectedQuestionItem.Node.ChdParent == null;
                var dialogParameters = new DialogParameters
                {
                    Content = isSection ? "Are you sure you want to delete this section?" : "Are you sure you want to delete this sub section?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>(value =>
                    {
                        // A null result (dialog closed without an answer) counts as No, so the
                        // tree is left untouched.
                        if (value.GetValueOrDefault())
                        {

                            if (isSection)
                            {
                                // Computed before the node is flagged and the selection cleared,
                                // because both would change what this comparison sees.
                                var isLastNode = SectionsQuestionsList.SelectedQuestionItem.Equals(SectionsQuestionsList.LastOrDefault());
                                // Nodes stay in the list; the IsDeleted flag is what the
                                // renumbering below and the live-child filters use to skip them.
                                SectionsQuestionsList.SelectedQuestionItem.Node.IsDeleted = true;
                                //delete only main node and childs
                                if (SectionsQuestionsList.SelectedQuestionItem.Children != null && SectionsQuestionsList.SelectedQuestionItem.Children.Any())
                                {
                                    // Flagging every child as well keeps no orphaned sub section
                                    // alive once its section is gone.
                                    SectionsQuestionsList.SelectedQuestionItem.Children.ToList().ForEach(obj => obj.Node.IsDeleted = true);
                                }

                                // Cleared only after the last read of the selection in this
                                // branch.
                                SectionsQuestionsList.SelectedQuestionItem = null;

                                //after delete recalculate the seq no for all remaining nodes
                                if (!isLastNode)
                                {
                                    // When the deleted section was the last one, this renumbering
                                    // is skipped and the others keep their numbers. Otherwise live
                                    // sections are numbered in list order: with sections 1, 2, 3
                                    // and section 2 deleted, the old section 3 becomes 2, with
                                    // SrNo and SortOrder both set to 2.
                                    var srNo = 0;
                                    foreach (var node in SectionsQuestionsList.Where(obj => !obj.Node.IsDeleted.GetValueOrDefault()).ToList())
                                    {
                                        srNo = srNo + 1;
                                        node.Node.SrNo = srNo;
                                        node.Node.SortOrder = srNo;

                                        //chd node sequance no
                                        if (node.Children != null && node.Children.Any())
                                        {
                                            // Children are numbered from their section's new
                                            // number, deleted ones included. They keep their
                                            // SortOrder.
                                            decimal parentSrNo = srNo;
                                            // The step size follows the digit count of all
                                            // children: 9 children give "9", one digit, so a scale
                                            // of 10; 12 children give "12", so 100. Dividing the
                                            // int 1 by this decimal is a decimal division, so 0.1
                                            // and 0.01 add up without binary rounding.
                                            decimal childScale = (decimal)Math.Pow(10, node.Children.Count().ToString().Length);
                                            foreach (var chdNode in node.Children)
                                            {
                                                // Each child adds one step to the section number,
                                                // a tenth below ten children and a hundredth from
                                                // ten on, so children of section 2 become 2.1, 2.2,
                                                // 2.3 and never reach 3.
                                                parentSrNo = parentSrNo + 1 / childScale;
                                                chdNode.Node.SrNo = parentSrNo;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (!isSection)
                            {
                                // Only the chosen sub section is flagged, and only its live
                                // siblings are renumbered.
                                SectionsQuestionsList.SelectedQuestionItem.Node.IsDeleted = true;

                                var seq = 1;
                                var parentSrno = SectionsQuestionsList.SelectedQuestionItem.ParentNode.Node.SrNo;
                                // The scale here comes from the live sibling count, so removing a
                                // child can shrink the step, for example from hundredths back to
                                // tenths when ten live children drop to nine.
                                var liveSiblings = SectionsQuestionsList.SelectedQuestionItem.ParentNode.Children.Where(obj => !obj.Node.IsDeleted.GetValueOrDefault()).ToList();
                                decimal siblingScale = (decimal)Math.Pow(10, liveSiblings.Count.ToString().Length);
                                foreach (var chd in liveSiblings)
                                {
                                    // Worked case: parent 2 with children 2.1, 2.2 and 2.3, delete
                                    // 2.2. Two live siblings give a scale of 10, so they become
                                    // 2.1 and 2.2 with SortOrder 1 and 2.
                                    parentSrno = parentSrno + 1 / siblingScale;
                                    chd.Node.SrNo = parentSrno;
                                    chd.Node.SortOrder = seq;
                                    seq++;
                                }

                                // Cleared only after the loop, because the sibling list above is
                                // reached through the selection's ParentNode.
                                SectionsQuestionsList.SelectedQuestionItem = null;

                            }
                        }

                        // Runs for every dialog outcome, including No, so command states refresh
                        // either way.
                        RaiseCommandChanges();
                    })
                };
                // Closed is set inside the DialogParameters passed here, so the delete work above
                // happens when the dialog is closed.
                VMService.DialogService.Confirm(dialogParameters);
            }

        }



        /// <summary>
        /// Merges an edited sub section into SectionsQuestionsList. It calls AddIsDirty and
        /// RaiseCommandChanges even when the list or the argument is null.
        /// </summary>
        private void SubSectionChanged(AppraisalItemQuestionsResponseViewModel subSection)
        {
            AddIsDirty();
            if (SectionsQuestionsList != null && subSection != null)
            {
                // No AihId and not in edit mode means a sub section not yet in the tree, so it is
                // added; any other case updates an existing child.
                if (string.IsNullOrWhiteSpace(subSection.AihId) && !subSection.IsEditMode)
                {
                    var clone = GetSubSectionClone(subSection);

                    if (clone != null)
                    {
                        // Sections are matched by converting both the section's SrNo and the
                        // ParentLevel to Int16 and comparing the whole numbers.
                        var parent = SectionsQuestionsList.FirstOrDefault(x => x.Node != null && Convert.ToInt16(x.Node.SrNo) == Convert.ToInt16(subSection.ParentLevel));

                        if (parent != null)
                        {
                            var parentSection = SectionsQuestionsList.FirstOrDefault(x => x.Node != null && Convert.ToInt16(x.Node.SrNo) == Convert.ToInt16(subSection.ParentLevel));
                            // The new child's SortOrder is one more than the live children: with
                            // three children of which one is deleted, it gets 3.
                            if (parentSection != null && parentSection.Children != null)
                            {
                                //Calulate seq
                                clone.SortOrder = parentSection.Children.Where(x => !x.Node.IsDeleted.HasValue || (x.Node.IsDeleted.HasValue && !x.Node.IsDeleted.Value)).ToList().Count + 1;
                                parentSection.Children.Add(new SectionsQuestionsTreeNode(clone, null));

                                if (parentSection.Children != null && parentSection.Children.Any())
                                {
                                    // Every child, the new one included, gets its ParentNode set
                                    // here; the sub section branch of Delete reads ParentNode to
                                    // find siblings and the parent's SrNo.
                                    parentSection.Children.ToList().ForEach(x => x.ParentNode = parentSection);
                                }

                                var count = 1;
                                var liveChildren = parentSection.Children.Where(x => !x.Node.IsDeleted.HasValue || (x.Node.IsDeleted.HasValue && !x.Node.IsDeleted.Value)).ToList();
                                decimal childScale = (decimal)Math.Pow(10, liveChildren.Count.ToString().Length);
                                foreach (var item in liveChildren)
                                {
                                    // Children that are not deleted are renumbered in list order
                                    // from the parent's SrNo. With the parent at 3 and three live
                                    // children they get 3.1, 3.2 and 3.3, and with ten or more
                                    // 3.01, 3.02 and so on; deleted children keep their old number.
                                    item.Node.SrNo = parentSection.Node.SrNo + count / childScale;
                                    count++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //Update the questions list of sectionquestion tree
                    if (SectionsQuestionsList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.SrNo) && x.SrNo.Equals(subSection.ParentLevel)) != null)
                    {
                        // Existing sub sections find their parent by comparing the tree item's
                        // string SrNo with ParentLevel, not by the Int16 conversion used for new
                        // ones.
                        var parentNode = SectionsQuestionsList.FirstOrDefault(x => x.SrNo.Equals(subSection.ParentLevel));
                        if (parentNode != null && parentNode.Children != null && parentNode.Children.Any(x => x.Node != null && ((SectionsQuestionsTreeNode)x).Node.AihId == subSection.AihId))
                        {
                            // The child is found by AihId, so the title, description and scale
                            // values land on the node the edit came from.
                            var node = parentNode.Children.FirstOrDefault(x => ((SectionsQuestionsTreeNode)x).Node.AihId == subSection.AihId);
                            if (node != null && node.Node != null)
                            {
                                node.Node.Title = subSection.Title;
                                node.Node.Description = subSection.Description;

                                //Update value if existed else add new item to its colections.
                                if (node.Node.AppraisalItemQuestionList != null && node.Node.AppraisalItemQuestionList.Any(x => x.AihId == subSection.AihId && x.AppraisalItemDetailList != null))
                                {
                                    // When the node already has a question entry with this AihId
                                    // and a detail list, each scale updates the column whose
                                    // Identifier equals its AslId, or adds a new column carrying
                                    // the scale's AidId when none matches.
                                    foreach (var scale in subSection.ScaleList)
                                    {
                                        // A node without a Columns collection gets no scale
                                        // changes.
                                        if (((SectionsQuestionsTreeNode)node).Columns != null)
                                        {
                                            if (((SectionsQuestionsTreeNode)node).Columns.Any(x => !string.IsNullOrWhiteSpace(x.Identifier) && x.Identifier.Equals(scale.AslId)))
                                            {
                                                ((SectionsQuestionsTreeNode)node).Columns.FirstOrDefault<ScaleGenericColumn>(x => x.Identifier.Equals(scale.AslId)).Value = scale.ScaleDescription;
                                                ((SectionsQuestionsTreeNode)node).Columns.FirstOrDefault(x => x.Identifier.Equals(scale.AslId)).IsTrainingRequired = scale.IsTrainingRequired;
                                            }
                                            else
                                            {
                                                ((SectionsQuestionsTreeNode)node).Columns.Add(new ScaleGenericColumn(NavigationContext)
                                                {
                                                    Identifier = scale.AslId,
                                                    Value = scale.ScaleDescription,
                                                    AidId = scale.AidId,
                                                    IsTrainingRequired = scale.IsTrainingRequired
                                                });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //Update if already added into collection
                                    if (subSection.ScaleList != null && subSection.ScaleList.Any())
                                    {
                                        // In this case a scale only updates a column that already
                                        // exists; scales with no matching column are not added.
                                        foreach (var item in subSection.ScaleList)
                                        {
                                            if (((SectionsQuestionsTreeNode)node).Columns != null && ((SectionsQuestionsTreeNode)node).Columns.Any(x => !string.IsNullOrWhiteSpace(x.Identifier) && x.Identifier.Equals(item.AslId)))
                                            {
                                                ((SectionsQuestionsTreeNode)node).Columns.FirstOrDefault<ScaleGenericColumn>(x => x.Identifier.Equals(item.AslId)).Value = item.ScaleDescription;
                                                ((SectionsQuestionsTreeNode)node).Columns.FirstOrDefault(x => x.Identifier.Equals(item.AslId)).IsTrainingRequired = item.IsTrainingRequired;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Called whichever branch ran, so commands reflect the new dirty state.
            RaiseCommandChanges();
        }

        #region private methods
        /// <summary>
        /// Builds a section view model from an edited sub section, copying title, description and
        /// one column per scale.
        /// </summary>
        private AppraisalItemSectionsResponseViewModel GetSubSectionClone(AppraisalItemQuestionsResponseViewModel subSection)
        {
            if (subSection != null)
            {
                // ChdParent takes the ParentLevel, so when ParentLevel is set Delete treats the
                // added node as a sub section.
                var clone = new AppraisalItemSectionsResponseViewModel(
                    new AppraisalItemSectionsResponse(), NavigationContext, false)
                {
                    Title = subSection.Title,
                    Description = subSection.Description,
                    ChdParent = subSection.ParentLevel,
                    Columns = new SpecialisedObservableCollection<ScaleGenericColumn>(),
                };

                if (subSection.ScaleList != null && subSection.ScaleList.Any())
                {
                    foreach (var item in subSection.ScaleList)
                    {
                        // Each column is keyed by the scale's AslId, the key the update branches
                        // of SubSectionChanged match on.
                        clone.Columns.Add(new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = item.AslId,
                                Header = item.ScaleName,
                                Value = item.ScaleDescription,
                                IsTrainingRequired = item.IsTrainingRequired,
                                ScaleColor=item.ScaleColor
                            
                            });
                    }
                }

                return clone;
            }

            // A null argument yields an empty view model rather than null.
            return new AppraisalItemSectionsResponseViewModel(NavigationContext);
        }

        /// <summary>
        /// Copies a question response into a new view model; a null entity yields null.
        /// </summary>
        private AppraisalItemQuestionsResponseViewModel GetSubSectionClone(AppraisalItemQuestionsResponse entity)
        {
            if (entity != null)
            {
                // The detail list is copied item by item through GetAppraisalItemDetailClone, and
                // a null list becomes an empty one, so the copy never shares the detail list
                // object.
                return new AppraisalItemQuestionsResponseViewModel(
                    new AppraisalItemQuestionsResponse()
                    {
                        AihId = entity.AihId,
                        AihId_Parent = entity.AihId_Parent,
                        Title = entity.Title,
                        Description = entity.Description,
                        SequenceNumber = entity.SequenceNumber,
                        SortOrder = entity.SortOrder,
                        AppraisalItemDetailList = entity.AppraisalItemDetailList != null ? entity.AppraisalItemDetailList.Select(innerEntity => GetAppraisalItemDetailClone(innerEntity)).ToList() : new List<AppraisalItemDetailsResponse>(),
                        IsDeleted = entity.IsDeleted
                    },
                    NavigationContext);
            }

            return null;
        }
        /// <summary>
        /// Copies a detail response field by field; a null entry stays null in the copied list.
        /// </summary>
        private AppraisalItemDetailsResponse GetAppraisalItemDetailClone(AppraisalItemDetailsResponse entity)
        {
            if (entity != null)
            {
                return new AppraisalItemDetailsResponse()
                {
                    AidId = entity.AidId,
                    AihId = entity.AihId,
                    AslId = entity.AslId,
                    ScaleDescription = entity.ScaleDescription,
                    IsTrainingRequired = entity.IsTrainingRequired,
                    IsSelected = entity.IsSelected,
                    IsDeleted = entity.IsDeleted
                };
            }
            return null;
        }

        #endregion
        #endregion
    }
}
