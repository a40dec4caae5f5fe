/*
 * Drives a dialog that ends a vessel's current management office service and starts a new one with
 * another company, moving the fleet mappings along with it. RefreshAsync reads the navigation
 * parameter to build CurrentService and NewService, sets up a company lookup for manager and
 * service companies, then loads the vessel header and the fleets already mapped to the management.
 * Picking a company starts a cancellable fetch of that company's available fleets into
 * NewFleetList. A change to either service's valid-to date is pushed onto the fleet rows through
 * callbacks. Save asks for confirmation, validates, copies services and fleets into one transfer
 * request, sends it, then notifies the caller and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.EditManagementServices
{
    public class TransferOfficeManagementServiceDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Comes from the navigation parameter and is invoked after a save with
        /// CurrentService.OfficeServiceId.
        /// </summary>
        private Action<object> _onTransferOfficeSave;
        private string _vesselId;
        /// <summary>
        /// Becomes the request's VesselManagementId, is needed for the mapped-fleet lookup and is
        /// the payload of the message sent after saving.
        /// </summary>
        private string _welnerenId;
        /// <summary>
        /// Set on each company selection; GetNewFleets calls the API only when this is not blank.
        /// </summary>
        private string _cmpId;
        /// <summary>
        /// Created once in SetSave and reused, so a second save sends the same request object with
        /// its lists rebuilt.
        /// </summary>
        private TransferManagementOfficeServiceRequestViewModel _request;
        /// <summary>
        /// Only for the new-fleets fetch. It is replaced on every company selection so that the
        /// earlier fetch is cancelled. The mapped-fleet load uses the base class token helpers
        /// instead.
        /// </summary>
        private CancellationTokenSource _newFleetsTokenSource;
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        /// <summary>
        /// Created on first access. CanSave is re-read only when RaiseCommandChanges fires.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region ViewModel Defination
        //Vessel Header

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Definition for the vessel detail section
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get => _companyLookup;
            set => Set(() => CompanyLookup, ref _companyLookup, value);
        }

        private VesselManagementOfficeServiceViewModel _currentService;
        public VesselManagementOfficeServiceViewModel CurrentService
        {
            get { return _currentService; }
            set { Set(() => CurrentService, ref _currentService, value); }
        }

        private VesselManagementOfficeServiceViewModel _newService;
        public VesselManagementOfficeServiceViewModel NewService
        {
            get { return _newService; }
            set { Set(() => NewService, ref _newService, value); }
        }

        private TransferToOfficeManagementFleetCollectionViewModel _mappedFleetList;
        public TransferToOfficeManagementFleetCollectionViewModel MappedFleetList
        {
            get { return _mappedFleetList; }
            set { Set(() => MappedFleetList, ref _mappedFleetList, value); }
        }

        private TransferToOfficeManagementFleetCollectionViewModel _newFleetList;
        public TransferToOfficeManagementFleetCollectionViewModel NewFleetList
        {
            get { return _newFleetList; }
            set { Set(() => NewFleetList, ref _newFleetList, value); }
        }

        private bool _isFleetsVisible;
        /// <summary>
        /// True only when the current office type is FLEET_MANAGER. Validate checks fleet rows only
        /// when this is true.
        /// </summary>
        public bool IsFleetsVisible
        {
            get { return _isFleetsVisible; }
            set { Set(() => IsFleetsVisible, ref _isFleetsVisible, value); }
        }
        #endregion

        #region Constructor
        public TransferOfficeManagementServiceDialogViewModel()
            : base("Transfer Office", "Transfer Office", null)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Parameters must be read first, because the header and the mapped fleet lookups depend on
        /// _vesselId and _welnerenId.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // The lookup is limited to MANAGER and SERVICE companies with full-text search. Its
            // selections go to CompanyLookupSelectionChanged.
            var parameters = new CompanyLookupParameters();

            //Set Company Type Filter
            var companyType = new List<CompanyTypeEnum>() { CompanyTypeEnum.MANAGER, CompanyTypeEnum.SERVICE };
            parameters.CompanyTypes = companyType;
            parameters.IsFullTextSearch = true;

            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, parameters, CompanyLookupSelectionChanged, false);

            await GetVesselHeaderDetails();
            // Mapped fleets load once per instance, so a later refresh keeps the existing rows and
            // their edits.
            if (MappedFleetList == null)
                await GetMappedFleetsDetails();
        }

        public override bool Validate()
        {
            // Each check is combined with &= rather than returning early, so every section runs
            // its own validation even after one has failed. For example, an invalid CurrentService
            // and a valid NewService still give false, but both are validated.
            var isValid = true;

            if (CurrentService != null)
                isValid &= CurrentService.Validate();

            if (NewService != null)
                isValid &= NewService.Validate();

            if (IsFleetsVisible && MappedFleetList != null && MappedFleetList.Any())
                MappedFleetList.ForEach(x => isValid &= x.Validate());

            // Once a new fleet is selected, every row in NewFleetList is validated, not only the
            // selected one.
            if (IsFleetsVisible && NewFleetList != null && NewFleetList.SelectedItem != null)
                NewFleetList.ForEach(x => isValid &= x.Validate());

            return isValid;
        }

        public override void RaiseCommandChanges()
        {
            // Skips the raise when the command was never created, rather than creating it through
            // the property.
            if (_saveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the ids, the callback and both services unset.
            if (parameter is VesselListParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _welnerenId = navigationParameter.WelnerenId;
                _onTransferOfficeSave = navigationParameter.OnSaveAction;
             
                // The cast throws if SharedEntity holds another type. The services are built from
                // GetClone's result, not from the shared entity itself.
                var office = (VesselManagementOfficeService)navigationParameter.SharedEntity;
                VesselManagementOfficeService currentOffice = office.GetClone<VesselManagementOfficeService>();
               
                InitialiseServices(currentOffice);
            }
        }

        private void InitialiseServices(VesselManagementOfficeService currentService)
        {
            if (currentService != null)
            {
                // Only the current service validates its valid-to date. Changing that date runs
                // SetMappedFleetDates.
                CurrentService = new VesselManagementOfficeServiceViewModel(currentService, NavigationContext)
                {
                    IsValidateValidTodate = true,
                    OnValidToDateChange = SetMappedFleetDates
                };

                IsFleetsVisible = _currentService.OfficeTypeId.Equals(EnumsHelper.GetKeyValue(VesselOfficeType.FLEET_MANAGER));

                // NewService is built only once. It takes the current office type and starts on
                // the current service's ValidToDate. It has no company until one is picked in the
                // lookup.
                if (_newService == null)
                {
                    var newService = new VesselManagementOfficeService();
                    newService.OfficeType = _currentService.OfficeType;
                    newService.ValidFromDate = _currentService.ValidToDate;
                    NewService = new VesselManagementOfficeServiceViewModel(newService, NavigationContext)
                    {
                        IsValidateValidTodate = false,
                        OnValidToDateChange = SetNewFleetDates
                    };
                }
            }

        }

        private async Task GetVesselHeaderDetails()
        {
            // The header is created once, while its VesselId is reassigned and its detail reloaded
            // on every refresh.
            if (_vesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

            //Service API
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private bool CanSave()
        {
            // Save is enabled when either service or the mapped fleet list reports unsaved
            // changes.
            return ((CurrentService != null && CurrentService.IsDirty) ||
                    (NewService != null && NewService.IsDirty) ||
                    (MappedFleetList != null && MappedFleetList.IsDirty));
        }

        private void Save()
        {
            // Only an explicit yes continues; a null or false answer ends the flow. If validation
            // fails the dialog stays open. SaveAsync is started but not awaited.
            VMService.DialogService.Confirm("Do you want to Transfer Office?", async confirmFinish =>
            {
                if (confirmFinish.HasValue && confirmFinish.Value)
                {
                    if (Validate())
                    {
                        SetSave();
                        var saveTask = SaveAsync();
                    }
                }
            });
        }

        private void SetSave()
        {
            // The request carries the vessel id, with _welnerenId as the management id.
            if (_request == null) _request = new TransferManagementOfficeServiceRequestViewModel(new TransferManagementOfficeServiceRequest { VesselId = _vesselId, VesselManagementId = _welnerenId }, NavigationContext);

            // Set Details for adding new Ship Management Company Details
            if (_request != null && _request.Entity != null)
            {
                // The lists are replaced on each call, so repeated saves do not pile up earlier
                // entries.
                _request.Entity.OfficeServices = new List<VesselManagementOfficeService>();
                if (CurrentService != null)
                {
                    _request.Entity.OfficeServices.Add(CurrentService.Entity);
                }

                if (NewService != null)
                {
                    _request.Entity.OfficeServices.Add(NewService.Entity);
                }

                // Holds every mapped fleet plus at most one new fleet, the selected item. For
                // example, three mapped rows and a selected new fleet give four entries.
                _request.Entity.MappedFleets = new List<VesselManageFleetDetail>();
                if (MappedFleetList != null && MappedFleetList.Any())
                {
                    foreach (var item in MappedFleetList)
                    {
                        _request.Entity.MappedFleets.Add(item.Entity);
                    }
                }

                if (NewFleetList != null && NewFleetList.SelectedItem != null)
                {
                    _request.Entity.MappedFleets.Add(NewFleetList.SelectedItem.Entity);
                }
            }
        }

        /// <summary>
        /// A cancelled save is swallowed, and the callback, message, dirty reset and close still
        /// run. Any other exception passes the finally, which releases the busy state, but skips
        /// those steps.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
               if(_request != null) 
                await _request.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_onTransferOfficeSave != null && CurrentService != null)
                _onTransferOfficeSave.Invoke(CurrentService.OfficeServiceId);
            // Broadcast on the "ManageFleetToken" token with the management id as content, for any
            // recipient registered for that token.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_welnerenId, "ManageFleetToken");
            ClearIsDirty();
            CloseAfterSave();
        }

        /// <summary>
        /// The current service's end date becomes the new service's start date, every mapped
        /// fleet's end date and every new fleet's start date. For example, if the current service
        /// ends on day D, NewService.ValidFromDate becomes D, each mapped ServiceEndDate becomes D
        /// and each new ServiceStartDate becomes D. Save's enabled state is then re-evaluated.
        /// </summary>
        private void SetMappedFleetDates()
        {
            if (CurrentService != null)
            {
                if (NewService != null)
                    NewService.ValidFromDate = CurrentService.ValidToDate;

                if (MappedFleetList != null)
                    MappedFleetList.ForEach(x => x.ServiceEndDate = CurrentService.ValidToDate);

                if (NewFleetList != null)
                    NewFleetList.ForEach(x => x.ServiceStartDate = CurrentService.ValidToDate);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs only when NewService has a to-date, so clearing that date leaves the new fleets'
        /// end dates as they were.
        /// </summary>
        private void SetNewFleetDates()
        {
            if (NewService != null && NewService.ValidToDate.HasValue && NewFleetList != null)
                NewFleetList.ForEach(x => x.ServiceEndDate = NewService.ValidToDate);
        }

        /// <summary>
        /// A null selection does nothing. Choosing the company of the current service raises a
        /// warning and clears the lookup, leaving NewService's company unchanged. Any other company
        /// becomes the new service company and triggers a fleet fetch. _cmpId is updated in both
        /// cases.
        /// </summary>
        private void CompanyLookupSelectionChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            CompanySearchResponse newCompany = null;
            if (selectedItem != null && selectedItem.Entity != null)
            {
                newCompany = selectedItem.Entity;
                _cmpId = newCompany.CompanyId;
                
                if (newCompany != null && newCompany.CompanyId == CurrentService.ServiceCompany.CompanyId)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Service and company combination already exists.");
                    CompanyLookup.SelectedItem = null;
                }
                else
                {
                    NewService.ServiceCompany = newCompany;

                    // Cancel if any other thread is running
                    _newFleetsTokenSource?.Cancel();
                    _newFleetsTokenSource = new CancellationTokenSource();
                    CancellationToken token = _newFleetsTokenSource.Token;

                    // Get Service Company Vessels Fleets
                    var result = GetNewFleets(token);
                }

            }


        }

        /// <summary>
        /// The old list is cleared and replaced before the API call, so the view shows an empty
        /// list while loading. The company id is read from _cmpId, which holds the latest
        /// selection. Fleets without a FromDate start on NewService.ValidFromDate.
        /// </summary>
        private async Task GetNewFleets(CancellationToken token)
        {
            AddIsBusy();

            if (NewFleetList != null)
            {
                NewFleetList.Clear();
                NewFleetList = null;
            }

            NewFleetList = new TransferToOfficeManagementFleetCollectionViewModel(NavigationContext);
            List<VesselManageFleetDetail> _newFleets = null;
            try
            {
                //Service API
                if (!string.IsNullOrWhiteSpace(_cmpId))
                {
                    _newFleets = await VMService.DataService.VesselServiceCoreAPI.GetAvailableFleetsByCompanyId(_cmpId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_newFleets != null && _newFleets.Any())
            {
                foreach (var fleet in _newFleets)
                {
                    if(fleet != null && !fleet.FromDate.HasValue)
                    {
                        fleet.FromDate = NewService.ValidFromDate;
                    }
                    var newFleetDetails = new VesselManageFleetDetailViewModel(fleet, NavigationContext);
                    NewFleetList.Add(newFleetDetails);
                }
            }
        }

        /// <summary>
        /// Uses the base class cancellation helpers, so any earlier mapped-fleet load is released
        /// before a new token is made. Nothing is fetched unless both the vessel id and the
        /// management id are present.
        /// </summary>
        private async Task GetMappedFleetsDetails()
        {
            AddIsBusy();

            // Cancel if any other thread is running
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            MappedFleetList = new TransferToOfficeManagementFleetCollectionViewModel(NavigationContext);
            List<VesselManageFleetDetail> mappedFleets = null;
            try
            {
                //Service API
                if (!string.IsNullOrWhiteSpace(_welnerenId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    mappedFleets = await VMService.DataService.VesselServiceCoreAPI.GetMappedFleetsForManagement(new GetMappedFleetsForManagementRequest { VesId = _vesselId, WelnerenId = _welnerenId }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (mappedFleets != null && mappedFleets.Any())
            {
                foreach (var fleet in mappedFleets)
                {
                    if (fleet != null)
                    {
                        // Only missing dates are filled. A fleet with a FromDate and no ToDate
                        // keeps its FromDate and takes CurrentService.ValidToDate as its end.
                        fleet.FromDate = fleet.FromDate.HasValue ? fleet.FromDate : CurrentService.ValidFromDate;
                        fleet.ToDate = fleet.ToDate.HasValue ? fleet.ToDate : CurrentService.ValidToDate;
                    }
                    // Every mapped row requires a to-date, because these mappings end with the
                    // transfer.
                    var fleetDetails = new VesselManageFleetDetailViewModel(fleet, NavigationContext) { IsToDateMandatory = true };
                    MappedFleetList.Add(fleetDetails);
                }
            }
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Cleans up each child view model and clears the backing fields directly, so no property
        /// change notifications are raised. Any pending new-fleet fetch is cancelled and the
        /// command is dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_currentService != null)
            {
                _currentService.Cleanup();
                _currentService = null;
            }

            if (_newService != null)
            {
                _newService.Cleanup();
                _newService = null;
            }

            if (_mappedFleetList != null)
            {
                _mappedFleetList.Cleanup();
                _mappedFleetList = null;
            }

            if (_newFleetList != null)
            {
                _newFleetList.Cleanup();
                _newFleetList = null;
            }

            _newFleetsTokenSource?.Cancel();
            _newFleetsTokenSource = null;

            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }

    /// <summary>
    /// Editable collection of fleet rows. The dialog fills it with Add rather than through a
    /// refresh.
    /// </summary>
    public class TransferToOfficeManagementFleetCollectionViewModel : BaseEditableCollection<VesselManageFleetDetailViewModel>
    {
        public TransferToOfficeManagementFleetCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
                : base(context)
        {
        }
        public override Task RefreshItems(CancellationToken token)
        {
            // Returns an already completed task, so a refresh of this collection loads nothing and
            // leaves the rows added by the dialog as they are.
            return Task.FromResult<object>(null);
        }
    }
}
