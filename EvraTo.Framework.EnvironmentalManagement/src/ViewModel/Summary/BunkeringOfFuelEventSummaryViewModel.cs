/*
 * Shows a read-only summary of one fuel bunkering event and lets the user submit it, edit it or
 * open it in voyage reporting. When the passed record has a discharge id, the constructor starts
 * two service loads in parallel: the bunker detail with its tank rows, and the port-call detail.
 * The results are bound to observable properties as each load finishes. The three commands are
 * created lazily. Whether they can run depends on the record's rights and status and on
 * `_navigatedPosId`, which a "NavigationVoyageClosed" message clears before every command state is
 * re-queried. Cleanup unregisters that message and cleans up each loaded child view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Resource;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class BunkeringOfFuelEventSummaryViewModel : BaseViewModel
    {
        /// <summary>
        /// While this holds a non-blank id, the navigate command is disabled. The constructor sets
        /// it, and VoyageReportPopupClosed clears it.
        /// </summary>
        private string _navigatedPosId;
        /// <summary>
        /// Column heading text chosen by SetBunkeringLabel, which always runs after the bunker
        /// detail load.
        /// </summary>
        private string _bunkeringLabel;
        private VesselDischargeDetailsResponseViewModel _parameter;
        private PortActivityDetailsViewModel _portDetails;
        private BunkerDetailViewModel _bunkerDetail;
        private PosBunkerTanksCollectionViewModel _bunkerTanks;
        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        private RelayCommand _editCommand;
        private RelayCommand _submitCommand;

        #region Properties

        public string BunkeringLabel
        {
            get { return _bunkeringLabel; }
            set { Set(() => BunkeringLabel, ref _bunkeringLabel, value); }
        }

        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        public PortActivityDetailsViewModel PortDetails
        {
            get { return _portDetails; }
            set { Set(() => PortDetails, ref _portDetails, value); }
        }

        public BunkerDetailViewModel BunkerDetail
        {
            get { return _bunkerDetail; }
            set { Set(() => BunkerDetail, ref _bunkerDetail, value); }
        }

        public PosBunkerTanksCollectionViewModel BunkerTanks
        {
            get { return _bunkerTanks; }
            set { Set(() => BunkerTanks, ref _bunkerTanks, value); }
        }

        #endregion

        #region constructor

        public BunkeringOfFuelEventSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context, string navigatedPosId)
            : base(context)
        {
            // The registration is keyed by token and handler, and Cleanup unregisters with the
            // same pair, so a change to either must be made in both places.
            Messenger.Default.Register<bool>(this, "NavigationVoyageClosed", VoyageReportPopupClosed);
            Parameter = parameter;
            _navigatedPosId = navigatedPosId;

            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.DischargeId))
            {
                // Any earlier token is released first, so both loads below share one fresh token
                // and can be cancelled together.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken currentCancelationToken = CreateCurrentCancelationToken();

                // The combined task is never awaited. The constructor returns at once and the
                // properties fill in as each call completes. A cancelled load leaves its
                // properties unset.
                Task t = Task.WhenAll(SetBunkeringDetailsAsync(parameter.DischargeId, currentCancelationToken), GetVoyageActivityDetails(parameter.PosId, currentCancelationToken));
            }

            // The commands are built on first access and may not exist yet. This only refreshes
            // the ones already created.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Design-time constructor built on DesignContext. It loads nothing and sets no command
        /// state.
        /// </summary>
        public BunkeringOfFuelEventSummaryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion


        #region Commands

        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                return _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(
                    () => NavigateVoyageReport(),
                    () => CanNavigateVoyageReportingWithAutoOpen()));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(
                    () => EditBunkering(),
                    () => CanEditBunkering()));
            }
        }

        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand ?? (_submitCommand = new RelayCommand(
                    () => Submit(),
                    () => CanSubmit()));
            }
        }

        #endregion

        #region SubmitCommand

        /// <summary>
        /// Submit is enabled only when a record was passed and it carries HasSubmitRight.
        /// </summary>
        private bool CanSubmit()
        {
            return _parameter != null && _parameter.HasSubmitRight;
        }

        private void Submit()
        {
            // When an attachment is required, the user gets an alert and no confirmation is shown.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }
            // The request is only sent when the dialog returns true. A false or null result does
            // nothing.
            VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", (confirmed) =>
            {
                if (confirmed == true)
                {
                    ChangeWasteDischargeStatusRequest request = new ChangeWasteDischargeStatusRequest();
                    request.DischargeType = Parameter.DischargeType.Value;
                    request.Status = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.PendingForApproval;
                    request.WasteId = Parameter.DischargeId;

                    // The status change is published under "SubmitForApprovalToken" for whichever
                    // recipient is registered on that token. This class makes no service call for
                    // it.
                    Messenger.Default.Send<ChangeWasteDischargeStatusRequest>(request, "SubmitForApprovalToken");
                }
            });
        }

        #endregion

        #region EditCommand

        /// <summary>
        /// The record's status description text is compared with the display descriptions of
        /// AwaitingCorrection and Rejected, not with enum values. Deleted records can never be
        /// edited.
        /// </summary>
        private bool CanEditBunkering()
        {
            return _parameter != null && !_parameter.IsDeleted &&
                (Parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.AwaitingCorrection) ||
                Parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected));
        }

        private void EditBunkering()
        {
            NavigateVoyageReportWithAutoOpen(IsBunkeringSelected: true);
        }

        #endregion

        #region NavigateVoyageReportingWithAutoOpenCommand

        /// <summary>
        /// Navigation is enabled only when no pos id was passed in, or after the close message has
        /// cleared it.
        /// </summary>
        private bool CanNavigateVoyageReportingWithAutoOpen()
        {
            return string.IsNullOrWhiteSpace(_navigatedPosId);
        }

        private void NavigateVoyageReport()
        {
            NavigateVoyageReportWithAutoOpen(IsBunkeringSelected: false);
        }

        /// <summary>
        /// Both commands arrive here, and the flag decides whether the bunkering tab opens. Until
        /// BunkerDetail has loaded with a non-blank VesId, the call does nothing.
        /// </summary>
        private void NavigateVoyageReportWithAutoOpen(bool IsBunkeringSelected)
        {
            if (BunkerDetail != null && !string.IsNullOrWhiteSpace(BunkerDetail.VesId))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditPortCallEvents(NavigationContext,
                    new Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
                    {
                        VesselId = BunkerDetail.VesId,
                        PosId = Parameter.PosId,
                        IsBunkeringTabSelected = IsBunkeringSelected,
                        IsFromEnvManager = true
                    });
            }
        }

        #endregion

        /// <summary>
        /// The bool payload is ignored. Any close message re-enables navigation.
        /// </summary>
        private void VoyageReportPopupClosed(bool obj)
        {
            _navigatedPosId = null;
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }

            if (_navigateVoyageReportingWithAutoOpenCommand != null)
            {
                _navigateVoyageReportingWithAutoOpenCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A null BunkerDetail, after a failed or cancelled load, falls through to "BUNKERED QTY".
        /// Only a loaded detail with IsBunkering false gives "DEBUNKERED QTY".
        /// </summary>
        private void SetBunkeringLabel()
        {
            if (BunkerDetail != null && !BunkerDetail.IsBunkering)
            {
                BunkeringLabel = "DEBUNKERED QTY (m³)";
            }
            else
            {
                BunkeringLabel = "BUNKERED QTY (m³)";
            }
        }

        #region AsyncCalls

        private async Task SetBunkeringDetailsAsync(string pbnId, System.Threading.CancellationToken token)
        {
            EvraTo.Contracts.DtoClasses.BunkerDetail response = null;
            // The busy counter is decremented in finally, so it stays balanced on success, on
            // cancellation and on any other exception.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetBunkerDetailById(pbnId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                BunkerDetail = new BunkerDetailViewModel(response, NavigationContext, false);
                // The tank collection is created only when fuel rows exist. Otherwise BunkerTanks
                // stays null.
                if (response.BunkeringFuelDetail != null && response.BunkeringFuelDetail.Any())
                {
                    BunkerTanks = new PosBunkerTanksCollectionViewModel(NavigationContext, null);
                    BunkerTanks.AddItems(response.BunkeringFuelDetail);
                }
            }

            // The label is set even when the response is null, so the heading never stays empty
            // after the load.
            SetBunkeringLabel();
        }

        private async Task GetVoyageActivityDetails(string posId, System.Threading.CancellationToken token)
        {
            EvraTo.Contracts.Custom.VoyageReporting.PortActivityDetails response = null;
            // Same busy and cancellation pattern as SetBunkeringDetailsAsync. On null or
            // cancellation, PortDetails stays unset.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                PortDetails = new PortActivityDetailsViewModel(response, NavigationContext, false);
            }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// The message is unregistered before the children are cleaned, so a late close message
        /// cannot refresh the commands of a torn-down instance.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "NavigationVoyageClosed", VoyageReportPopupClosed);

            if (PortDetails != null)
            {
                PortDetails.Cleanup();
                PortDetails = null;
            }

            if (BunkerDetail != null)
            {
                BunkerDetail.Cleanup();
                BunkerDetail = null;
            }

            if (BunkerTanks != null)
            {
                BunkerTanks.Cleanup();
                BunkerTanks = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
