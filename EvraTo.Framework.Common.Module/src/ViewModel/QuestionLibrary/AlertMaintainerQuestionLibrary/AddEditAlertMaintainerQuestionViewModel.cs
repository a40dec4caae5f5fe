/*
 * Backs a screen that adds, edits or only views one question of the alert question library.
 * RefreshAsync first reads the navigation parameter to get the ids, the view mode and the title.
 * It then loads the question and the answer-type lookup at the same time, under one new
 * cancellation token, while the screen shows busy. The question view model saves itself: this
 * class listens to its property changes to re-check the save command, and to its SaveExecuted
 * event to message the parent and close. Close clears the dirty flag on this view, its navigation
 * context and each dirty ancestor context.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary.AlertMaintainerQuestionLibrary
{
    public partial class AddEditAlertMaintainerQuestionViewModel : BaseNavigationViewModel
    {
        #region Private fields
        /// <summary>
        /// Used as the messenger token, so only listeners registered under this parent id receive
        /// the saved notification.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Empty or whitespace means add mode, and no question is fetched.
        /// </summary>
        private string _questionId;
        /// <summary>
        /// Copied onto both the loaded entity and the question view model, so a blank new question
        /// carries it too.
        /// </summary>
        private string _vlkIdSource;
        private QuestionLibraryResponseViewModel _question;
        private List<InspectionMaintainerAttributeDetailViewModel> _questionAnswerTypes;
        /// <summary>
        /// Has no public setter; it is set only from the navigation parameter.
        /// </summary>
        private bool _isViewMode;
        private RelayCommand _saveQuestionCommand;
        #endregion

        #region Public properties
        public QuestionLibraryResponseViewModel Question { get { return _question; } set { Set(() => Question, ref _question, value); } }
        public List<InspectionMaintainerAttributeDetailViewModel> QuestionAnswerTypes { get { return _questionAnswerTypes; } set { Set(() => QuestionAnswerTypes, ref _questionAnswerTypes, value); } }
        public bool IsViewMode { get { return _isViewMode; } }
        /// <summary>
        /// Created lazily on first read; whether it can run is decided by CanSaveQuestion.
        /// </summary>
        public RelayCommand SaveQuestionCommand { get { return _saveQuestionCommand ?? (_saveQuestionCommand = new RelayCommand(SaveQuestion, CanSaveQuestion)); } }
        #endregion

        #region Constructor
        public AddEditAlertMaintainerQuestionViewModel()
            : base("Add Question", "Add Question")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Public methods
        public async override Task RefreshAsync(object parameter)
        {
            // Must run before the loads, because GetQuestionDetails reads _questionId set here.
            ExtractParameters(parameter);

            AddIsBusy();
            // The earlier token is released and a new one is made; both loads below share it.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The two loads write to separate properties, so they can run side by side, and
                // the busy state lasts until both finish.
                await Task.WhenAll(
                    GetQuestionDetails(cancelToken),
                    GetAnswerTypes(cancelToken)
                );
            }
            finally
            {
                // In finally, so the busy state is undone even when a load throws.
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
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(NavigationContext.ParentNavigationContext);
            }

            base.Close();
        }
        #endregion

        #region Private methods
        private void ExtractParameters(object parameter)
        {
            var param = parameter as InspectionMaintainerNavigationParameter;
            if (param != null)
            {
                _parentId = param.ParentId;
                _questionId = param.QuestionId;
                // IsViewMode has no setter that raises the change, so it is raised here by hand.
                _isViewMode = param.IsViewMode;
                _vlkIdSource = param.VlkIdSource;

                RaisePropertyChanged(() => IsViewMode);

                if (IsViewMode)
                {
                    Title = "View Question Detail";
                }
                else
                {
                    // For example, a null question id gives "Add Question" and an id of "Q1" gives
                    // "Edit Question".
                    Title = string.IsNullOrWhiteSpace(_questionId) ? "Add Question" : "Edit Question";
                }
            }
        }

        private async Task GetQuestionDetails(System.Threading.CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.Maintainer.QuestionLibraryResponse detail = null;
            try
            {
                // In add mode the service is not called and detail stays null, so a blank question
                // is built below.
                if (!string.IsNullOrWhiteSpace(_questionId))
                {
                    detail = await VMService.DataService.MaintainerService.GetQuestionById(_questionId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
           
            // A cancelled fetch is swallowed and leaves detail null, so a blank question is built
            // then as well.
            if (detail != null)
            {
                detail.VlkIdSource = _vlkIdSource;
                Question = new QuestionLibraryResponseViewModel(NavigationContext, detail, true, true);
            }
            else
            {
                Question = new QuestionLibraryResponseViewModel(NavigationContext);
            }

            Question.VlkIdSource = _vlkIdSource;

            // Each new question is hooked here, so any edit re-checks the save command.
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
            // Only a successful save (Data true) notifies the parent and closes; after a failed
            // save the screen stays open.
            if (eventArgs != null && eventArgs.Data)
            {
                Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
        }

        private async Task GetAnswerTypes(System.Threading.CancellationToken cancelToken)
        {

            List<EvraTo.Contracts.Custom.Maintainer.InspectionMaintainerAttributeDetail> questionAnswerType = null;
            
            List<InspectionMaintainerAttribute> lookupCodes = new List<InspectionMaintainerAttribute>()
            { InspectionMaintainerAttribute.AlertMaintainerQuestionLibrary };

            try
            {
                questionAnswerType = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (questionAnswerType != null)
            {
                QuestionAnswerTypes = new List<InspectionMaintainerAttributeDetailViewModel>(questionAnswerType.Select(x => new InspectionMaintainerAttributeDetailViewModel(x, this.NavigationContext)));
            }
            else
            {
                // A null result, such as after a cancel, gives an empty list rather than null.
                QuestionAnswerTypes = new List<InspectionMaintainerAttributeDetailViewModel>();
            }
        }

        private bool CanSaveQuestion()
        {
            // Re-checked on every question property change through Question_PropertyChanged and
            // RaiseCommandChanges.
            return Question != null && Question.IsDirty;
        }

        private void SaveQuestion()
        {
            // An invalid question is not saved.
            if (Question != null && Question.Validate())
            {
#pragma warning disable CS4014
                // Not awaited; the result comes back through Question_SaveExecuted and not through
                // this task.
                SaveQuestionAsync();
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

        /// <summary>
        /// Walks up the parent chain, clearing each dirty context. It stops at the first context
        /// that is null or not dirty, so ancestors above a clean one are left as they are.
        /// </summary>
        private void ClearParentNavigationContextDirty(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            while (navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (Question != null)
            {
                Question.Cleanup();
                // Setting the property raises a change so that bindings release the old question.
                Question = null;
            }
            _saveQuestionCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
