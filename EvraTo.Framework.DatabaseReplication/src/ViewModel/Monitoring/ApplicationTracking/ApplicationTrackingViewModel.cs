/*
 * Drives the application tracking screen, which pairs a search form with a paged result list.
 * Initialise creates the search request and watches its changes so SearchCommand is enabled only
 * while a criterion is filled; RefreshAsync builds a new result list and loads the application
 * type lookup. Search hands the form's entity to the list and reloads it, while Clear empties the
 * form without touching the results. Outside design mode the result list stays null until
 * RefreshAsync has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using System.Threading;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;





namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ApplicationTracking
{
    public class ApplicationTrackingViewModel : BaseNavigationViewModel
    {

        #region | Properties | 

         private EvraTo.Framework.DatabaseReplication.Data.ApplicationTrackingCollectionViewModel _applicationTrackingList;
        public EvraTo.Framework.DatabaseReplication.Data.ApplicationTrackingCollectionViewModel ApplicationTrackingList
        {
            get => _applicationTrackingList;
            set => Set(() => ApplicationTrackingList, ref _applicationTrackingList, value);
        }

        /// <summary>
        /// Search form bound to the view; its Entity becomes the filter for the result list.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.ApplicationTrackerRequestViewModel _searchRequest;
        public EvraTo.Framework.Common.Module.ViewModelBase.ApplicationTrackerRequestViewModel SearchRequest
        {
            get => _searchRequest;
            set => Set(() => SearchRequest, ref _searchRequest, value);
        }

        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _applicationTypeList;
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ApplicationTypeList
        {
            get => _applicationTypeList;
            set => Set(() => ApplicationTypeList, ref _applicationTypeList, value);
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Created on first access, with CanSearch deciding whether it can run.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        #endregion | Properties | 

        #region | Constructor | 

        public ApplicationTrackingViewModel()
            : base("Application Tracking", "Application Tracking", new ResourceIcon("ApplicationTrackingGeometry"))
        {
            // In design mode the screen gets a design-time navigation context and one sample row.
            if (IsInDesignMode)
            {
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                ApplicationTrackingList = new EvraTo.Framework.DatabaseReplication.Data.ApplicationTrackingCollectionViewModel(NavigationContext);
                ApplicationTrackingList.Add(new ApplicationTrackerDetailViewModel(new EvraTo.Contracts.Custom.Replication.ApplicationTrackerDetail() { ApplicationTrackerId = 1, ApplicationType = "Test", Date = DateTime.Today, Description = "Test", RunId = 1 }, NavigationContext));
            }
        }

        #endregion | Constructor | 

        #region | Method | 

        protected override void Initialise()
        {
            // This subscription is matched by the unsubscribe in Cleanup.
            SearchRequest = new ApplicationTrackerRequestViewModel(NavigationContext, false);
            SearchRequest.PropertyChanged += SearchRequest_PropertyChanged;
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A fresh collection is created on each refresh, so a filter stored in the previous
            // list is not carried over.
            ApplicationTrackingList = new EvraTo.Framework.DatabaseReplication.Data.ApplicationTrackingCollectionViewModel(NavigationContext);

            await GetApplicationTypes();
        }

        public override void RaiseCommandChanges()
        {
            // Re-evaluates CanSearch so the Search command follows the current form contents.
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion | Method | 

        #region | Private Method | 

        private async Task GetApplicationTypes()
        {
            // The current cancellation token is released before a new one is created, and only the
            // new one is passed to the lookup call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

           var request = new LookupTableDataRequest { StatusId = 3 };

           AddIsBusy();

            try
            {
               // If the call is cancelled, ApplicationTypeList keeps its previous value; the busy
               // flag is cleared either way.
               ApplicationTypeList = await VMService.DataService.ReplicationCoreAPI.GetLookupTableData(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

        }

        private void SearchRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            // Every property change on the form re-checks whether Search can run.
            RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            // At least one criterion must be set, and IsOnlyServiceExecution counts only when
            // true. For example, a form with only FromDate set enables Search, while one with only
            // IsOnlyServiceExecution set to false does not.
            return SearchRequest != null &&
                  (!string.IsNullOrWhiteSpace(SearchRequest.ApplicationTypeId) ||
                   !string.IsNullOrWhiteSpace(SearchRequest.Description) ||
                   SearchRequest.FromDate.HasValue ||
                   SearchRequest.ToDate.HasValue ||
                   (SearchRequest.IsOnlyServiceExecution.HasValue && SearchRequest.IsOnlyServiceExecution.Value == true) ||
                   SearchRequest.RunId.HasValue);
        }

        private void Search()
        {
            // Before RefreshAsync or after Cleanup the list or the form is null, and the search is
            // skipped.
            if (ApplicationTrackingList != null && SearchRequest != null)
            {
                ApplicationTrackingList.SetRequestParameter(SearchRequest.Entity);
                ApplicationTrackingList.Refresh();
            }
        }

        private void Clear()
        {
            if (_searchRequest != null)
            {
                // The chained assignments null Description and ApplicationTypeId, then both dates;
                // SearchRequest and _searchRequest refer to the same object here.
                _searchRequest.Description = SearchRequest.ApplicationTypeId = null;
                _searchRequest.ToDate = _searchRequest.FromDate = null;
                _searchRequest.IsOnlyServiceExecution = null;
                _searchRequest.RunId = null;

                // Raises a change notification for the SearchRequest property after its fields
                // have been reset.
                RaisePropertyChanged(() => SearchRequest);
            }
        }

        public override void Cleanup()
        {
            if (SearchRequest != null)
            {
                // The handler is detached before the form is cleaned up and released, so later
                // form changes no longer call RaiseCommandChanges on this screen.
                SearchRequest.PropertyChanged -= SearchRequest_PropertyChanged;
                SearchRequest.Cleanup();

                SearchRequest = null;
            }

            if (ApplicationTrackingList != null)
            {
                ApplicationTrackingList.Cleanup();
                ApplicationTrackingList = null;
            }

            if (ApplicationTypeList != null)
            {
                ApplicationTypeList.Clear();
                ApplicationTypeList = null;
            }

            // Both commands are dropped; reading the properties again would create new instances.
            _searchCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }

        #endregion | Private Method | 
    }
}
