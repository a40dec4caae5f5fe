/*
 * Lets the user map and unmap library questions on an appraisal form, and tears down the view
 * model's state when it closes. MapQuestions opens the mapping view with the form's ID and the
 * AqlIds of the rows that are not deleted. Chosen questions come back to SetMappedQuestionDetail
 * as List<QuestionLibraryToMapAppraisalForm> messages under the ID token, which Cleanup
 * unregisters. Unmapping only flags a row IsDeleted, so MappedQuestionCount and the mapping
 * request both skip such rows. Cleanup unregisters messages, detaches event handlers, releases
 * lists and commands, and finally calls base.Cleanup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    /// <summary>
    /// ViewModel for Appraisal System.
    /// </summary>
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        #region Map Questions
        /// <summary>
        /// To Map Questions
        /// </summary>
        private void MapQuestions()
        {
            // QuestionIds keeps only rows not flagged deleted, without duplicates; for AqlIds 5,
            // 5, 7 with the 7 row deleted it sends [5], and it sends null when the list is null or
            // empty.
            CrewMaintenanceStartParameter crewMaintenanceStartParameter = new CrewMaintenanceStartParameter()
            {
                ParentId = ID,
                QuestionIds = QuestionDetailList != null && QuestionDetailList.Any() ? QuestionDetailList.Where(x => !x.IsDeleted).Select(x => x.AqlId)?.Distinct()?.ToList() : null,
                AppraisalTitle = FormDetails?.FormName,
                Version = FormDetails?.Version,
                AfmId = FormDetails?.AfmId
            };
            // Navigation passes the current NavigationContext with the parameter, whose ParentId
            // is the same ID used as the messenger token for the returned selection.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToMapAppraisalQuestionsView(NavigationContext, crewMaintenanceStartParameter);
        }
        #endregion
        #region Un Map Questions
        /// <summary>
        /// To Check if Questions can be UnMapped
        /// </summary>
        private bool CanUnMapQuestions()
        {
            // All three checks are required because UnMapQuestions dereferences SelectedItem once
            // this returns true.
            return QuestionDetailList != null && QuestionDetailList.Any() && QuestionDetailList.SelectedItem != null;
        }
        /// <summary>
        /// To UnMap Questions
        /// </summary>
        private void UnMapQuestions()
        {
            // When nothing is selected, the block is skipped but the count and command states
            // below are still refreshed.
            if (CanUnMapQuestions())
            {
                // The row is flagged rather than removed, so it stays in the collection but is
                // left out of counts and out of QuestionIds on the next MapQuestions.
                QuestionDetailList.SelectedItem.IsDeleted = true;
                // Clearing the selection makes CanUnMapQuestions false until another row is
                // picked, so the same row is not flagged twice by repeated commands.
                QuestionDetailList.SelectedItem = null;
            }
            // Recounts live rows, e.g. 4 rows with 1 flagged gives 3, and a null list gives 0.
            MappedQuestionCount = QuestionDetailList?.Where(x => !x.IsDeleted)?.Count() ?? 0;
            RaiseCommandChanges();
            // Null is passed because RaiseQuestionLibraryCommands ignores its argument; the
            // parameter exists so the method matches the OnSelectedItemChanged handler it is
            // attached to.
            RaiseQuestionLibraryCommands(null);
        }
        #endregion
        
        /// <summary>
        /// Transform from Custom Model to Response Model
        /// </summary>
        private List<QuestionLibraryToMapAppraisalFormsResponse> TransformQuestionLibraryToMap(List<QuestionLibraryToMapAppraisalForm> items)
        {
            // Builds a new response object per input item with every field copied one-to-one, so
            // an empty input yields an empty list.
            List<QuestionLibraryToMapAppraisalFormsResponse> questionLibraryToMap = new List<QuestionLibraryToMapAppraisalFormsResponse>();
            // ForEach needs a non-null list; SetMappedQuestionDetail checks for null before
            // calling.
            items.ForEach(x => questionLibraryToMap.Add(new QuestionLibraryToMapAppraisalFormsResponse()
            {
                AqmId = x.AqmId,
                AfmId = x.AfmId,
                AqlId = x.AqlId,
                ReferenceNumber = x.ReferenceNumber,
                QuestionName = x.QuestionName,
                AalIdAnswerType = x.AalIdAnswerType,
                AnswerType = x.AnswerType,
                Description = x.Description,
                SequenceNumber = x.SequenceNumber,
                IsRequired = x.IsRequired,
                IsCommentRequired = x.IsCommentRequired,
                MappedTemplateCount = x.MappedTemplateCount,
                IsDeleted = x.IsDeleted,
                QalId = x.QalId,
                AnswerName = x.AnswerName
            }));
            return questionLibraryToMap;
        }
        /// <summary>
        /// To map Question Detail Library which are chosen to map from Selection Grid popup
        /// </summary>
        private void SetMappedQuestionDetail(List<QuestionLibraryToMapAppraisalForm> items)
        {
            // A null or empty selection adds nothing, but the count and command refresh below
            // still run.
            if (items != null && items.Any())
            {
                List<QuestionLibraryToMapAppraisalFormsResponse> questionLibraryToMaps = TransformQuestionLibraryToMap(items);
                foreach (QuestionLibraryToMapAppraisalFormsResponse item in questionLibraryToMaps)
                {
                    // Each response is wrapped in a row view model sharing this NavigationContext
                    // and appended after the existing rows.
                    QuestionDetailList.Add(new QuestionLibraryToMapAppraisalFormsResponseViewModel(item, NavigationContext));
                }
            }
            // Counts only rows not flagged deleted, so flagged rows from earlier unmapping are not
            // counted with the new additions.
            MappedQuestionCount = QuestionDetailList?.Where(x => !x.IsDeleted)?.Count() ?? 0;
            RaiseCommandChanges();
        }
        /// <summary>
        /// To Raise QuestionLibrary Commands
        /// </summary>
        private void RaiseQuestionLibraryCommands(QuestionLibraryToMapAppraisalFormsResponseViewModel selectedItem)
        {
            // The null checks skip a command whose field is not assigned, so raising
            // CanExecuteChanged cannot throw here.
            if (_mapQuestionsCommand != null)
            {
                _mapQuestionsCommand.RaiseCanExecuteChanged();
            }
            if (_unMapQuestionsCommand != null)
            {
                _unMapQuestionsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// To Clean Up FormDetails
        /// </summary>
        private void CleanUpFormDetails()
        {
            if (FormDetails != null)
            {
                // The form cleans up its own state before this view model detaches from it.
                FormDetails.Cleanup();
                // Both handlers are removed before the reference is dropped, so the form no longer
                // calls back into this view model.
                FormDetails.PropertyChanged -= OnPropertyChanged;
                FormDetails.SaveExecuted -= FormDetailsSaveExecuted;
                FormDetails = null;
            }
        }
        /// <summary>
        /// To Clean Up SectionsQuestionsList
        /// </summary>
        private void CleanupSeactionsQuestionsList()
        {
            if (SectionsQuestionsList != null)
            {
                SectionsQuestionsList.Cleanup();
                SectionsQuestionsList.OnSelectionChanged -= this.RaiseCommandChanges;
                SectionsQuestionsList = null;
            }
        }
        /// <summary>
        /// To Clean Up SectionsQuestionsTreeDragDropManager
        /// </summary>
        private void CleanUpSectionsQuestionsTreeDragDropManager()
        {
            if (SectionsQuestionsTreeDragDropManager != null)
            {
                // Only a manager that is a BaseViewModel exposes PropertyChanged here; the type
                // check keeps the cast from yielding null for other implementations.
                if (SectionsQuestionsTreeDragDropManager is BaseViewModel)
                {
                    (SectionsQuestionsTreeDragDropManager as BaseViewModel).PropertyChanged -= OnPropertyChanged;
                }
                SectionsQuestionsTreeDragDropManager = null;
            }
        }
        /// <summary>
        /// To Clean Up AppraiserCommentsList
        /// </summary>
        private void CleanUpAppraiserCommentsList()
        {
            if (AppraiserCommentsList != null)
            {
                AppraiserCommentsList.Cleanup();
                AppraiserCommentsList.CollectionChanged -= OnAppraiserCommentsListCollectionChanged;
                AppraiserCommentsList = null;
            }
        }
        /// <summary>
        /// To Clean Up Question Library List
        /// </summary>
        private void CleanupQuestionLibraryList()
        {
            // The backing field is used directly, and OnSelectedItemChanged is detached after
            // Cleanup so RaiseQuestionLibraryCommands is not invoked during teardown.
            if (_questionDetailList != null)
            {
                _questionDetailList.Cleanup();
                _questionDetailList.OnSelectedItemChanged -= RaiseQuestionLibraryCommands;
                _questionDetailList = null;
            }
        }
        #region Clean up

        /// <summary>
        /// To Clean all Resources
        /// </summary>
        public override void Cleanup()
        {
            #region Remove Messenger
            // Each Unregister must use the same message type, token and handler as its
            // registration, or the messenger keeps delivering to this instance.
            Messenger.Default.Unregister<string>(this, "GetAppraisal", GetAppraisal);
            Messenger.Default.Unregister<object>(this, "ClosedAppraisalSystem", OnClosedAppraisalSystem);
            Messenger.Default.Unregister<string>(this, "GetOrSaveAutoAppraisal", OnGetOrSaveAutoAppraisal);
            Messenger.Default.Unregister<SharedData<AppraisalItemSectionsResponse>>(this, "AddEditSection", SectionChanged);
            Messenger.Default.Unregister<AppraisalItemQuestionsResponseViewModel>(this, "AddEditSubSection", SubSectionChanged);
            // This uses the instance ID as the token, so only the selection returned for this form
            // is unregistered.
            Messenger.Default.Unregister<List<QuestionLibraryToMapAppraisalForm>>(this, ID, SetMappedQuestionDetail);
            #endregion Remove Messenger
            #region Data List
            if (ContextMenu != null)
            {
                // ContextMenu, _filledByList and _columnList are only cleared, while
                // CommentTypeList and _categoryList have their own Cleanup called before being
                // dropped.
                this.ContextMenu.Clear();
                this.ContextMenu = null;
            }
            if (_filledByList != null)
            {
                _filledByList.Clear();
                _filledByList = null;
            }
            if (CommentTypeList != null)
            {
                CommentTypeList.Cleanup();
                CommentTypeList = null;
            }
            if (_categoryList != null)
            {
                _categoryList.Cleanup();
                _categoryList = null;
            }
            if (_columnList != null)
            {
                _columnList.Clear();
                _columnList = null;
            }
            #endregion Data List
            #region Tree View
            // The drag-drop manager is released before the tree's item list it works on.
            CleanUpSectionsQuestionsTreeDragDropManager();
            CleanupSeactionsQuestionsList();
            #endregion
            #region Others
            // Comments, form details and the question list are released after the tree, each
            // helper skipping what is already null.
            CleanUpAppraiserCommentsList();
            CleanUpFormDetails();
            CleanupQuestionLibraryList();

            #endregion Others
            #region Commands
            // Dropping the command references lets their delegates, which point back to this
            // instance, be collected with it.
            _submitCommand = null;
            _formPreviewCommand = null;
            _addSectionCommand = null;
            _addSubSectionCommand = null;
            _saveCommand = null;
            _editCommand = null;

            #endregion Commands
            #region Base Cleanup
            // Base cleanup runs last so the derived state above is released while the base class
            // is still intact.
            base.Cleanup();
            #endregion
        }

        #endregion
    }
}
