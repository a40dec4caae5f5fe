/*
 * Collects the edits made on an appraisal form into FormDetails.Entity and then starts SaveAsync.
 * Nothing happens unless the form validates, and then all non-deleted appraiser comments are
 * validated. One failing comment stops every later step, so this method leaves the entity
 * unchanged and no save starts. EditSectionNew is given each section the entity already holds, and
 * then new, non-deleted section tree nodes are appended as sections with their questions and scale
 * details. Comment headers are then rebuilt as one row per filler role, and question library
 * mappings are added or flagged deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Does nothing when FormDetails or its Entity is null, or when FormDetails.Validate()
        /// returns false. Validate runs only after both null checks pass.
        /// </summary>
        private void Save()
        {
            // Only comment validation changes isValid. The section step, the header step, the
            // question library step and the final SaveAsync call are all gated on it, so one
            // invalid comment leaves the entity's lists untouched.
            bool isValid = true;

            if (FormDetails != null && FormDetails.Entity != null && FormDetails.Validate())
            {
                // Validate is called before it is combined with isValid, so every non-deleted
                // comment is validated even after one fails. Swapping the operands would
                // short-circuit and skip the rest. A null IsDeleted counts as not deleted.
                if (AppraiserCommentsList != null && AppraiserCommentsList.Any(x => !x.IsDeleted.GetValueOrDefault()))
                    AppraiserCommentsList.Where(x => !x.IsDeleted.GetValueOrDefault()).ToList().ForEach(y => isValid = y.Validate() && isValid);

                // With a null or empty section tree, existing entity sections are not passed to
                // EditSectionNew and no new section is added.
                if (isValid && SectionsQuestionsList != null && SectionsQuestionsList.Any() && FormDetails != null)
                {
                    if (FormDetails.Entity.AppraisalItemSectionList != null && FormDetails.Entity.AppraisalItemSectionList.Any())
                    {
                        // Existing sections are visited before any new section is appended below,
                        // so EditSectionNew only receives sections the entity already held.
                        foreach (var item in FormDetails.Entity.AppraisalItemSectionList)                        
                            EditSectionNew(item);                        
                    } 
                    
                    // A null list is created so new sections can be appended. An empty list that
                    // is not null is kept as it is.
                    if (FormDetails.Entity.AppraisalItemSectionList == null)
                        FormDetails.Entity.AppraisalItemSectionList = new List<Common.Model.Marine.AppraisalMaintainer.AppraisalItemSectionsResponse>();

                    foreach (var section in SectionsQuestionsList)
                    {
                        // Only tree nodes with a blank AihId and an IsDeleted that is not true
                        // (null or false) become new sections. Nodes that have an AihId are not
                        // added here.
                        if (section.Node != null && string.IsNullOrWhiteSpace(section.Node.AihId) && (!section.Node.IsDeleted.HasValue || (section.Node.IsDeleted.HasValue && !section.Node.IsDeleted.Value)))
                        {
                            // SortOrder comes from SrNo through Convert.ToInt16, which throws
                            // OverflowException for values outside -32768..32767, for example
                            // 40000. AfmId ties each new section to the current form.
                            Common.Model.Marine.AppraisalMaintainer.AppraisalItemSectionsResponse sectionToAdd = new Common.Model.Marine.AppraisalMaintainer.AppraisalItemSectionsResponse()
                            {
                                AfmId = _formId,
                                Description = section.Node.Description,
                                KnowledgeDescription = section.Node.KnowledgeDescription,
                                SkillDescription = section.Node.SkillDescription,
                                Title = section.Node.Title,
                                SortOrder = Convert.ToInt16(section.SrNo),
                            };

                            // The question list is assigned only when the node has children. A new
                            // section without children is added without this method setting
                            // AppraisalItemQuestionList.
                            if (section.Children != null && section.Children.Any())
                            {
                                sectionToAdd.AppraisalItemQuestionList = new List<Common.Model.Marine.AppraisalMaintainer.AppraisalItemQuestionsResponse>();
                                foreach (SectionsQuestionsTreeNode question in section.Children)
                                {
                                    // Null children, children without a Node, and children whose
                                    // Node.IsDeleted is true are skipped. A null IsDeleted counts
                                    // as kept.
                                    if (question != null && question.Node != null && (!question.Node.IsDeleted.HasValue || (question.Node.IsDeleted.HasValue && !question.Node.IsDeleted.Value)))
                                    {
                                        // Description is read from the tree node itself, while
                                        // Title and SortOrder come from its Node.
                                        Common.Model.Marine.AppraisalMaintainer.AppraisalItemQuestionsResponse questionAdd = new Common.Model.Marine.AppraisalMaintainer.AppraisalItemQuestionsResponse()
                                        {
                                            Description = question.Description,
                                            Title = question.Node.Title,
                                            SortOrder = question.Node.SortOrder
                                        };

                                        // Each column becomes one detail row, added in column
                                        // order. A question without columns gets no detail list
                                        // from this method.
                                        if (question.Columns != null && question.Columns.Any())
                                        {
                                            questionAdd.AppraisalItemDetailList = new List<Common.Model.Marine.AppraisalMaintainer.AppraisalItemDetailsResponse>();
                                            foreach (var scale in question.Columns)
                                            {
                                                // ScaleDescription is the column value passed
                                                // through Convert.ToString. The training flag is
                                                // copied for each column separately.
                                                questionAdd.AppraisalItemDetailList.Add(new Common.Model.Marine.AppraisalMaintainer.AppraisalItemDetailsResponse()
                                                {
                                                    AslId = scale.Identifier,
                                                    ScaleDescription = Convert.ToString(scale.Value),
                                                    IsTrainingRequired = scale.IsTrainingRequired
                                                });
                                            }
                                        }
                                        sectionToAdd.AppraisalItemQuestionList.Add(questionAdd);
                                    }
                                }
                            }
                            
                            // The section is appended even when none of its children passed the
                            // filter above. In that case its question list exists but is empty.
                            FormDetails.Entity.AppraisalItemSectionList.Add(sectionToAdd);
                        }
                    }
                }

                // With a null or empty AppraiserCommentsList, the entity's existing header list is
                // left as it was.
                if (AppraiserCommentsList != null && AppraiserCommentsList.Any())
                {
                    if (isValid)
                    {
                        // The header list is replaced, not merged. Headers the entity already held
                        // are dropped, and the list is rebuilt from AppraiserCommentsList alone.
                        FormDetails.Entity.AppraisalCommentsHeaderList = new List<Common.Model.Marine.AppraisalMaintainer.AppraisalCommentsHeadersResponse>();
                        foreach (var item in AppraiserCommentsList)
                        {
                            // A new header that is not deleted produces one row per selected
                            // filler role. A new header with no filler roles is dropped. A new
                            // header that was deleted before saving is dropped as well.
                            if (string.IsNullOrWhiteSpace(item.ActId) && !item.IsDeleted.GetValueOrDefault() && item.FilledByCount > 0)
                            {
                                // Only selected filler roles produce rows, and these rows carry no
                                // ActId.
                                foreach (var itemToAdd in item.FilledByList.Where(x => x.Entity.IsSelected))
                                    FormDetails.Entity.AppraisalCommentsHeaderList.Add(new Common.Model.Marine.AppraisalMaintainer.AppraisalCommentsHeadersResponse()
                                    {
                                        AfmId = _formId,
                                        CategoryId = item.CategoryId,
                                        Description = item.Description,
                                        FilledById = itemToAdd.Entity.Item.Identifier,
                                        CommentTypeId = item.CommentTypeId,
                                        IsMandatory = item.IsMandatory,
                                        Name = item.Name,
                                    });
                            }
                            else if (!string.IsNullOrWhiteSpace(item.ActId) && item.IsDeleted.GetValueOrDefault())
                            {
                                // A deleted existing header sends a deleted row for each filler
                                // role whose LongDescription is not blank, using that value as the
                                // row's ActId. Roles with a blank LongDescription are skipped.
                                foreach (var itemToAdd in item.FilledByList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.Item.LongDescription)))
                                    FormDetails.Entity.AppraisalCommentsHeaderList.Add(new Common.Model.Marine.AppraisalMaintainer.AppraisalCommentsHeadersResponse()
                                    {
                                        ActId = itemToAdd.Entity.Item.LongDescription,
                                        AfmId = _formId,
                                        CategoryId = item.CategoryId,
                                        Description = item.Description,
                                        FilledById = itemToAdd.Entity.Item.Identifier,
                                        CommentTypeId = item.CommentTypeId,
                                        IsMandatory = item.IsMandatory,
                                        Name = item.Name,
                                        IsDeleted = true
                                    });
                            }
                            else if (!string.IsNullOrWhiteSpace(item.ActId))
                            {
                                // For a kept existing header, each filler role is checked against
                                // its selection. Example: role A selected with LongDescription a1,
                                // role B unselected with b1, and role C selected with a blank
                                // value give three rows: A with ActId a1, B with ActId b1 and
                                // IsDeleted true, and C with a blank ActId. An unselected role
                                // with a blank LongDescription gives no row.
                                foreach (var itemToAdd in item.FilledByList)
                                {
                                    if (itemToAdd.Entity.IsSelected)
                                    {
                                        FormDetails.Entity.AppraisalCommentsHeaderList.Add(new Common.Model.Marine.AppraisalMaintainer.AppraisalCommentsHeadersResponse()
                                        {
                                            ActId = itemToAdd.Entity.Item.LongDescription,
                                            AfmId = _formId,
                                            CategoryId = item.CategoryId,
                                            Description = item.Description,
                                            FilledById = itemToAdd.Entity.Item.Identifier,
                                            CommentTypeId = item.CommentTypeId,
                                            IsMandatory = item.IsMandatory,
                                            Name = item.Name
                                        });
                                    }
                                    else if (!string.IsNullOrWhiteSpace(itemToAdd.Entity.Item.LongDescription) && !itemToAdd.Entity.IsSelected)
                                    {
                                        // This deleted row has the same fields as an update row,
                                        // plus IsDeleted set to true.
                                        FormDetails.Entity.AppraisalCommentsHeaderList.Add(new Common.Model.Marine.AppraisalMaintainer.AppraisalCommentsHeadersResponse()
                                        {
                                            ActId = itemToAdd.Entity.Item.LongDescription,
                                            AfmId = _formId,
                                            CategoryId = item.CategoryId,
                                            Description = item.Description,
                                            FilledById = itemToAdd.Entity.Item.Identifier,
                                            CommentTypeId = item.CommentTypeId,
                                            IsMandatory = item.IsMandatory,
                                            Name = item.Name,
                                            IsDeleted = true
                                        });
                                    }
                                }
                            }
                        }
                    }
                }

                // A null MappedQuestionLibrary is created first so new mappings can be added.
                // Nothing changes when QuestionDetailList is null or empty.
                if (isValid && QuestionDetailList != null && QuestionDetailList.Any())
                {
                    if (FormDetails.Entity.MappedQuestionLibrary == null)
                        FormDetails.Entity.MappedQuestionLibrary = new List<Common.Model.Marine.AppraisalMaintainer.QuestionLibraryToMapAppraisalFormsResponse>();

                    // The filter keeps two cases: AqmId not blank and IsDeleted, or AqmId blank
                    // and not IsDeleted. Existing entries that are not deleted, and new entries
                    // deleted before saving, are skipped.
                    foreach (var item in QuestionDetailList.Where(x => !(string.IsNullOrWhiteSpace(x.AqmId) || !x.IsDeleted) || (string.IsNullOrWhiteSpace(x.AqmId) && !x.IsDeleted)))
                    {
                        if (string.IsNullOrWhiteSpace(item.AqmId) && !item.IsDeleted)
                        {
                            // The detail's Entity itself is added as the new mapping.
                            FormDetails.Entity.MappedQuestionLibrary.Add(item.Entity);
                        }
                        else if (!string.IsNullOrWhiteSpace(item.AqmId) && item.IsDeleted)
                        {
                            // Matching uses AqmId with ==, so only the first match is flagged.
                            // When no mapping with that AqmId remains in the entity list, the
                            // deletion is not recorded.
                            var qlToDelete = FormDetails.Entity.MappedQuestionLibrary.FirstOrDefault(x => x.AqmId == item.AqmId);
                            if (qlToDelete != null)
                            {
                                qlToDelete.IsDeleted = item.IsDeleted;
                            }
                        }
                    }
                }

                // SaveAsync is reached only after the form and every non-deleted comment have
                // validated. Its result is not used here.
                if (isValid)
                    SaveAsync();
            }
        }
    }
}
