/*
 * Drives a screen for adding, editing or viewing one appraisal question. RefreshAsync first reads
 * the id and mode from a parameter dictionary. It then loads the question by id, or creates a
 * blank one, and wraps it in an AppraisalQuestionLibraryViewModel whose change and save events
 * this class listens to. The save command is enabled while the wrapped question is dirty.
 * Executing it validates the question and calls its Save. When the question reports a successful
 * save, a message keyed by the parent id is sent and the screen closes. Close clears dirty flags
 * on this view model and up the chain of navigation contexts.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Helper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    public class AddEditAppraisalQuestionViewModel : BaseNavigationViewModel
    {
        #region Variables
        private string _parentId;

        private string _questionId;

        private AppraisalQuestionLibraryViewModel _question;
        private bool _isViewMode;

        //Commands
        private RelayCommand _saveQuestionCommand;

        #endregion

        #region Public Properties
        public AppraisalQuestionLibraryViewModel Question
        {
            get
            { return _question; }
            set
            {
                Set(() => Question, ref _question, value);
            }
        }

        public bool IsViewMode
        {
            get
            { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        #endregion 

        #region View Model Builder/ Commands

        /// <summary>
        /// Created lazily on first access. Whether it can run is re-evaluated whenever
        /// RaiseCommandChanges fires, which happens on each property change of Question.
        /// </summary>
        public RelayCommand SaveQuestionCommand { get { return _saveQuestionCommand ?? (_saveQuestionCommand = new RelayCommand(SaveQuestion, CanSaveQuestion)); } }
        public AddEditAppraisalQuestionViewModel()
            : base("Add Question", "Add Question")
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before loading, because GetQuestionDetails reads the _questionId set here.
            ExtractParameters(parameter);

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This load gets a fresh token, created after the current one is released.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {

                // Only one task is awaited. The busy count is lowered in finally, even if loading
                // throws something other than a cancellation.
                await Task.WhenAll(new Task[] { GetQuestionDetails(cancelToken) });
            }
            finally
            {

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
            // All dirty flags are cleared before base.Close runs: this view model's, its own
            // context's and those of dirty ancestors.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(NavigationContext.ParentNavigationContext);
            }
            base.Close();
        }

        #endregion

        #region Private/Protected Methods

        private void ExtractParameters(object parameter)
        {
            // A dictionary must contain all three keys, or the indexer throws. IsViewMode must
            // hold a boxed bool, or the cast throws. Any other parameter type leaves the fields
            // from an earlier refresh unchanged.
            if (parameter is Dictionary<string, object> parameters)
            {
                _parentId = parameters["ParentId"] as string;
                _questionId = parameters["QuestionListId"] as string;
                IsViewMode = (bool)parameters["IsViewMode"];
                // View mode wins over the id. For example, IsViewMode false with QuestionListId ""
                // gives "Add Question", and false with a non-blank id gives "Edit Question".
                Title = IsViewMode ? "View Question Detail" : string.IsNullOrWhiteSpace(_questionId) ? "Add Question" : "Edit Question";
            }
        }

        private void ClearParentNavigationContextDirty(INavigationContext navigationContext)
        {
            // The loop re-checks the same context after clearing it, and the recursion walks to
            // the parent. Clearing stops at the first context that is not dirty. In the chain A
            // dirty, B clean, C dirty, A is cleared, the walk stops at B, and C stays dirty.
            while (navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();

                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }
        }

        private async Task GetQuestionDetails(CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.Maintainer.AppraisalQuestionLibrary detail = null;
            try
            {
                // A blank id means add mode, so no service call is made.
                if (!string.IsNullOrWhiteSpace(_questionId))
                {
                    detail = await VMService.DataService
                                            .MaintainerService
                                            .GetAppraisalQuestionLibraryForEdit(_questionId, cancelToken);

                }
            }
            catch (OperationCanceledException)
            { }

            // No id, a cancelled load or a null service result all lead to a new empty contract,
            // so Question is never null after this method.
            if (detail != null)
            {
                Question = new AppraisalQuestionLibraryViewModel(NavigationContext, detail, true, true);
            }
            else
            {
                detail = new EvraTo.Contracts.Custom.Maintainer.AppraisalQuestionLibrary();
                Question = new AppraisalQuestionLibraryViewModel(NavigationContext, detail, true, true);
            }

            // The handlers attach to the Question instance just created by this refresh.
            Question.PropertyChanged += Question_PropertyChanged;
            Question.SaveExecuted += Question_SaveExecuted;
        }

        private void Question_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        private void Question_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // The parent is notified and the screen closed only when the save reports true. The
            // message carries true and uses _parentId as its Messenger token, so only recipients
            // registered with that token receive it.
            if (eventArgs != null)
            {
                if (eventArgs.Data)
                {
                    Messenger.Default.Send(true, _parentId);
                    CloseAfterSave();
                }
            }
        }

        #endregion

        #region Command Implementation
        private bool CanSaveQuestion()
        {
            // The button stays disabled until a question exists and has unsaved changes.
            return Question != null && Question.IsDirty;
        }

        private void SaveQuestion()
        {
            // Nothing is saved when validation fails. When it passes, the save task is started but
            // not awaited, and the result arrives through the SaveExecuted event instead.
            if (Question != null && Question.Validate())
            {
                var task = SaveQuestionAsync();
            }
        }

        #endregion

        #region Different saving Implementation
        private async Task SaveQuestionAsync()
        {
            // The busy indicator covers the whole save and is lowered even if Save throws.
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

        #endregion

        /// <summary>
        /// The wrapped question is cleaned up before the reference is dropped, and the command is
        /// discarded so that a later access would create it again.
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
    }
}
