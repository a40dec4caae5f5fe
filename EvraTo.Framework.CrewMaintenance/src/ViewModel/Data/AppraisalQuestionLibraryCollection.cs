using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Filters;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Top-level list of appraisal questions, filtered by the criteria held in QuestionRequest.
    /// Adding and editing happen in a separate view.
    /// </summary>
    public class AppraisalQuestionLibraryCollection : BaseEntityCollection<AppraisalQuestionLibraryViewModel>
    {
        /// <summary>
        /// This stays false until the criteria change for the first time, and from then on it never
        /// goes back to false.
        /// </summary>
        bool _isSearchEnabled;
        private AppraisalQuestionLibraryRequestViewModel _questionRequest;
        private RelayCommand _searchQuestionCommand;

        public AppraisalQuestionLibraryRequestViewModel QuestionRequest
        {
            get { return _questionRequest; }
            set { Set(() => QuestionRequest, ref _questionRequest, value); }
        }

        public RelayCommand SearchQuestionCommand
        {
            get { return _searchQuestionCommand ?? (_searchQuestionCommand = new RelayCommand(SearchQuestion, CanSearchQuestion)); }
        }

        public AppraisalQuestionLibraryCollection(INavigationContext navigationContext) : base(navigationContext)
        {
            // Hook up events
            Messenger.Default.Register<bool>(this, ID, RefreshListing);

            // Any property change on the criteria turns on the Search command.
            QuestionRequest = new AppraisalQuestionLibraryRequestViewModel(NavigationContext, false);
            QuestionRequest.PropertyChanged += RaiseSearchCommandChanges;
        }

        /// <summary>
        /// Parameterless constructor for design-time
        /// </summary>
        public AppraisalQuestionLibraryCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        /// <summary>
        /// Overload the refresh method to populate the collection
        /// </summary>
        /// <param name="token">The cancellation token</param>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();

            // The previous token is released and a new one created, so the service call uses
            // cancelToken and the token passed in is not used.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            // Perform a refresh
            List<AppraisalQuestionLibrary> questions = null;

            try
            {
                // With no request entity, no query is made and the list stays empty.
                if (QuestionRequest != null && QuestionRequest.Entity != null)
                {
                    questions = await VMService.DataService.MaintainerService.GetAppraisalQuestionLibraryDetail(QuestionRequest.Entity, cancelToken);
                }
            }
            catch(OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (questions != null && questions.Any())
            {
               AddRange(questions.Select(x => new AppraisalQuestionLibraryViewModel(x, NavigationContext)));
            }
        }


        protected override bool CanAdd()
        {
            return base.CanAdd();
        }

        /// <summary>
        /// Action the add method
        /// </summary>
        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditAppraisalQuestionView(NavigationContext, ID, null, false);
        }

        protected override bool CanEdit()
        {
            return base.CanEdit();
        }

        /// <summary>
        /// Action the edit method
        /// </summary>
        /// <param name="item">The selected entity being edited</param>
        protected override void ExecuteEdit(AppraisalQuestionLibraryViewModel item)
        {
            // The AqlId is passed even when it is blank. The answer list's edit guard has no
            // counterpart here.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditAppraisalQuestionView(NavigationContext, ID, SelectedItem.AqlId, false);
        }

        protected override bool CanDelete()
        {
            return base.CanDelete();
        }

        /// <summary>
        /// Action the delete method
        /// </summary>
        /// <param name="item">The selected entity being deleted</param>
        protected override async Task ExecuteDelete(AppraisalQuestionLibraryViewModel item)
        {
            // The handler is attached again on every delete.
            SelectedItem.DeleteExecuted += SelectedItem_DeleteExecuted;

            AddIsBusy();

            try
            {
                await SelectedItem.Delete();
            }
            finally
            {
                RemoveIsBusy();
            }

            // Refresh the collection to ensure no added entities are included
            Refresh();
        }

        /// <summary>
        /// Raise CommandChanges events
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Calling the getter creates the command if needed, so this check is always true.
            if (SearchQuestionCommand != null)
            {
                SearchQuestionCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialises the context menu
        /// </summary>
        /// <returns>The context menu</returns>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            // The context menu offers Edit and Delete only, with no Add entry.
            return new List<MenuItem> { 
                new MenuItem {Label = "Edit", Command = EditCommand, Icon = new Common.Model.Icons.ResourceIcon("EditGeometry"), EllipseSize = 15 },
                new MenuItem {Label = "Delete", Command = DeleteCommand, Icon = new Common.Model.Icons.ResourceIcon("DeleteGeometry"), EllipseSize = 16 }
            };
        }

        /// <summary>
        /// Refreshes the question listing
        /// </summary>
        /// <param name="refresh">The flag used to refresh</param>
        private void RefreshListing(bool refresh)
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // Dirty flags are cleared even when refresh is false. Unlike the answer list, the
            // parent context is not cleared here.
            if (refresh)
            {
                // Refresh the question collection
                Refresh();
            }
        }

        /// <summary>
        /// Action the result of the deletion
        /// </summary>
        /// <param name="sender">The instigating view model</param>
        /// <param name="eventArgs">The event arguments</param>
        private void SelectedItem_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                RefreshListing(eventArgs.Data);
            }
        }

        /// <summary>
        /// Validate search input
        /// </summary>
        /// <returns>True/false</returns>
        private bool CanSearchQuestion()
        {
            return _isSearchEnabled;
        }

        /// <summary>
        /// Search the current question listing
        /// </summary>
        private void SearchQuestion()
        {
            Refresh();
        }

        /// <summary>
        /// Raise search command invoke requirements
        /// </summary>
        /// <param name="sender">The instigating object</param>
        /// <param name="e">The invoked event</param>
        private void RaiseSearchCommandChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The flag is set on any property change, including one that leaves the criteria
            // empty.
            _isSearchEnabled = true;

            RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup method to release resources
        /// </summary>
        public override void Cleanup()
        {
            if (_questionRequest != null)
            {
                _questionRequest.Cleanup();

                _questionRequest = null;
            }

            // The command is dropped and is rebuilt lazily if it is read again after Cleanup.
            _searchQuestionCommand = null;

            base.Cleanup();
        }
    }
}
