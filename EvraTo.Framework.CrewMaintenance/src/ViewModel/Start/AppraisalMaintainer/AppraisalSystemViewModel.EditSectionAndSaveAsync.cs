/*
 * Keeps appraisal section and question data in step with the editable tree in
 * SectionsQuestionsList, saves the form, and opens the right edit screen for the selected tree
 * item. EditSection either marks a section and everything under it as deleted when the tree no
 * longer holds it, or copies titles, ordering and scale details from the tree back onto the
 * section and rebuilds its question list from the tree's children. SaveAsync saves FormDetails
 * under a busy indicator and, when _canSkipCloseAfterSave is set, reloads the form by its AfmId.
 * Edit relies on CanEdit having passed first, and it sends a top-level node and a child node to
 * different navigation targets.
 */
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        #region CustomMethods

        /// <summary>
        /// Matches the section to a tree node by the node entity's AihId. Nodes with a null Node, a
        /// null Entity or a blank AihId never match, so such a section is handled as removed.
        /// </summary>
        private void EditSection(AppraisalItemSectionsResponse section)
        {

            var obj = SectionsQuestionsList.FirstOrDefault(x => x.Node != null &&
                                           x.Node.Entity != null &&
                                           !string.IsNullOrWhiteSpace(x.Node.Entity.AihId) &&
                                           x.Node.Entity.AihId.Equals(section.AihId));
            // No tree node carries this AihId, so the section is treated as removed. It is stamped
            // with the current form id and flagged deleted. The flag is pushed down to each
            // question and to each question's detail rows.
            if (obj == null)
            {
                section.AfmId = _formId;
                section.IsDeleted = true;
                if (section.AppraisalItemQuestionList != null && section.AppraisalItemQuestionList.Any())
                {
                    section.AppraisalItemQuestionList.ForEach(x =>
                    {
                        x.IsDeleted = true;
                        if (x.AppraisalItemDetailList != null && x.AppraisalItemDetailList.Any())
                        {
                            x.AppraisalItemDetailList.ForEach(y => y.IsDeleted = true);
                        }
                    });
                }
            }
            else
            {
                // Uses the same predicate as obj, so it finds the same tree node. The null checks
                // guard the copy of header fields from that node.
                var existingSection = SectionsQuestionsList.FirstOrDefault(x => x.Node != null &&
                                               x.Node.Entity != null &&
                                               !string.IsNullOrWhiteSpace(x.Node.Entity.AihId) &&
                                               x.Node.Entity.AihId.Equals(section.AihId));
                if (existingSection != null &&
                    existingSection.Node != null &&
                    existingSection.Node.Entity != null)
                {
                    section.Title = existingSection.Node.Title;
                    section.Description = existingSection.Node.Description;
                    section.KnowledgeDescription = existingSection.Node.KnowledgeDescription;
                    section.SkillDescription = existingSection.Node.SkillDescription;
                    section.SortOrder = existingSection.Node.SortOrder;
                    section.AfmId = existingSection.Node.AfmId;
                    section.AihId = existingSection.Node.AihId;
                }
                if (section.AppraisalItemQuestionList != null && section.AppraisalItemQuestionList.Any())
                {
                    // The lookup below compares Node.AihId rather than Node.Entity.AihId and does
                    // not depend on x. It therefore finds the same node on every pass, and the
                    // first child whose ChdParent equals the section id is applied to every
                    // question in the list.
                    foreach (var x in section.AppraisalItemQuestionList)
                    {
                        var obbj = SectionsQuestionsList.FirstOrDefault(y => y.Node != null && !string.IsNullOrWhiteSpace(y.Node.AihId) && y.Node.AihId.Equals(section.AihId));
                        if (obbj != null &&
                            obbj.Children != null &&
                            obbj.Children.Any(f => f.Node != null && !string.IsNullOrWhiteSpace(f.Node.ChdParent) &&
                                                  f.Node.ChdParent.Equals(section.AihId)))
                        {
                            var question = obbj.Children.FirstOrDefault(f => f.Node.ChdParent.Equals(section.AihId));
                            if (question != null && question.Node != null)
                            {
                                x.Title = question.Node.Title;
                                x.Description = question.Node.Description;
                                x.SortOrder = question.Node.SortOrder;
                                x.IsDeleted = question.Node.IsDeleted;
                                // Detail rows are rebuilt only when the child node has columns.
                                // Otherwise the question keeps the detail list it already had.
                                if (question.Node.Columns != null && question.Node.Columns.Any())
                                {
                                    x.AppraisalItemDetailList = new List<AppraisalItemDetailsResponse>();
                                    foreach (var column in question.Node.Columns)
                                    {
                                        // One detail row is made per column, carrying its scale id
                                        // and its detail id. ToString is called directly on
                                        // column.Value, so every column reaching this point needs
                                        // a non-null Value.
                                        x.AppraisalItemDetailList.Add(new AppraisalItemDetailsResponse()
                                        {
                                            AslId = column.Identifier,
                                            AidId = column.AidId,
                                            ScaleDescription = column.Value.ToString(),
                                            IsTrainingRequired = column.IsTrainingRequired
                                        });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The node has no child pointing back to this section, so the question
                            // and its detail rows are flagged deleted rather than being dropped
                            // from the list.
                            if (x != null)
                            {
                                x.IsDeleted = true;
                                if (x.AppraisalItemDetailList != null && x.AppraisalItemDetailList.Any())
                                {
                                    x.AppraisalItemDetailList.ForEach(z => z.IsDeleted = true);
                                }
                            }
                        }
                    }
                }

                // The question list is replaced by a fresh list built from the matched node's
                // children, in the children's order. Children with a null Node or a null Entity
                // are skipped and contribute no question.
                if (obj != null &&
                    obj.Children != null &&
                    obj.Children.Any())
                {
                    section.AppraisalItemQuestionList = new List<AppraisalItemQuestionsResponse>();
                    foreach (SectionsQuestionsTreeNode child in obj.Children)
                    {
                        if (child != null &&
                            child.Node != null &&
                            child.Node.Entity != null)
                        {
                            // The parent id comes from the child's parent node when one is
                            // attached, and falls back to the section's own AihId otherwise.
                            AppraisalItemQuestionsResponse question = new AppraisalItemQuestionsResponse()
                            {
                                Description = child.Node.Description,
                                Title = child.Node.Title,
                                SortOrder = child.Node.SortOrder,
                                AihId = child.Node.Entity.AihId,
                                AihId_Parent = child.ParentNode != null && child.ParentNode.Node != null ? child.ParentNode.Node.AihId : section.AihId,
                            };

                            // This branch runs when the entity already holds a question with this
                            // AihId and at least one detail row. Because the FirstOrDefault below
                            // uses the same predicate that Any just confirmed, it cannot return
                            // null here. The new List copies only the references, so the detail
                            // objects are shared with the entity.
                            if (child.Node != null &&
                                child.Node.Entity != null &&
                                child.Node.Entity != null &&
                                child.Node.Entity.AppraisalItemQuestionList != null &&
                                child.Node.Entity.AppraisalItemQuestionList.Any(x => !string.IsNullOrWhiteSpace(x.AihId) && x.AihId.Equals(question.AihId) && x.AppraisalItemDetailList != null && x.AppraisalItemDetailList.Any()))
                            {
                                question.AppraisalItemDetailList = new List<AppraisalItemDetailsResponse>(child.Node.Entity.AppraisalItemQuestionList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.AihId) && x.AihId.Equals(question.AihId) && x.AppraisalItemDetailList != null && x.AppraisalItemDetailList.Any()).AppraisalItemDetailList);
                            }
                            else
                            {
                                // Otherwise the detail rows are built from the tree child's
                                // columns. AidId is not set on these rows, and Convert.ToString
                                // tolerates a null Value.
                                if (child.Columns != null && child.Columns.Any())
                                {
                                    question.AppraisalItemDetailList = new List<AppraisalItemDetailsResponse>();
                                    foreach (var column in child.Columns)
                                    {
                                        question.AppraisalItemDetailList.Add(new AppraisalItemDetailsResponse()
                                        {
                                            AslId = column.Identifier,
                                            ScaleDescription = Convert.ToString(column.Value),
                                            IsTrainingRequired = column.IsTrainingRequired
                                        });
                                    }
                                }
                            }
                            section.AppraisalItemQuestionList.Add(question);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The busy indicator is cleared after Save, whether or not Save throws.
        /// </summary>
        private async Task SaveAsync()
        {
            // If Save throws, the exception leaves this method after the finally block runs, and
            // the reload below is skipped.
            AddIsBusy();
            try
            {
                await FormDetails.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
            // The flag is cleared only after the reload completes. A failing reload leaves it set
            // for the next save.
            if (_canSkipCloseAfterSave)
            {
                await GetAppraisalAsync(FormDetails.AfmId);
                _canSkipCloseAfterSave = false;
            }
        }

        /// <summary>
        /// Guards Edit, which reads SelectedQuestionItem without checking the list or the selection
        /// for null.
        /// </summary>
        bool CanEdit()
        {
            return SectionsQuestionsList != null && SectionsQuestionsList.SelectedQuestionItem != null;
        }

        void Edit()
        {
            // A selected item without a Node makes Edit do nothing.
            if (SectionsQuestionsList.SelectedQuestionItem.Node != null)
            {
                // A blank ChdParent marks the item as a top-level section, which goes to the
                // section editor. Any other value marks a question, which goes to the sub-section
                // editor.
                if (string.IsNullOrWhiteSpace(SectionsQuestionsList.SelectedQuestionItem.Node.ChdParent))
                {
                    // The section entity is passed together with the node's ID. Convert.ToInt16
                    // turns the node's SrNo into the section level and throws if that value does
                    // not fit in a short.
                    var crewMaintenanceParameters = new Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter
                    {
                        SharedEntity = new SharedData<AppraisalItemSectionsResponse>(SectionsQuestionsList.SelectedQuestionItem.Node.Entity, SectionsQuestionsList.SelectedQuestionItem.Node.ID),
                        SectionLevel = Convert.ToInt16(SectionsQuestionsList.SelectedQuestionItem.Node.SrNo),
                        AppraisalTitle = FormDetails?.FormName,
                        Version = FormDetails?.Version,
                        Scale = Scale
                    };
                    VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditSectionView(NavigationContext, crewMaintenanceParameters);
                }
                else
                {
                    // Builds one lookup per entry of SectionsQuestionsList, pairing each node's
                    // title with its SrNo. An empty or null list gives an empty lookup list.
                    var sectionHierarchys = SectionsQuestionsList != null && SectionsQuestionsList.Any() ? SectionsQuestionsList
                                                                .Select(obj => new Lookup
                                                                {
                                                                    Description = obj.Node.Title,
                                                                    Identifier = obj.SrNo
                                                                }).ToList() : new List<Lookup>();
                    // Each stored column is re-created as a ScaleGenericColumn bound to the
                    // current navigation context. Only the header and identifier are carried over.
                    var columnList = _columnList != null && _columnList.Any() ? _columnList.Select(obj => new ScaleGenericColumn(NavigationContext)
                    {
                        Header = obj.Header,
                        Identifier = obj.Identifier
                    }).ToList() : new List<ScaleGenericColumn>();

                    // A new response object is filled from the selected node, so edits made on the
                    // target screen do not write to the node directly.
                    var Question = new AppraisalItemQuestionsResponse();
                    Question.Title = SectionsQuestionsList.SelectedQuestionItem.Node.Title;
                    Question.Description = SectionsQuestionsList.SelectedQuestionItem.Node.Description;
                    Question.AihId = SectionsQuestionsList.SelectedQuestionItem.Node.AihId;
                    Question.SortOrder = SectionsQuestionsList.SelectedQuestionItem.Node.SortOrder;

                    // ParentLevel and ParentSectionId stay null for an item with no parent. The
                    // cast requires any parent to be a SectionsQuestionsTreeNode.
                    var SelectedQuestion = new AppraisalItemQuestionsResponseViewModel(Question, NavigationContext, false)
                    {

                        ParentLevel = SectionsQuestionsList.SelectedQuestionItem.ParentNode != null ? ((SectionsQuestionsTreeNode)SectionsQuestionsList.SelectedQuestionItem.ParentNode).SrNo : null,
                        ParentSectionId = SectionsQuestionsList.SelectedQuestionItem.ParentNode != null && SectionsQuestionsList.SelectedQuestionItem.ParentNode.Node != null ? SectionsQuestionsList.SelectedQuestionItem.ParentNode.Node.AihId : null
                    };
                    // When the node's own question list has an entry with the node's AihId, that
                    // entry's details are copied, or an empty list is used if it has none. The Any
                    // check guarantees that the FirstOrDefault below finds an entry.
                    if (SectionsQuestionsList.SelectedQuestionItem.Node.AppraisalItemQuestionList != null && !string.IsNullOrWhiteSpace(SectionsQuestionsList.SelectedQuestionItem.Node.AihId) && SectionsQuestionsList.SelectedQuestionItem.Node.AppraisalItemQuestionList.Any(x => SectionsQuestionsList.SelectedQuestionItem.Node.AihId.Equals(x.AihId)))
                    {
                        SelectedQuestion.AppraisalItemDetailList = new List<AppraisalItemDetailsResponse>(SectionsQuestionsList.SelectedQuestionItem.Node.AppraisalItemQuestionList.FirstOrDefault(x => SectionsQuestionsList.SelectedQuestionItem.Node.AihId.Equals(x.AihId)).AppraisalItemDetailList ?? new List<AppraisalItemDetailsResponse>());
                        if (SectionsQuestionsList.SelectedQuestionItem.Columns != null)
                        {
                            SelectedQuestion.Columns = SectionsQuestionsList.SelectedQuestionItem.Columns.ToList();
                        }
                    }
                    else
                    {
                        // With no stored entry, detail rows are derived from the node's columns.
                        // If there are none, the detail list is left as the view model set it.
                        if (SectionsQuestionsList.SelectedQuestionItem.Node != null && SectionsQuestionsList.SelectedQuestionItem.Node.Columns != null && SectionsQuestionsList.SelectedQuestionItem.Node.Columns.Any())
                        {
                            SelectedQuestion.AppraisalItemDetailList = new List<AppraisalItemDetailsResponse>(SectionsQuestionsList.SelectedQuestionItem.Node.Columns
                                                                            .Select(x => new AppraisalItemDetailsResponse
                                                                            {
                                                                                ScaleDescription = Convert.ToString(x.Value),
                                                                                AslId = x.Identifier,
                                                                                IsTrainingRequired = x.IsTrainingRequired
                                                                            }).ToList());
                        }
                    }
                    // Opens the sub-section editor with the section lookups, the columns, the
                    // prepared question, the form name and version, and the scale.
                    VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddSubSection(NavigationContext, sectionHierarchys, columnList, SelectedQuestion, FormDetails?.FormName, FormDetails?.Version, Scale, true);
                }
            }
        }

        /// <summary>
        /// Unlike CanEdit, this also requires the list to have at least one entry.
        /// </summary>
        bool CanDelete()
        {
            return SectionsQuestionsList != null && SectionsQuestionsList.Any() && SectionsQuestionsList.SelectedQuestionItem != null;
        }

        #endregion
    }
}
