/*
 * Drives a screen that adds, edits or shows one question-library entry together with the list of
 * answer types it can use. RefreshAsync first reads the navigation parameter, which sets the ids,
 * the view mode and the title. It then loads the question and the answer-type lookup side by side
 * under one fresh cancellation token while the screen is marked busy. The save button is enabled
 * only while the loaded question is dirty, and the question object does the validating and saving
 * itself. When it reports a successful save, a message keyed by the parent id is sent and the
 * screen closes.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
    public partial class AddEditQuestionViewModel : BaseNavigationViewModel
    {
        #region definition

        /// <summary>
        /// Used as the Messenger token when a save succeeds, so only listeners registered under
        /// this parent id get the message.
        /// </summary>
        string _parentId;
        string _questionId;
        string _vlkIdSource;

        QuestionLibraryResponseViewModel _question;
        List<InspectionMaintainerAttributeDetailViewModel> _questionAnswerTypes;

        /// <summary>
        /// Set only by ExtractParameters; IsViewMode has no setter, so that method raises the
        /// change notification itself.
        /// </summary>
        bool _isViewMode;
        #endregion

        #region properties

        public QuestionLibraryResponseViewModel Question
        {
            get
            {
                return _question;
            }
            set
            {
                Set(() => Question, ref _question, value);
            }
        }

        public List<InspectionMaintainerAttributeDetailViewModel> QuestionAnswerTypes
        {
            get
            {
                return _questionAnswerTypes;
            }
            set
            {
                Set(() => QuestionAnswerTypes, ref _questionAnswerTypes, value);
            }
        }

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
        }
        #endregion

        #region commands
        RelayCommand _saveQuestionCommand;
        #endregion

        public RelayCommand SaveQuestionCommand
        {
            get
            {
                // Built on first access; Cleanup nulls the field, so a later access builds a new
                // command.
                return _saveQuestionCommand ?? (_saveQuestionCommand = new RelayCommand(SaveQuestion, CanSaveQuestion));
            }
        }

        #region constructor
        public AddEditQuestionViewModel() : base("Add Question", "Add Question", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region methods
        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loaders, because both read _questionId and _vlkIdSource, which
            // this call sets.
            ExtractParameters(parameter);
            AddIsBusy();

            // The token of any earlier refresh is released before a new one is created, and both
            // loaders share the new token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Each loader catches its own OperationCanceledException, so a cancelled refresh
                // still finishes with Question and QuestionAnswerTypes set to their empty
                // defaults.
                await Task.WhenAll(new List<Task>
                {
                    GetQuestionDetails(cancelToken), GetAnswerTypes(cancelToken)
                });
            }
            finally
            {
                // The busy mark is removed even if a loader throws something other than a
                // cancellation.
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveQuestionCommand != null)
            {
                SaveQuestionCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Close()
        {
            base.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                // The dirty state is also cleared up the parent chain, so closing leaves no
                // ancestor flagged dirty.
                ClearParentNavigationContextDirty(NavigationContext.ParentNavigationContext);
            }
            base.Close();
        }

        private void ExtractParameters(object parameter)
        {
            // A null or differently typed parameter changes nothing, so ids and view mode from an
            // earlier refresh are kept.
            var _parameter = parameter as InspectionMaintainerNavigationParameter;
            if (_parameter != null)
            {
                _parentId = _parameter.ParentId;
                _questionId = _parameter.QuestionId;
                _isViewMode = _parameter.IsViewMode;
                _vlkIdSource =_parameter.VlkIdSource;
                RaisePropertyChanged(() => IsViewMode);
                if (IsViewMode)
                {
                    Title = "View Question Detail";
                }
                else
                {
                    // For example, a blank _questionId gives "Add Question" and any other value
                    // gives "Edit Question".
                    Title = (string.IsNullOrWhiteSpace(_questionId) ? "Add Question" : "Edit Question");
                }
            }
        }

        private async Task GetQuestionDetails(CancellationToken cancelToken)
        {
            QuestionLibraryResponse detail = null;
            try
            {
                // With no id the service is not called, detail stays null and a blank question is
                // created below.
                if (!string.IsNullOrWhiteSpace(_questionId))
                {
                    detail = await VMService.DataService.MaintainerService.GetQuestionById(_questionId, cancelToken);
                }
            }
            catch(OperationCanceledException)
            {
            }

            // A missing id, a cancelled call or a null result all lead to the blank question.
            if (detail != null)
            {
                detail.VlkIdSource = _vlkIdSource;
                Question = new QuestionLibraryResponseViewModel(NavigationContext, detail, true, true);
            }
            else
            {
                Question = new QuestionLibraryResponseViewModel(NavigationContext);
            }
            // Applied in both branches, so a new blank question also carries the source value.
            Question.VlkIdSource = _vlkIdSource;
            Question.PropertyChanged += Question_PropertyChanged;
            Question.SaveExecuted += Question_SaveExecuted;
        }

        /// <summary>
        /// Any change of the question re-evaluates the commands that follow its dirty state.
        /// </summary>
        private void Question_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void Question_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {

            // A null argument or a false result leaves the screen open.
            if (eventArgs != null && eventArgs.Data == true)
            {
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
        }

        private async Task GetAnswerTypes(CancellationToken cancelToken)
        {
            List<InspectionMaintainerAttributeDetail> questionAnswerType = null;

            // Only the AnswerType lookup is requested.
            var lookupCodes = new List<InspectionMaintainerAttribute>()
            {
                InspectionMaintainerAttribute.AnswerType
            };
            try
            {
                questionAnswerType = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled or empty fetch yields an empty list rather than null for the bindings.
            if (questionAnswerType != null)
            {
                QuestionAnswerTypes = new List<InspectionMaintainerAttributeDetailViewModel>(questionAnswerType.Select(x =>
                       new InspectionMaintainerAttributeDetailViewModel(x, NavigationContext)));

            }
            else
            {
                QuestionAnswerTypes = new List<InspectionMaintainerAttributeDetailViewModel>();
            }
        }

        private bool CanSaveQuestion()
        {
            // Re-evaluated whenever any Question property changes, through
            // Question_PropertyChanged.
            return Question != null && Question.IsDirty;
        }

        private void SaveQuestion()
        {
            if (Question != null && Question.Validate())
            {
                // Run without awaiting; closing happens in Question_SaveExecuted once the question
                // raises SaveExecuted, not here.
                _ = SaveQuestionAsync();
            }
            
        }

        private async Task SaveQuestionAsync()
        {
            AddIsBusy();
            try
            {
                await Question.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void ClearParentNavigationContextDirty(INavigationContext navigationContext)
        {
            // Each pass clears this context and recurses into its parent, then the loop re-tests
            // IsDirty. For example, with a dirty parent, a dirty grandparent and a clean
            // great-grandparent, the parent and the grandparent are cleared and the climb stops at
            // the clean one, even if contexts above it are dirty.
            while (navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }
        }

        /// <summary>
        /// The question is cleaned up before the reference is dropped, and the command is nulled so
        /// nothing keeps it alive.
        /// </summary>
        public override void Cleanup()
        {
            if (Question != null)
            {
                Question.Cleanup();
                Question = null;
            }
            _saveQuestionCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
