/*
 * Drives a wizard step that ends a vessel's current office management service and starts a new one
 * with another company. The constructor takes the current service and seeds a new service that
 * starts the day after the current one ends. Picking a company in the lookup starts a cancellable
 * load of the fleets that company offers. Selecting the step for the first time loads the fleets
 * already mapped to the current management, and later edits to the current end date push new dates
 * into both fleet lists. Validate checks both services and, when fleets are shown, the fleets;
 * GoNext then writes services and fleets into the shared request entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.EditManagementServices
{
    public class VesselManagementNewOfficeDetailsWizardViewModel : WizardStepViewModel<TransferManagementOfficeServiceRequestViewModel>
    {
        /// <summary>
        /// Filled from SharedData; together with _welnerenId it is required before
        /// GetMappedFleetsDetails will call the service.
        /// </summary>
        private string _vesselId;
        private string _welnerenId;
        /// <summary>
        /// Id of the most recently picked company, read by GetNewFleets as the key for the
        /// available-fleets request.
        /// </summary>
        private string _cmpId;
        /// <summary>
        /// Copied into the CoyId of every non-null fleet offered for the new company.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Owned by this step and separate from the base class's current token, so a new company
        /// pick cancels only the offered-fleet load and leaves the mapped-fleet load running.
        /// </summary>
        private CancellationTokenSource _newFleetsTokenSource;

        #region Properties
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }

        private VesselManagementOfficeServiceViewModel _currentService;
        public VesselManagementOfficeServiceViewModel CurrentService
        {
            get { return _currentService; }
            set
            {
                Set(() => CurrentService, ref _currentService, value);
            }
        }
        private VesselManagementOfficeServiceViewModel _newService;
        public VesselManagementOfficeServiceViewModel NewService
        {
            get { return _newService; }
            set
            {
                Set(() => NewService, ref _newService, value);
            }
        }
        private TransferToOfficeManagementFleetCollectionViewModel _mappedFleetList;
        public TransferToOfficeManagementFleetCollectionViewModel MappedFleetList
        {
            get { return _mappedFleetList; }
            set
            {
                Set(() => MappedFleetList, ref _mappedFleetList, value);
            }
        }
        private TransferToOfficeManagementFleetCollectionViewModel _newFleetList;
        public TransferToOfficeManagementFleetCollectionViewModel NewFleetList
        {
            get { return _newFleetList; }
            set
            {
                Set(() => NewFleetList, ref _newFleetList, value);
            }
        }
        /// <summary>
        /// True only when the current service's office type matches the management office type key;
        /// Validate checks fleets only while it is true.
        /// </summary>
        private bool _isFleetsVisible;
        public bool IsFleetsVisible
        {
            get { return _isFleetsVisible; }
            set
            {
                Set(() => IsFleetsVisible, ref _isFleetsVisible, value);
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The underscored parameters hide the fields of the same names, so inside this body
        /// _currentService and _vesselHeaderDetail are the arguments, and the fields are filled
        /// through the properties. A null current service leaves NewService null, which makes
        /// CanGoNext return false.
        /// </summary>
        public VesselManagementNewOfficeDetailsWizardViewModel(INavigationContext navigationContext, VesselHeaderDetailViewModel _vesselHeaderDetail, TransferManagementOfficeServiceRequestViewModel sharedObject, Action raiseCommandChanges, VesselManagementOfficeServiceViewModel _currentService, string coyId) : base(navigationContext, "New Office Details", raiseCommandChanges, sharedObject)
        {
            VesselHeaderDetail = _vesselHeaderDetail;
            _coyId = coyId;
            if (_currentService != null)
            {
                CurrentService = _currentService;
                _welnerenId = _currentService.VesselManagementId;
                if(_currentService.OfficeTypeId.Equals(EnumsHelper.GetKeyValue(VesselOfficeType.ManagementOfficeType)))
                {
                    IsFleetsVisible = true;
                }

                // Every later change to the current service's end date re-runs
                // SetMappedFleetDates, keeping the new service and both fleet lists in line with
                // it.
                CurrentService.OnValidToDateChange = SetMappedFleetDates;
                // The new service starts one day after the current one ends, e.g. a ValidToDate of
                // 31 March gives a ValidFromDate of 1 April; a missing ValidToDate gives a null
                // start.
                NewService = new VesselManagementOfficeServiceViewModel(new VesselManagementOfficeService
                {
                    OfficeType = _currentService.OfficeType,
                    ValidFromDate = _currentService.ValidToDate?.AddDays(1),
                }, navigationContext, false);
                NewService.IsValidateValidTodate = false;
            }

            // SharedData can be null, e.g. from the design-time constructor, leaving _vesselId
            // unset so no mapped fleets are requested.
            if(SharedData!=null)
            {
                _vesselId = SharedData.VesselId;
            }

            CompanyLookupParameters parameters = new CompanyLookupParameters();
            // Only office and group companies can be offered as the new service company.
            parameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Office, CompanyTypeEnum.Group };
            parameters.IsFullTextSearch = true;
            this.CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, parameters, CompanyLookupSelectionChanged);
        }

        public VesselManagementNewOfficeDetailsWizardViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "New Office Details", null, null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion
        #region Overrides

        /// <summary>
        /// The load is started without being awaited. Because GetMappedFleetsDetails assigns
        /// MappedFleetList before its request, later selections do not reload, even if that first
        /// load was cancelled or returned nothing.
        /// </summary>
        protected override void OnSelected()
        {
            if(MappedFleetList==null)
            {
                var task = GetMappedFleetsDetails();
            }
            base.OnSelected();
        }
        /// <summary>
        /// Dirty flags are cleared on each collection and on each of its items; the two services
        /// are cleared only when both exist.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.ClearIsDirty();
            }
            if (CurrentService != null && NewService != null)
            {
                CurrentService.ClearIsDirty();
                NewService.ClearIsDirty();
            }
            if (this.MappedFleetList != null)
            {
                MappedFleetList.ClearIsDirty();
                if (MappedFleetList.Any())
                {
                    MappedFleetList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
            if (this.NewFleetList != null)
            {
                NewFleetList.ClearIsDirty();
                if (NewFleetList.Any())
                {
                    NewFleetList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            base.ClearStepIsDirty();
        }
        /// <summary>
        /// Depends only on SharedData and both services being present, not on Validate, so the step
        /// can advance while its fields are still invalid.
        /// </summary>
        public override bool CanGoNext()

        {
            bool canGoNext = true;
            if (SharedData!=null)
            {
                if (CurrentService != null && NewService != null)
                {
                    return canGoNext;
                }
                else
                {
                    return !canGoNext;
                }
            }
            else
            {
                return !canGoNext;
            }
        }
        public override bool Validate()
        {
            bool isValid = true;
            if (CurrentService != null)
            {
                // Validate is called before the && so that every check runs and shows its errors,
                // even after an earlier one has failed.
                isValid = CurrentService.Validate() && isValid;
            }
            if (NewService != null)
            {
                isValid = NewService.Validate() && isValid;
            }
            if(IsFleetsVisible && MappedFleetList!=null && MappedFleetList.Any())
            {
                MappedFleetList.ToList().ForEach(x =>
                {
                    isValid = x.Validate() && isValid;
                });
            }
            // Of the offered fleets, only the one the user selected is validated; the others are
            // not part of the request.
            if(IsFleetsVisible && NewFleetList!=null && NewFleetList.SelectedItem!=null)
            {
                isValid = NewFleetList.SelectedItem.Validate() && isValid;
            }
            return isValid;
        }

        public override void GoNext()
        {
            if (SharedData!=null && SharedData.Entity!=null)
            {
                // The lists are rebuilt on each call, so going back and forward again does not add
                // duplicates; the current service is added first, then the new one.
                SharedData.Entity.OfficeServices = new List<VesselManagementOfficeService>();
                if (CurrentService != null)
                {
                    SharedData.Entity.OfficeServices.Add(CurrentService.Entity);
                }
                if (NewService != null)
                {
                    SharedData.Entity.OfficeServices.Add(NewService.Entity);
                }
                SharedData.Entity.MappedFleets = new List<VesselManageFleetDetail>();
                if(MappedFleetList!=null && MappedFleetList.Any())
                {
                    foreach(VesselManageFleetDetailViewModel fleet in MappedFleetList)
                    {
                        SharedData.Entity.MappedFleets.Add(fleet.Entity);
                    }
                }
                if(NewFleetList!=null && NewFleetList.SelectedItem!=null)
                {
                    SharedData.Entity.MappedFleets.Add(NewFleetList.SelectedItem.Entity);
                }
            }
            base.GoNext();
        }

        #endregion
        #region Functions
        /// <summary>
        /// A null selection or a selection without an entity changes nothing, so the new service
        /// keeps the company it already had.
        /// </summary>
        private void CompanyLookupSelectionChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            CompanySearchResponse company = null;
            if (selectedItem != null && selectedItem.Entity != null)
            {
                company = selectedItem.Entity;
                _cmpId = company.CompanyId;
                // The new service must use a different company from the current one; the same
                // company raises a warning and clears the lookup, leaving NewService unchanged.
                if (company != null && company.CompanyId == CurrentService.ServiceCompany.CompanyId)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Service and company combination already exists."); ;
                    CompanyLookup.SelectedItem = null;
                }
                else
                {
                    NewService.ServiceCompany = company;
                    // Cancels an earlier load of offered fleets before starting another. The
                    // mapped fleet load uses the current token and is left running.
                    if (_newFleetsTokenSource != null)
                    {
                        _newFleetsTokenSource.Cancel();
                    }
                    _newFleetsTokenSource = new CancellationTokenSource();
                    var task = GetNewFleets(_newFleetsTokenSource.Token);

                }

            }
        }

        /// <summary>
        /// Runs through OnValidToDateChange. If the current end date becomes 30 June, the new
        /// service and every offered fleet start on 1 July, and every mapped fleet ends on 30 June.
        /// It does nothing while the current end date is empty.
        /// </summary>
        private void SetMappedFleetDates()
        {
            if (_currentService == null || !_currentService.ValidToDate.HasValue)
            {
                return;
            }
            if (NewService != null)
            {
                NewService.ValidFromDate = CurrentService.ValidToDate.Value.AddDays(1);

            }
            if (_mappedFleetList != null && _mappedFleetList.Any())
            {
                foreach (var item in _mappedFleetList)
                {
                    item.ToDate = CurrentService.ValidToDate;
                }
            }
            if (_newFleetList != null && _newFleetList.Any())
            {
                foreach (var item in _newFleetList)
                {
                    item.FromDate = CurrentService.ValidToDate.Value.AddDays(1);
                }
            }
        }
        /// <summary>
        /// The collection is replaced before the request, so any previously selected offered fleet
        /// is dropped as soon as another company is picked. The busy count is raised here and
        /// lowered in finally, whatever the outcome.
        /// </summary>
        private async Task GetNewFleets(CancellationToken token)
        {
            AddIsBusy();
            if (NewFleetList != null)
            {
                this.NewFleetList.Clear();
                NewFleetList = null;
            }

            NewFleetList = new TransferToOfficeManagementFleetCollectionViewModel(this.NavigationContext);
            List<VesselManageFleetDetail> _newFleets = null;
            try
            {
                if(!string.IsNullOrWhiteSpace(_cmpId))
                {
                    // With no company id no request is made, and the list stays empty.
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
                foreach (VesselManageFleetDetail fleet in _newFleets)
                {
                    // A fleet without its own start date takes the new service's start date; a
                    // date that is already set is kept.
                    if (fleet != null && !fleet.FromDate.HasValue)
                    {
                        fleet.FromDate = NewService.ValidFromDate;
                    }
                    if (fleet != null)
                    {
                        fleet.CoyId = _coyId;
                    }
                    VesselManageFleetDetailViewModel newFleetDetails = new VesselManageFleetDetailViewModel(fleet, this.NavigationContext, false);
                    NewFleetList.Add(newFleetDetails);
                }
            }

        }

        /// <summary>
        /// Releases any earlier current token and creates a fresh one, so a repeated call cancels
        /// the previous mapped-fleet load.
        /// </summary>
        private async Task GetMappedFleetsDetails()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Assigned before the await, so the view shows an empty list while loading, and
            // OnSelected treats the load as already started.
            MappedFleetList = new TransferToOfficeManagementFleetCollectionViewModel(this.NavigationContext);
            List<VesselManageFleetDetail> mappedFleets = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_welnerenId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    mappedFleets = await VMService.DataService.VesselServiceCoreAPI.GetMappedFleetsForManagement(new GetMappedFleetsForManagementRequest
                    {
                        VesId = _vesselId,
                        WelnerenId = _welnerenId
                    }, token);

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
                        // Missing dates fall back to the current service's period, e.g. a fleet
                        // with no dates gets the current service's valid-from and valid-to dates.
                        fleet.FromDate = fleet.FromDate.HasValue ? fleet.FromDate : CurrentService.ValidFromDate;
                        fleet.ToDate = fleet.ToDate.HasValue ? fleet.ToDate : CurrentService.ValidToDate;
                    }
                    // Each mapped fleet is given an end date as a requirement, since the transfer
                    // ends its mapping along with the current service.
                    VesselManageFleetDetailViewModel fleetDetails = new VesselManageFleetDetailViewModel(fleet, this.NavigationContext, false) { IsToDateMandatory = true, };
                    MappedFleetList.Add(fleetDetails);
                }
            }
        }
        #endregion
        #region Cleaup
        /// <summary>
        /// The services are only released, not cleaned up; the header, the fleet lists and the
        /// lookup are cleaned up and then released.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
            }
            if (CurrentService != null)
            {
                CurrentService = null;
            }
            if (NewService != null)
            {
                NewService = null;
            }
            if (MappedFleetList != null)
            {
                MappedFleetList.Cleanup();
                MappedFleetList = null;
            }
            if (NewFleetList != null)
            {
                NewFleetList.Cleanup();
                NewFleetList = null;
            }
            if (CompanyLookup != null)
            {
                CompanyLookup.Cleanup();
                CompanyLookup = null;
            }
            // Cancels any offered-fleet load still running before disposing the token source,
            // since this step owns it.
            if (_newFleetsTokenSource != null)
            {
                _newFleetsTokenSource.Cancel();
                _newFleetsTokenSource.Dispose();
                _newFleetsTokenSource = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
