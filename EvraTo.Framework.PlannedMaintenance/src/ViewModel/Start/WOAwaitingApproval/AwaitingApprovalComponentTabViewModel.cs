/*
 * Lists a vessel's component change requests in a tab and opens the chosen one for review. Three
 * bool filters drive loading: setting one true clears the other two and starts GetPendingRequests.
 * That method turns the flags into a request, fetches the list under a fresh cancellation token
 * and replaces Requests with a new collection. A true bool message sent with the tab's ID also
 * reloads the list. Changing SelectedRequest re-evaluates ViewCommand, and Cleanup unregisters the
 * message and releases the list and selection.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Setting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval
{
    /// <summary>
    /// Tab listing component change requests for a vessel, filtered as pending, all or history;
    /// exactly one filter is meant to be on at a time.
    /// </summary>
    public class AwaitingApprovalComponentTabViewModel : TabItemViewModel
    {
        #region Variables

        /// <summary>
        /// Set only by the main constructor and sent unchanged in every request; the design-time
        /// constructor leaves it null.
        /// </summary>
        private string _vesselId;
        private bool _isRequested;
        private bool _isAll;
        private bool _isHistory;
        #endregion

        #region Properties
        public bool IsRequested
        {
            get => _isRequested;
            set
            {

                if (Set(() => IsRequested, ref _isRequested, value))
                {

                    if (IsRequested)
                    {
                        // Turning one filter on clears the other two. Their setters do nothing
                        // when turned off, so only this setter starts a load.
                        IsHistory = IsAll = false;
                       // The task is not awaited, so the setter returns before the data arrives.
                       var refreshTask = GetPendingRequests();
                    }
                }

            }
        }

        public bool IsAll
        {
            get => _isAll;
            set
            {

                if (Set(() => IsAll, ref _isAll, value))
                {

                    if (IsAll)
                    {
                        // Clearing the other two filters goes through their setters, which raise
                        // change notifications but start no load because the new value is false.
                        IsRequested = IsHistory = false;
                        var refreshTask = GetPendingRequests();
                    }
                }

            }
        }

        public bool IsHistory
        {
            get => _isHistory;
            set
            {

                if (Set(() => IsHistory, ref _isHistory, value))
                {

                    if (IsHistory)
                    {
                        IsRequested = IsAll = false;
                        var refreshTask = GetPendingRequests();
                    }
                }

            }
        }

        private SpecialisedObservableCollection<PendingComponentResponseViewModel> _requests;
        public SpecialisedObservableCollection<PendingComponentResponseViewModel> Requests
        {
            get => _requests;
            set
            {
                // Each load assigns a whole new collection rather than changing items, so bindings
                // pick up the new instance through this notification.
                Set(() => Requests, ref _requests, value);
            }
        }

        private PendingComponentResponseViewModel _selectedRequest;
        public PendingComponentResponseViewModel SelectedRequest
        {
            get => _selectedRequest;
            set
            {
                if (Set(() => SelectedRequest, ref _selectedRequest, value))
                {
                    OnSelectedRequestChanged();
                }
            }
        }
        #endregion

        #region Command

        private RelayCommand _viewCommand;

        public RelayCommand ViewCommand
        {
            // Created on first access; RaiseCommandChanges skips the refresh while the field is
            // still null.
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView)); }
        }

        #endregion

        #region Constructor

        public AwaitingApprovalComponentTabViewModel(INavigationContext context, string vesselId) : base(context, "COMPONENT REQUEST", false)
        {
            // The token is this tab's ID, so only messages addressed to this instance arrive;
            // RefreshList then ignores false values.
            Messenger.Default.Register<bool>(this, ID, RefreshList);
            _vesselId = vesselId;
        }

        /// <summary>
        /// Design-time constructor; no vessel id is set, so any request built here carries a null
        /// VesselId.
        /// </summary>
        public AwaitingApprovalComponentTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "COMPONENT REQUEST", false)
        {
            if (base.IsInDesignMode)
            {

            }
        }
        #endregion

        #region Method

        protected override void OnSelected()
        {
            // Selecting the tab always resets to the "all" filter. If "all" is already set, Set
            // reports no change and the list is not reloaded.
            IsAll = true;
          
            base.OnSelected();
        }

        /// <summary>
        /// Only a true message triggers a reload.
        /// </summary>
        private void RefreshList(bool refreshRequested)
        {
            if (refreshRequested)
            {
                var refreshTask = GetPendingRequests();
            }
        }

        private async Task GetPendingRequests()
        {
            AddIsBusy();

            List<PendingComponentResponse> componentRequest = null;

            var request = GetRequestParameter();

            // Cancels a load still running from an earlier filter change, so only the newest
            // request holds a live token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (request != null)
                {
                    componentRequest = await VMService.DataService.VesselServiceCoreAPI.GetPendingComponentRequestList(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // The busy count is decremented whether the call succeeds, is cancelled or throws.
                RemoveIsBusy();
            }

            // A null result (for example after cancellation) and an empty result both produce an
            // empty collection, so Requests is not null after a load. For example, three responses
            // become three wrapped view models in one new collection.
            if (componentRequest != null && componentRequest.Any())
            {
                Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(NavigationContext, componentRequest.Select(req => new PendingComponentResponseViewModel(req, NavigationContext)));             
            }
            else
            {
                Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(NavigationContext);
            }
        }


        private void OnSelectedRequestChanged()
        {
            // Selection is the only input to CanView, so each change must re-query the command's
            // enabled state.
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (_viewCommand != null)
            {
                _viewCommand.RaiseCanExecuteChanged();
            }
        }


        /// <summary>
        /// "All" is sent as neither pending nor history; the server tells the three filters apart
        /// by these two flags.
        /// </summary>
        private PendingComponentRequest GetRequestParameter()
        {
            // For example, with IsRequested on the request sends pending true and history false.
            // With IsHistory on it sends false and true, and with IsAll on it sends false and
            // false.
            return new PendingComponentRequest()
            {
                IsPendingRequest = IsRequested,
                IsHistoryRequest  = IsHistory,
                VesselId=_vesselId
            };
        }

        #region View

        private bool CanView()
        {
            // Reads the field directly; its result is refreshed whenever SelectedRequest changes
            // through RaiseCommandChanges.
            return _selectedRequest != null;
        }

        private void View()
        {
            // A request without a VprId opens the add/edit component screen; one with a VprId
            // opens the process-request dialog.
            if (_selectedRequest != null && string.IsNullOrWhiteSpace(_selectedRequest.VprId) )
            {
               // Passes this tab's ID and a vessel menu item built from the selected request's own
               // vessel fields, not from _vesselId.
               VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _selectedRequest.ComponentId, null, GetSelectedVessel(), null,true,false,true,null,false);
            }
            else if(_selectedRequest!=null && !string.IsNullOrWhiteSpace(_selectedRequest.VprId))
            {
                // IsInViewMode follows the base class's IsVesselView, so the dialog's mode depends
                // on where the tab is hosted.
                var  navParam = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
                    {
                        ComponentId = _selectedRequest.ComponentId,
                        RequestId = _selectedRequest.VprId,
                        VesselId = _selectedRequest.VesselId,
                        IsInViewMode= IsVesselView
                    };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdateComponentProcessRequestDialog(NavigationContext,navParam);              
            }
        }

        private UserMenuItem GetSelectedVessel()
        {
            // Returns null when nothing is selected; View only calls this after checking for a
            // selection.
            if (_selectedRequest != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = _selectedRequest.VesselName,
                    Identifier = _selectedRequest.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }
            return null;
        }
        #endregion

        public override void Cleanup()
        {
            // Unregisters from the messenger so this tab stops receiving refresh messages after
            // cleanup.
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);

            // Works on the fields rather than the properties, so no change notifications or
            // command refreshes fire during teardown.
            if (_requests != null)
            {
                _requests.Cleanup();
                _requests = null;
            }

            if (_selectedRequest != null)
            {
                _selectedRequest.Cleanup();
                _selectedRequest = null;
            }

            // Dropping the command means a later access to ViewCommand would build a fresh one.
            _viewCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
