/*
 * Shows one selected vessel management record. It copies the record's services into a bindable
 * collection of item view models and loads the vessel's office service history into a second
 * collection in the background. The constructor takes the vessel id from the selected detail,
 * builds the services list synchronously, then starts the history load without awaiting it. A
 * command opens the historic services view for the same vessel and management id. Cleanup releases
 * both collections and the selected detail, and drops the cached command.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using System.Collections.Generic;

using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementServiceDetailsViewModel : BaseViewModel
    {
        private VesselManagementDetailViewModel _selectedVesselManagementDetail;
        private string _vesselId;
        private SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel> _vesselServices;        
        private SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel> _historyList;
        private RelayCommand _viewServiceHistoryCommand;

        public SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel> VesselServices
        {
            get => _vesselServices;
            set => Set(() => VesselServices, ref _vesselServices, value);
        }

        public SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel> HistoryList
        {
            get => _historyList;
            set => Set(() => HistoryList, ref _historyList, value);
        }

        public RelayCommand ViewServiceHistoryCommand 
        {
            get
            {
                // The command is created on first read and cached. Cleanup nulls the field, so a
                // read after Cleanup builds a new command.
                return this._viewServiceHistoryCommand ?? (this._viewServiceHistoryCommand = new RelayCommand(new Action(this.ViewServiceHistory)));
            }
        }

        public ManagementServiceDetailsViewModel(INavigationContext navigationContext, VesselManagementDetailViewModel selectedVesselManagementDetail) :base(navigationContext)
        {
            _selectedVesselManagementDetail = selectedVesselManagementDetail;

            if (_selectedVesselManagementDetail != null)
            {
                _vesselId = _selectedVesselManagementDetail.VesselId;
            }

            // Services are filled before the history load starts.
            ExtractServices();

            // The task is not awaited, so HistoryList may still be null when the constructor
            // returns. If GetRequest returns null, no await is reached, so HistoryList is set to
            // an empty collection before the constructor returns.
            var getHistory = GetVesselManagementServiceHistory();
        }

        private void ExtractServices()
        {
            // Cleanup nulls any existing collection, so InitialiseVesselServices always creates a
            // fresh one through the property setter and raises change notification.
            CleanupVesselServices();
            InitialiseVesselServices();

            // A null anywhere in this chain, or an empty Services list, leaves the new collection
            // empty.
            if (_vesselServices != null && _selectedVesselManagementDetail != null 
                && _selectedVesselManagementDetail.Entity != null && _selectedVesselManagementDetail.Entity.Services != null 
                && _selectedVesselManagementDetail.Entity.Services.Any())
            {
                // Each service is wrapped in an item view model that shares this
                // NavigationContext.
                VesselServices.AddRange(_selectedVesselManagementDetail.Entity.Services.Select(x => new VesselOfficeServiceDetailViewModel(x, NavigationContext)).ToList()); 
            }
        }

        private void InitialiseVesselServices()
        {
            if (_vesselServices == null)
            {
                VesselServices = new SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel>(NavigationContext);
            }
        }

        private void ViewServiceHistory()
        {
            // WelnerenId may be null when no detail was selected; navigation still runs with only the
            // vessel id.
            var parameter = new VesselListParameter()
            {
                VesselId = _vesselId,
                WelnerenId = _selectedVesselManagementDetail?.VesselManagementId
            };

            VMService.ModuleNavigationService.Vessel.NavigateToViewHistoricServices(NavigationContext, parameter);
        }

        private VesselManagementOfficeHistoryRequest GetRequest()
        {
            // A request is built only when a detail exists and both ids are non-blank. Otherwise
            // null is returned, and the history load skips the data call.
            if (_selectedVesselManagementDetail != null && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_selectedVesselManagementDetail.VesselManagementId))
            {
                // Asks only for office services and excludes the three listed event types from the
                // results.
                return new VesselManagementOfficeHistoryRequest()
                {
                    VesselId = _vesselId,
                    WelnerenId = _selectedVesselManagementDetail.VesselManagementId,
                    VlkIdServiceType = EnumsHelper.GetKeyValue(ManagementHistoryServiceType.Office),
                    EventTypeIdsToExclude = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(ManagementServiceHistoryEventType.NewServices),
                        EnumsHelper.GetKeyValue(ManagementServiceHistoryEventType.ServicesRenewal),
                        EnumsHelper.GetKeyValue(ManagementServiceHistoryEventType.VesselManagement)
                    }
                };
            }

            return null;
        }

        private async Task GetVesselManagementServiceHistory()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count drops whether the
            // call returns, is cancelled or throws.
            AddIsBusy();

            var request = GetRequest();
            List<VesselManagementOfficeHistoryResponse> result = null;

            // The current token is released before a new one is created, so this call gets its own
            // token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.SSMarineAPI.GetVesselManagementOfficeHistory(request, token);
                }
            }
            catch(OperationCanceledException)
            {
                // Request cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call, a skipped request or an empty reply all leave result null or
            // empty, and HistoryList becomes an empty collection. For example, a blank vessel id
            // gives a null request, a null result and an empty list.
            if (result != null && result.Any())
            {
                // Each response row is wrapped in its own item view model.
                HistoryList = new SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel>(NavigationContext, result.Select(x => new VesselManagementOfficeHistoryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                HistoryList = new SpecialisedObservableCollection<VesselManagementOfficeHistoryResponseViewModel>(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (_vesselServices != null)
            {
                // Each owned resource is cleaned up and then nulled, so repeated Cleanup calls
                // skip work already done.
                _vesselServices.Cleanup();
                _vesselServices = null;
            }

            if (_viewServiceHistoryCommand != null)
            {
                // The command is only dropped here and has no cleanup of its own.
                _viewServiceHistoryCommand = null;
            }

            if (_selectedVesselManagementDetail != null)
            {
                // The detail passed to the constructor is cleaned up here, so the caller's
                // instance is affected too.
                _selectedVesselManagementDetail.Cleanup();
                _selectedVesselManagementDetail = null;
            }

            if (_historyList != null)
            {
                _historyList.Cleanup();
                _historyList = null;
            }

            // Base cleanup runs last, after this view model has released its own state.
            base.Cleanup();
        }

        private void CleanupVesselServices()
        {
            // Used by ExtractServices so that rebuilding the services never reuses the old
            // collection.
            if (_vesselServices != null)
            {
                _vesselServices.Cleanup();
                _vesselServices = null;
            }
        }
    }
}
