/*
 * Drives a dialog for one vessel that shows three tabs: activities awaiting confirmation, vessel
 * reports pending verification, and port-call alerts pending acknowledgement. RefreshAsync takes
 * the vessel id and a save callback from a VoyageListParameter. It loads control permissions and
 * the module list first. It then runs four loads in parallel: the IMO attribute lookup, the
 * future-port-call check, the office-fetch flag and the vessel header. Only after both stages does
 * it build the three collections from the fields those loads set. The collections call back into
 * OnRefreshComplete and RefreshDetails, and Close asks for confirmation while unverified reports
 * remain.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.Digital_Verification;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public partial class AwaitingVesselVerificationDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// IMO attribute lookup filled by GetPosAttributeLookup and handed to the pending-reports
        /// collection; null if that load was cancelled.
        /// </summary>
        private List<Lookup> _attributes;
        #region Properties

        /// <summary>
        /// Caller's OnSaveAction from the refresh parameter; RefreshDetails invokes it after
        /// reloading both pending lists.
        /// </summary>
        private Action _refreshEventVerificationTab;
        private string _vesselId = null;
        private bool _isFromVoyage;
        /// <summary>
        /// Per-vessel flag set by CheckCanFetchLatestDigitalVerificationDataFromOffice; stays false
        /// unless the vessel attribute resolves to true.
        /// </summary>
        private bool _canFetchLatestVerificationDataFromOffice;

        /// <summary>
        /// Control permissions for "VoyageReporting", passed unchanged to both verification
        /// collections; null when the fetch was cancelled.
        /// </summary>
        private List<ControlPermission> _permissions = null;
        /// <summary>
        /// Module list; the collections receive true only when it contains a module named exactly
        /// "VoyageReporting", and false while it is null.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList = null;

        /// <summary>
        /// True when no future confirmed port call was found; OnRefreshComplete can clear it later
        /// once confirmation activities exist.
        /// </summary>
        private bool _setNoFuturePortCallAlert;
        public bool SetNoFuturePortCallAlert
        {
            get { return _setNoFuturePortCallAlert; }
            set { Set(() => SetNoFuturePortCallAlert, ref _setNoFuturePortCallAlert, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VoyageDigitalVerificationVesselEntityCollection _pendingVesselReports;
        public VoyageDigitalVerificationVesselEntityCollection PendingVesselReports
        {
            get { return _pendingVesselReports; }
            set { Set(() => PendingVesselReports, ref _pendingVesselReports, value); }
        }

        private VoyActivityDetailsEntityCollection _pendingConfirmationActivities;
        public VoyActivityDetailsEntityCollection PendingConfirmationActivities
        {
            get { return _pendingConfirmationActivities; }
            set { Set(() => PendingConfirmationActivities, ref _pendingConfirmationActivities, value); }
        }

        /// <summary>
        /// Tab flags: the dialog opens on the awaiting-confirmation tab, and each tab command sets
        /// its own flag and clears the other two.
        /// </summary>
        private bool _isAwaitingConfirmationSelected = true;
        public bool IsAwaitingConfirmationSelected
        {
            get { return _isAwaitingConfirmationSelected; }
            set { Set(() => IsAwaitingConfirmationSelected, ref _isAwaitingConfirmationSelected, value); }
        }

        private bool _isSidePanelOpen = true;

        public bool IsSidePanelOpen
        {
            get { return _isSidePanelOpen; }
            set { Set(() => IsSidePanelOpen, ref _isSidePanelOpen, value); }
        }

        private PortCallPendingAlertDetailCollection _pendingAcknowledgementActivities;
        public PortCallPendingAlertDetailCollection PendingAcknowledgementActivities
        {
            get { return _pendingAcknowledgementActivities; }
            set { Set(() => PendingAcknowledgementActivities, ref _pendingAcknowledgementActivities, value); }
        }

        private bool _isPendingVerificationSelected = false;
        public bool IsPendingVerificationSelected
        {
            get { return _isPendingVerificationSelected; }
            set { Set(() => IsPendingVerificationSelected, ref _isPendingVerificationSelected, value); }
        }

        private bool _isPendingAcknowledgementSelected = false;
        public bool IsPendingAcknowledgementSelected
        {
            get { return _isPendingAcknowledgementSelected; }
            set { Set(() => IsPendingAcknowledgementSelected, ref _isPendingAcknowledgementSelected, value); }
        }

        private RelayCommand _awaitingConfirmationCommand;
        /// <summary>
        /// Commands are created lazily on first access and then reused.
        /// </summary>
        public RelayCommand AwaitingConfirmationCommand { get { return _awaitingConfirmationCommand ?? (_awaitingConfirmationCommand = new RelayCommand(AwaitingConfirmation)); } }
        private RelayCommand _pendingVerificationCommand;
        public RelayCommand PendingVerificationCommand { get { return _pendingVerificationCommand ?? (_pendingVerificationCommand = new RelayCommand(PendingVerification)); } }
        private RelayCommand _pendingAcknowledgementCommand;
        public RelayCommand PendingAcknowledgementCommand { get { return _pendingAcknowledgementCommand ?? (_pendingAcknowledgementCommand = new RelayCommand(PendingAcknowledgement)); } }

        #endregion

        #region Constructors

        public AwaitingVesselVerificationDialogViewModel()
            : base("Awaiting Vessel Approval", "Awaiting Vessel Approval", new ResourceIcon("AccountMaintenanceGeometry"))
        {

        }

        #endregion

        #region Methods

        #region Refresh

        /// <summary>
        /// A null parameter makes this a no-op; otherwise the parameter is expected to be a
        /// VoyageListParameter.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                VoyageListParameter param = parameter as VoyageListParameter;

                _vesselId = param.VesselId;
                _refreshEventVerificationTab = param.OnSaveAction;
                _isFromVoyage = param.IsFromVoyage;
                ReleaseCurrentCancelationToken();
                // The token obtained here is passed to every load below that accepts one.
                CancellationToken token = GetCurrentCancellationToken();

                // Busy count is raised for the whole load and released in finally; some loaders
                // also add and remove their own busy count.
                AddIsBusy();

                try
                {
                    // First stage: permissions and modules, which are read only when the
                    // collections are built after both stages finish.
                    await Task.WhenAll(
                        GetPermissionsAsync(token),
                        GetModulePermissionList());

                    // Second stage: four independent loads run concurrently; GetVesselHeaderDetail
                    // takes no token, so cancellation does not stop it.
                    await Task.WhenAll(
                        GetPosAttributeLookup(token),
                        CheckForFutureConfirmedPortCallExists(token),
                        CheckCanFetchLatestDigitalVerificationDataFromOffice(token),
                        GetVesselHeaderDetail(_vesselId));
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // Reached after the loads complete or are cancelled, so fields may still hold null
                // or false defaults; any other exception leaves through finally and no collections
                // are built.
                PendingConfirmationActivities = new VoyActivityDetailsEntityCollection(NavigationContext, _vesselId, _isFromVoyage, OnRefreshComplete, _permissions,
                    _moduleList != null && _moduleList.Any(x => x.ModuleName == "VoyageReporting"));
                // OnRefreshComplete is this collection's completion callback, which can turn the
                // no-future-port-call alert off.
                PendingConfirmationActivities.Refresh();

                // RefreshDetails lets the reports collection reload both pending lists and the
                // caller's tab after a change.
                PendingVesselReports = new VoyageDigitalVerificationVesselEntityCollection(NavigationContext, _vesselId, _attributes, RefreshDetails, _canFetchLatestVerificationDataFromOffice, param.VerificationResponseEntity, _permissions,
                    _moduleList != null && _moduleList.Any(x => x.ModuleName == "VoyageReporting"));
                PendingVesselReports.Refresh();

                PendingAcknowledgementActivities = new PortCallPendingAlertDetailCollection(NavigationContext, _vesselId, null);
                PendingAcknowledgementActivities.Refresh();
            }
        }

        /// <summary>
        /// Runs after the future-port-call check has already finished, so it can override that
        /// result, but only towards false; it never sets the alert back on.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (PendingConfirmationActivities != null && PendingConfirmationActivities.Any())
            {
                SetNoFuturePortCallAlert = false;
            }
        }

        /// <summary>
        /// With reports still pending, the dialog closes only on an explicit true answer; false or
        /// null keeps it open.
        /// </summary>
        public override void Close()
        {
            if (PendingVesselReports != null && PendingVesselReports.Any())
            {
                string message = "Close without verifying Reports? Verify reports at any time from the Event Verification tab.";
                VMService.DialogService.Confirm(message, (res) =>
                {
                    if (res == true)
                    {
                        base.Close();
                    }
                });
            }
            else
            {
                base.Close();
            }
        }

        /// <summary>
        /// The dialog cannot close while any busy count is held.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Takes no token; on cancellation _moduleList is left as it was, which may be the list
        /// from an earlier refresh.
        /// </summary>
        private async Task GetModulePermissionList()
        {
            AddIsBusy();
            try
            {
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetPermissionsAsync(CancellationToken token)
        {
            // Reset first so a cancelled fetch leaves null instead of permissions from an earlier
            // refresh.
            _permissions = null;
            try
            {
                _permissions = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("VoyageReporting", token);
            }
            catch (OperationCanceledException)
            { }
        }

        private void PendingVerification()
        {
            IsAwaitingConfirmationSelected = false;
            IsPendingAcknowledgementSelected = false;
            IsPendingVerificationSelected = true;
        }

        private void AwaitingConfirmation()
        {
            IsAwaitingConfirmationSelected = true;
            IsPendingAcknowledgementSelected = false;
            IsPendingVerificationSelected = false;
        }

        private void PendingAcknowledgement()
        {
            IsAwaitingConfirmationSelected = false;
            IsPendingAcknowledgementSelected = true;
            IsPendingVerificationSelected = false;
        }
        #endregion

        /// <summary>
        /// Requests the lookup for the IMO code only.
        /// </summary>
        private async Task GetPosAttributeLookup(System.Threading.CancellationToken token)
        {
            try
            {
                IVesselServiceCoreAPI dataService = VMService.DataService.VesselServiceCoreAPI;
                List<Enumerations.PosAttributeLookupCode> attributeLookupCode = new List<Enumerations.PosAttributeLookupCode>();
                attributeLookupCode.Add(Enumerations.PosAttributeLookupCode.IMO);
                _attributes = await dataService.GetPosAttributeLookup(attributeLookupCode, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// The result defaults to false, so a blank vessel id or a cancelled call shows the alert:
        /// for example, _vesselId "" skips the call and sets SetNoFuturePortCallAlert to true.
        /// </summary>
        private async Task CheckForFutureConfirmedPortCallExists(CancellationToken token)
        {
            bool futurePortCallExists = false;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    futurePortCallExists = await VMService.DataService.VoyageCoreAPI.CheckForFutureConfirmedPortCallExists(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }

            SetNoFuturePortCallAlert = !futurePortCallExists;
        }

        /// <summary>
        /// Reloads confirmation activities, then reports, then notifies the caller; each step is
        /// skipped when its target is null.
        /// </summary>
        private void RefreshDetails()
        {
            PendingConfirmationActivities?.Refresh();
            PendingVesselReports?.Refresh();
            _refreshEventVerificationTab?.Invoke();

        }

        /// <summary>
        /// Resolves the office-fetch flag: BitValue wins when present; otherwise GlobalValue is
        /// parsed, so "True" gives true while null or unparseable text gives false, because
        /// TryParse writes false on failure.
        /// </summary>
        private async Task CheckCanFetchLatestDigitalVerificationDataFromOffice(CancellationToken token)
        {
            _canFetchLatestVerificationDataFromOffice = false;
            List<VesselAttributeSpecificValue> attributes = null;
            var vesselSpecificAttributes = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType>
            {
                EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.VoyageReporting_FetchVerificationDataFromOfficeWhenAlertNotDelivered
            };
            try
            {
                attributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new EvraTo.Framework.Common.Model.VesselDetails.GetVesselSpecificAttributeValuesRequest { VesselId = _vesselId, Attributes = vesselSpecificAttributes }, token);

            }
            catch (OperationCanceledException) { }
            // attributes stays null when the request was cancelled, which leaves the flag false.
            if (attributes != null)
            {
                // The matching attribute is the one whose VlkId equals the enum's key value from
                // EnumsHelper.GetKeyValue.
                VesselAttributeSpecificValue fetchLatestVerificationDataFromOfficeAttribute = attributes
                .FirstOrDefault(x => x.VlkId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.VoyageReporting_FetchVerificationDataFromOfficeWhenAlertNotDelivered));
                if (fetchLatestVerificationDataFromOfficeAttribute != null)
                {
                    if (fetchLatestVerificationDataFromOfficeAttribute.BitValue.HasValue)
                    {
                        _canFetchLatestVerificationDataFromOffice = fetchLatestVerificationDataFromOfficeAttribute.BitValue.Value;
                    }
                    else
                    {
                        bool.TryParse(fetchLatestVerificationDataFromOfficeAttribute.GlobalValue, out _canFetchLatestVerificationDataFromOffice);
                    }
                }
            }
        }
        /// <summary>
        /// Reuses the existing header view model across refreshes and only changes its vessel id.
        /// The busy counter is released even when RefreshDetail throws.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // The header gets this dialog's navigation context and its ID.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion
        /// <summary>
        /// Each child is cleaned up and its backing field nulled directly, so no property-change
        /// notifications are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_pendingVesselReports != null)
            {
                _pendingVesselReports.Cleanup();
                _pendingVesselReports = null;
            }
            if (_pendingConfirmationActivities != null)
            {
                _pendingConfirmationActivities.Cleanup();
                _pendingConfirmationActivities = null;
            }
            if (_pendingAcknowledgementActivities != null)
            {
                _pendingAcknowledgementActivities.Cleanup();
                _pendingAcknowledgementActivities = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_attributes != null)
            {
                _attributes.Clear();
                _attributes = null;
            }
            _pendingAcknowledgementCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Setting VesselId only raises a change notification and reloads nothing; RefreshAsync
        /// overwrites it from its parameter.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
