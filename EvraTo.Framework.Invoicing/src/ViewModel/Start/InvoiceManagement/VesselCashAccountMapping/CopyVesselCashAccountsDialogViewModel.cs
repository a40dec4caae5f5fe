/*
 * Drives a dialog that copies vessel cash mapped accounts from a source accounting company to one
 * destination vessel or to the vessels of a fleet. Refresh reads the source company and an
 * optional list of account ids from a parameter dictionary, builds the fleet and vessel lookup
 * controls, and registers validation. Choosing a vessel fetches its chart header asynchronously.
 * The fleet callback keeps a chart only when every listed vessel shares it. The copy command
 * validates the active mode, requires the destination chart to match the source chart, asks for
 * confirmation on a full copy, then calls the service and closes on success.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.VesselOnboardCrew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping
{
    public class CopyVesselCashAccountsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Selects the mode: true copies to one vessel from the vessel lookup, false copies to a
        /// fleet. It decides which validation runs, which lookup gets cleared and which destination
        /// list the request uses.
        /// </summary>
        private bool _isVessel;
        private FleetVesselsListControlViewModel _fleetControl;
        private AccountingCompanyPreviewWrapperViewModel _refreshParameter;
        private VesselLookupControlViewModel _vesselLookupControl;
        /// <summary>
        /// _selectedChartHeaderId is the destination's chart. The vessel lookup or the fleet
        /// callback sets it, and it is null when the chart is unknown, still loading or mixed.
        /// CopyAllMappedAccounts does nothing while it is null.
        /// </summary>
        private string _destinationCoyId, _selectedChartHeaderId;

        private RelayCommand _copyCommand;

        /// <summary>
        /// Company ids of the fleet's vessels. They are captured only when all of those vessels
        /// share one chart, and are used as destinations in fleet mode.
        /// </summary>
        private List<string> _destinationFleetCoyIds;
        /// <summary>
        /// Account ids passed in by the caller. When the list is non-empty, the dialog retitles
        /// itself, skips the confirmation and sends only these ids.
        /// </summary>
        private List<string> _selectedVesselCashAccounts;

        public bool IsVessel
        {
            get { return _isVessel; }
            set
            {
                // Set returns true only when the value actually changes, so the reset in
                // OnIsVesselChanged runs only on a real mode switch.
                if (Set(() => IsVessel, ref _isVessel, value))
                {
                    OnIsVesselChanged();
                }
            }
        }

        public FleetVesselsListControlViewModel FleetControl
        {
            get { return _fleetControl; }
            set { Set(() => FleetControl, ref _fleetControl, value); }
        }

        public AccountingCompanyPreviewWrapperViewModel RefreshParameter
        {
            get { return _refreshParameter; }
            set { Set(() => RefreshParameter, ref _refreshParameter, value); }
        }

        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        public string DestinationCoyId
        {
            get { return _destinationCoyId; }
            set { Set(() => DestinationCoyId, ref _destinationCoyId, value); }
        }

        /// <summary>
        /// Built lazily. Cleanup nulls the field, so a later access creates a new command.
        /// </summary>
        public RelayCommand CopyCommand => _copyCommand ?? (_copyCommand = new RelayCommand(CopyAllMappedAccounts));

        public CopyVesselCashAccountsDialogViewModel() : base("Copy All Vessel Cash Mapped Accounts", "Copy All Vessel Cash Mapped Accounts")
        {
        }

        #region Base Methods

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys "Source Company" and "Selected
        /// Vessel Cash Accounts". Any other parameter leaves the dialog unbuilt. A missing or
        /// wrongly typed entry keeps the field's previous value.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> param = (parameter != null && parameter is Dictionary<string, object>) ? parameter as Dictionary<string, object> : null;
            if (param != null)
            {
                if (param.ContainsKey("Source Company") && param["Source Company"] != null && param["Source Company"] is AccountingCompanyPreviewWrapperViewModel)
                {
                    RefreshParameter = param["Source Company"] as AccountingCompanyPreviewWrapperViewModel;
                }
                if (param.ContainsKey("Selected Vessel Cash Accounts") && param["Selected Vessel Cash Accounts"] != null && param["Selected Vessel Cash Accounts"] is List<string>)
                {
                    _selectedVesselCashAccounts = param["Selected Vessel Cash Accounts"] as List<string>;
                }

                if (_selectedVesselCashAccounts != null && _selectedVesselCashAccounts.Any())
                {
                    Title = "Copy Selected Vessel Cash Mapped Accounts";
                    Description = "Copy Selected Vessel Cash Mapped Accounts";
                }

                // Fleet Control
                FleetControl = new FleetVesselsListControlViewModel(NavigationContext, GetFleetVesselChart, new SearchFleetRequest { SearchRequestType = SearchFleetRequestType.ShipsureChartHeaders }, true, true, false);
                // The fleet control reports changes through GetFleetVesselChart. Chart validation
                // on the client side is turned off for this dialog.
                FleetControl.IgnoreClientChartValidation = true;

                // Vessel Lookup
                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, false, false, false, true);
                // _isVessel starts false, so on the first Refresh this is a real change.
                // OnIsVesselChanged then clears any fleet selection and chart header.
                IsVessel = true;

                CreateValidationRules();
            }
        }

        private void CreateValidationRules()
        {
            // Applies only in vessel mode; fleet mode is checked by FleetControl.Validate instead.
            // The second check reads RefreshParameter, so the source company must have been
            // supplied. It rejects copying a vessel onto itself.
            AddPropertyValidation(() => DestinationCoyId, () =>
            {
                if (IsVessel)
                {
                    if (string.IsNullOrWhiteSpace(DestinationCoyId)) return "Vessel name is missing";
                    if (DestinationCoyId == RefreshParameter.AccountingCompanyId) return "Selected vessel cannot be same as source vessel for copy";
                }
                return null;
            });
        }

        /// <summary>
        /// Switching mode drops the previous mode's chart header. Switching to vessel clears the
        /// fleet lookup, and switching to fleet clears the chosen vessel. A stale destination from
        /// the other mode therefore cannot reach the copy.
        /// </summary>
        private void OnIsVesselChanged()
        {
            _selectedChartHeaderId = null;

            if (FleetControl != null)
            {
                if (IsVessel && FleetControl.FleetLookup != null)
                {
                    FleetControl.FleetLookup.SelectedItem = null;
                }
            }

            if (!IsVessel && VesselLookupControl != null && VesselLookupControl.SelectedItem != null)
            {
                VesselLookupControl.SelectedItem = null;
            }
        }
        #region Vessel Lookup

        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            // Deselecting yields an empty id, which fails the "missing" validation. The chart
            // header is cleared before the lookup starts, so a copy attempted meanwhile is refused
            // rather than using the old vessel's chart.
            DestinationCoyId = selectedVessel != null ? selectedVessel.Entity.AccountingCompanyId : string.Empty;
            _selectedChartHeaderId = null;
            // Not awaited, so the chart header stays null until the lookup finishes.
            _ = GetAccCompanyDetails();
        }

        private async Task GetAccCompanyDetails()
        {
            // For an empty id no call is made, and the chart header stays null as the caller set
            // it.
            if (!string.IsNullOrWhiteSpace(DestinationCoyId))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                AccountingCompanyPreview response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(new GetAccountingCompanyByCoyIdRequest { AccountingCompanyId = DestinationCoyId }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled request leaves response null, which clears the chart header and
                // blocks the copy.
                if (response != null)
                {
                    _selectedChartHeaderId = response.ChartHeaderId;
                }
                else
                {
                    _selectedChartHeaderId = null;
                }
            }
        }

        #endregion Vessel Lookup

        #region Fleet Lookup

        private void GetFleetVesselChart(string obj)
        {
            // Only a non-empty list with a single distinct ChartId counts. For example, charts A,
            // A, B give two distinct values, so the header is cleared. In that case
            // _destinationFleetCoyIds keeps its earlier value, but the copy is refused anyway.
            if (FleetControl != null && FleetControl.VesselChartList != null && FleetControl.VesselChartList.Any() && FleetControl.VesselChartList.Select(x => x.ChartId).Distinct().Count() == 1)
            {
                var vesselChart = FleetControl.VesselChartList.FirstOrDefault();
                if (vesselChart != null)
                {
                    _selectedChartHeaderId = vesselChart.ChartId;
                }

                // Includes the source company if it belongs to the fleet;
                // CopyAllMappedAccountsAsync filters it out.
                _destinationFleetCoyIds = FleetControl.VesselChartList.Select(x => x.CoyId).ToList();
            }
            else
            {
                _selectedChartHeaderId = null;
            }
        }

        #endregion Fleet Lookup

        #region Commands

        #region Copy All Mapped Accounts

        /// <summary>
        /// async void because the RelayCommand takes a plain action. If the source chart or the
        /// destination chart is missing, it returns silently with no message.
        /// </summary>
        private async void CopyAllMappedAccounts()
        {
            // Vessel mode runs this view model's own rules. Fleet mode delegates to the fleet
            // control, which has no access to FleetControl here until Refresh has built it.
            if ((IsVessel && Validate()) || (!IsVessel && FleetControl.Validate()))
            {
                if (RefreshParameter != null && !string.IsNullOrWhiteSpace(RefreshParameter.ChartHeaderId) && !string.IsNullOrWhiteSpace(_selectedChartHeaderId))
                {
                    if (_selectedChartHeaderId != RefreshParameter.ChartHeaderId)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Selected {(IsVessel ? "vessel's" : "fleet's vessel")} chart does not match with source company chart.\nCannot copy the Mapped vessel cash accounts!");
                    }
                    else
                    {
                        // A selective copy goes straight ahead. Copying everything overwrites the
                        // destination's existing mappings, so the user must confirm first.
                        if (_selectedVesselCashAccounts != null && _selectedVesselCashAccounts.Any())
                        {
                            await CopyAllMappedAccountsAsync();
                        }
                        else
                        {
                            VMService.DialogService.Confirm(new DialogParameters
                            {
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",                                
                                Content = $"The existing mapped account codes of selected {(IsVessel ? "vessel's" : "fleet's vessel")} will get override with source vessel’s mapped account codes. Are you sure you want to proceed?",
                                Closed = async selectedValue =>
                                {
                                    // The nullable result proceeds only on an explicit true; "No"
                                    // or dismissing the dialog does nothing.
                                    if (selectedValue.HasValue && selectedValue.Value)
                                    {
                                        await CopyAllMappedAccountsAsync();
                                    }
                                }
                            });
                        }                        
                    }
                }
            }
        }

        private async Task CopyAllMappedAccountsAsync()
        {
            // In vessel mode with an id there is a single destination. Otherwise the fleet list is
            // used without the source; for example, fleet [C1, S, C2] with source S sends [C1,
            // C2].
            CopyVesselCashMappedAccountsRequest request = new CopyVesselCashMappedAccountsRequest
            {
                SourceCoyId = RefreshParameter.AccountingCompanyId,
                DestinationCoyIds = IsVessel && !string.IsNullOrWhiteSpace(DestinationCoyId) ? new List<string> { DestinationCoyId } : _destinationFleetCoyIds.Where(x => x != RefreshParameter.AccountingCompanyId).ToList()
            };

            // Only a caller-supplied selection restricts the copy; otherwise no account ids are
            // sent.
            if (_selectedVesselCashAccounts != null && _selectedVesselCashAccounts.Any())
            {
                request.SelectedOtaIds = _selectedVesselCashAccounts;
                request.IsCopySelected = true;
            }

            // A cancellation leaves response false, so the user sees the failure alert.
            CancellationToken token = GetCurrentCancellationToken();
            bool response = false;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselOnboardCrewService.CopyVesselCashMappedAccountCodes(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Success closes the dialog, while failure keeps it open with the user's choices
            // intact.
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Mapped Vessel Cash Accounts from coy {RefreshParameter.AccountingCompanyId} are copied successfully.");
                Close();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Copy vessel cash accounts from coy {RefreshParameter.AccountingCompanyId} has failed!");
            }
        }

        #endregion Copy All Mapped Accounts

        #endregion Commands

        #endregion Base Methods

        #region Cleanup

        /// <summary>
        /// Cleans up the child controls and the source company wrapper received in Refresh. It then
        /// drops the collections and the command before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_fleetControl != null)
            {
                _fleetControl.Cleanup();
                _fleetControl = null;
            }
            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();
                _vesselLookupControl = null;
            }
            if (_refreshParameter != null)
            {
                _refreshParameter.Cleanup();
                _refreshParameter = null;
            }
            _selectedVesselCashAccounts = null;
            _destinationFleetCoyIds = null;
            _copyCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
