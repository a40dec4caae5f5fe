/*
 * Merges an edited section tree from SectionsQuestionsList back into an existing appraisal section
 * response, matching records by AihId for sections and questions and by AidId for scales. If a
 * matching node is flagged deleted, the section and all its questions and scales are flagged
 * deleted. Otherwise the text of the first live matching node is copied onto the section. Each
 * existing question and scale is then updated from its counterpart or flagged deleted, and nodes
 * and columns without ids are appended as new records. Records are never removed from their lists;
 * deletion is only ever a flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        private void EditSectionNew(AppraisalItemSectionsResponse section)
        {
            // Deletion takes precedence: a deleted node with this AihId triggers this branch even
            // if a live node with the same AihId also exists. Nodes with a blank AihId never
            // match, and a null section skips both branches.
            if (section != null && SectionsQuestionsList.Any(obj => obj.Node != null && !string.IsNullOrWhiteSpace(obj.Node.AihId) && object.Equals(obj.Node.AihId, section.AihId) && obj.Node.IsDeleted.GetValueOrDefault()))
            {
                // Deletion cascades down to every question and scale, so the whole subtree is
                // flagged together.
                section.IsDeleted = true;

                if (section.AppraisalItemQuestionList != null)
                {
                    section.AppraisalItemQuestionList.ForEach(question =>
                    {
                        question.IsDeleted = true;

                        if (question.AppraisalItemDetailList != null)
                        {
                            question.AppraisalItemDetailList.ForEach(scale => scale.IsDeleted = true);
                        }
                    });
                }
            }
            else if (section != null && SectionsQuestionsList.Any(obj => obj.Node != null && !string.IsNullOrWhiteSpace(obj.Node.AihId) && object.Equals(obj.Node.AihId, section.AihId) && !obj.Node.IsDeleted.GetValueOrDefault()))
            {
                // First cannot throw here, because the else-if condition already proved that a
                // live matching node exists.
                var newNode = SectionsQuestionsList.First(obj => obj.Node != null && !string.IsNullOrWhiteSpace(obj.Node.AihId) && object.Equals(obj.Node.AihId, section.AihId) && !obj.Node.IsDeleted.GetValueOrDefault());

                if (newNode != null)
                {
                    // The node is live, so IsDeleted becomes null or false, which clears any
                    // earlier deletion flag on the section.
                    section.IsDeleted = newNode.Node.IsDeleted;
                    section.Title = newNode.Node.Title;
                    section.Description = newNode.Node.Description;
                    section.KnowledgeDescription = newNode.Node.KnowledgeDescription;
                    section.SkillDescription = newNode.Node.SkillDescription;
                }

                // New child questions are appended only inside this block, so a section with a
                // null question list gets no new questions.
                if (section.AppraisalItemQuestionList != null)
                {
                    foreach (var question in section.AppraisalItemQuestionList)
                    {
                        // A match against any child, deleted or not, enters this branch. The next
                        // line then looks only for a live child, so a question whose only match is
                        // a deleted child falls to the else below and is flagged deleted.
                        if (newNode.Children.Any(obj => obj.Node != null && !string.IsNullOrWhiteSpace(obj.Node.AihId) && object.Equals(obj.Node.AihId, question.AihId)))
                        {
                            var newChildNode = newNode.Children.FirstOrDefault(obj => obj.Node != null && !string.IsNullOrWhiteSpace(obj.Node.AihId) && object.Equals(obj.Node.AihId, question.AihId) && !obj.Node.IsDeleted.GetValueOrDefault());

                            if (newChildNode != null && newChildNode.Node != null)
                            {
                                question.Description = newChildNode.Node.Description;
                                question.IsDeleted = newChildNode.Node.IsDeleted;
                                question.Title = newChildNode.Node.Title;

                                if (question.AppraisalItemDetailList != null)
                                {
                                    foreach (var scale in question.AppraisalItemDetailList)
                                    {
                                        // Scales are matched to columns by AidId. A scale with no
                                        // matching column, or any scale when Columns is null, is
                                        // flagged deleted.
                                        if (newChildNode.Node.Columns != null && newChildNode.Node.Columns.Any(obj => object.Equals(obj.AidId, scale.AidId)))
                                        {
                                            var scaleColumn = newChildNode.Node.Columns.First(obj => object.Equals(obj.AidId, scale.AidId));

                                            // The column value is stored as its ToString text; a
                                            // null value gives a null description.
                                            scale.ScaleDescription = scaleColumn.Value != null ? scaleColumn.Value.ToString() : null;
                                            scale.IsTrainingRequired = scaleColumn.IsTrainingRequired;
                                        }
                                        else
                                        {
                                            scale.IsDeleted = true;
                                        }
                                    }
                                }

                                if (newChildNode.Node.Columns != null)
                                {
                                    // Columns with a blank AidId are new scale rows. They take the
                                    // column Identifier as AslId and get no AidId.
                                    foreach (var newRow in newChildNode.Node.Columns.Where(obj => string.IsNullOrWhiteSpace(obj.AidId)))
                                    {
                                        if (question.AppraisalItemDetailList == null)
                                        {
                                            // The list is created only when a new row actually
                                            // needs to be added.
                                            question.AppraisalItemDetailList = new List<AppraisalItemDetailsResponse>();
                                        }

                                        question.AppraisalItemDetailList.Add(new AppraisalItemDetailsResponse
                                        {
                                            ScaleDescription = newRow.Value != null ? newRow.Value.ToString() : null,
                                            AslId = newRow.Identifier,
                                            IsTrainingRequired = newRow.IsTrainingRequired
                                        });
                                    }
                                }
                            }
                            else
                            {
                                question.IsDeleted = true;

                                if (question.AppraisalItemDetailList != null)
                                {
                                    question.AppraisalItemDetailList.ForEach(scale => scale.IsDeleted = true);
                                }
                            }
                        }
                        else
                        {
                            // A question with no child carrying its AihId was removed in the
                            // edited tree, so it and its scales are flagged deleted.
                            question.IsDeleted = true;

                            if (question.AppraisalItemDetailList != null)
                            {
                                question.AppraisalItemDetailList.ForEach(scale => scale.IsDeleted = true);
                            }
                        }
                    }

                    // Adds live children that either have a blank AihId or whose AihId matches no
                    // existing question. For example, children with an existing id, a blank id and
                    // a deleted flag add only the blank-id child. ToList runs before AddRange, so
                    // the Any check reads the list before it changes. New questions get the
                    // section AihId as their parent, and their scale list is null when the child
                    // has no columns.
                    section.AppraisalItemQuestionList.AddRange(newNode.Children.Where(obj => obj.Node != null && (string.IsNullOrWhiteSpace(obj.Node.AihId) || !(section.AppraisalItemQuestionList.Any(innerObj => object.Equals(innerObj.AihId, obj.Node.AihId)))) && !obj.Node.IsDeleted.GetValueOrDefault()).Select(obj => new AppraisalItemQuestionsResponse
                    {
                        AihId_Parent = section.AihId,
                        Description = obj.Node.Description,
                        Title = obj.Node.Title,
                        SortOrder = obj.Node.SortOrder,
                        AppraisalItemDetailList = (obj.Node.Columns != null && obj.Node.Columns.Any()) ? obj.Node.Columns.Select(innerObj => new AppraisalItemDetailsResponse { AslId = innerObj.Identifier, ScaleDescription = innerObj.Value != null ? innerObj.Value.ToString() : null, IsTrainingRequired = innerObj.IsTrainingRequired }).ToList() : null,
                    }).ToList());
                }
            }
        }
    }
}
