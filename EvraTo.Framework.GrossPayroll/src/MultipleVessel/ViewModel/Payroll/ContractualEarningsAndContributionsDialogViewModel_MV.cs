/*
 * Shows a crew member's contractual earnings and contributions for one payroll period in a dialog.
 * RefreshAsync reads a parameter dictionary to fill the crew, rank and vessel fields and the
 * private ids, and maps the status id to a colour and short code. It then loads contract details
 * and wage scale headers together under a fresh cancellation token. When scales come back, the
 * first is selected, and the SelectedWageScale setter starts GetEarningsAndContribution, which
 * fetches pay items, splits them into earnings and contributions, numbers them and totals the
 * earnings. NavigateToCrewContract uses the ids stored by RefreshAsync, so it depends on a prior
 * refresh.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Uses AddIsBusy/RemoveIsBusy, GetCurrentCancellationToken, ReleaseCurrentCancelationToken,
    /// NavigationContext and VMService, none of which are declared here. Property setters use Set,
    /// which returns true only when the stored value actually changes.
    /// </summary>
    public class ContractualEarningsAndContributionsDialogViewModel_MV : BaseNavigationViewModel
    {
        #region private member

        /// <summary>
        /// Private ids and flags below are written only by RefreshAsync and read by the service
        /// calls, SetStatus and NavigateToCrewContract.
        /// </summary>
        bool _isContractPermanent;
        string _contractId;
        /// <summary>
        /// Holds the default DateTime when the parameter dictionary has no PayRollPeriodStartDate
        /// entry; it is sent as FromDate in the wage scale request.
        /// </summary>
        DateTime _payStartDate;
        string _crewId;
        string _serviceId;
        string _vesselId;
        string _rankId;
        /// <summary>
        /// Status key compared against PayrollStatus key values in SetStatus.
        /// </summary>
        string _crewStatusId;
        SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> _payItemForEarnings;
        SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> _payItemForContribution;
        /// <summary>
        /// Null means no total is shown; it is reset at the start of every earnings load.
        /// </summary>
        decimal? _totalEarnings;
        List<PayrollPayScaleHeader> _wageScales;
        PayrollPayScaleHeader _selectedWageScale;
        string _vesselName;
        string _periodDate;
        string _crewLastName;
        string _crewFirstName;
        string _crewMiddleName;
        string _rankShortCode;
        string _rankdescription;
        string _deptName;
        string _statusDescription;
        Framework.Common.Model.KPI _statusColour;
        string _statusShortCode;
        /// <summary>
        /// Filled by GetPayrollCrewContractDetails; it keeps its previous value when the contract
        /// id is blank or the call is cancelled.
        /// </summary>
        PayrollCrewContractDetails _crewContractDetails;
        #endregion

        #region public property

        /// <summary>
        /// Passed to the crew working list view model when navigating to the contract.
        /// </summary>
        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }

        /// <summary>
        /// Replaced with a new collection on every earnings load; the old one has Cleanup called
        /// first.
        /// </summary>
        public SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> PayItemForEarnings
        {
            get { return _payItemForEarnings; }
            set { Set(() => PayItemForEarnings, ref _payItemForEarnings, value); }
        }

        /// <summary>
        /// Same lifecycle as PayItemForEarnings, holding deductions and deducted items instead.
        /// </summary>
        public SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> PayItemForContribution
        {
            get { return _payItemForContribution; }
            set { Set(() => PayItemForContribution, ref _payItemForContribution, value); }
        }

        /// <summary>
        /// Sum over nullable decimals returns 0 rather than null for an empty sequence, so a load
        /// that returns data but no earning items shows 0, while a load with no data leaves this
        /// null.
        /// </summary>
        public decimal? TotalEarnings
        {
            get { return _totalEarnings; }
            set { Set(() => TotalEarnings, ref _totalEarnings, value); }
        }
        /// <summary>
        /// Set to null at the start of GetWageScaleHeaders, so it is null while headers are loading
        /// and stays null if that load is cancelled.
        /// </summary>
        public List<PayrollPayScaleHeader> WageScales
        {
            get { return _wageScales; }
            set
            {
                Set(() => WageScales, ref _wageScales, value);
            }
        }

        /// <summary>
        /// Changing the selection reloads the pay items for the new scale; assigning the same
        /// instance again does nothing because Set then returns false.
        /// </summary>
        public PayrollPayScaleHeader SelectedWageScale
        {
            get { return _selectedWageScale; }
            set
            {
                if (Set(() => SelectedWageScale, ref _selectedWageScale, value))
                {
                    // The load is not awaited, so the setter returns before the lists change; the
                    // task is only kept in a local.
                    var task = GetEarningsAndContribution(GetCurrentCancellationToken());
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vessel name.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Period Date.
        /// </summary>
        public string PeriodDate
        {
            get { return _periodDate; }
            set
            {
                Set(() => PeriodDate, ref _periodDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the Crew Last Name.
        /// </summary>
        public string CrewLastName
        {
            get { return _crewLastName; }
            set
            {
                Set(() => CrewLastName, ref _crewLastName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Crew First Name.
        /// </summary>
        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set
            {
                Set(() => CrewFirstName, ref _crewFirstName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Crew Middle Name.
        /// </summary>
        public string CrewMiddleName
        {
            get { return _crewMiddleName; }
            set
            {
                Set(() => CrewMiddleName, ref _crewMiddleName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Rank Short Code.
        /// </summary>
        public string RankShortCode
        {
            get { return _rankShortCode; }
            set
            {
                Set(() => RankShortCode, ref _rankShortCode, value);
            }
        }

        /// <summary>
        /// Gets or sets the Rank Descriptionn.
        /// </summary>
        public string RankDescription
        {
            get { return _rankdescription; }
            set
            {
                Set(() => RankDescription, ref _rankdescription, value);
            }
        }

        /// <summary>
        /// Gets or sets the Department Name.
        /// </summary>
        public string DeptName
        {
            get { return _deptName; }
            set
            {
                Set(() => DeptName, ref _deptName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Service status description.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                Set(() => StatusDescription, ref _statusDescription, value);
            }
        }

        /// <summary>
        /// Gets or sets the Status colour.
        /// </summary>
        public Framework.Common.Model.KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                Set(() => StatusColour, ref _statusColour, value);
            }
        }

        /// <summary>
        /// Gets or sets the status short code.
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                Set(() => StatusShortCode, ref _statusShortCode, value);
            }
        }
        /// <summary>
        /// Contract details loaded alongside the wage scales during RefreshAsync.
        /// </summary>
        public PayrollCrewContractDetails CrewContractDetails
        {
            get { return _crewContractDetails; }
            set
            {
                Set(() => CrewContractDetails, ref _crewContractDetails, value);
            }
        }

        private RelayCommand _navigateToCrewContractCommand;
        /// <summary>
        /// Created lazily on first access and reset to null in Cleanup, so a later access after
        /// Cleanup builds a new command.
        /// </summary>
        public RelayCommand NavigateToCrewContractCommand
        {
            get
            {
                return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new RelayCommand(NavigateToCrewContract));
            }
        }

        #endregion
        #region constructor
        /// <summary>
        /// Passes the dialog title to the base; nothing is loaded until RefreshAsync runs.
        /// </summary>
        public ContractualEarningsAndContributionsDialogViewModel_MV()
            : base("Earnings And Contributions", "Earnings And Contributions")
        {            
        }
        #endregion
        #region methods

        /// <summary>
        /// Loads pay items for the selected wage scale and rebuilds both item lists and the total.
        /// A null scale or blank WagescaleId skips the fetch, so both lists come back empty and
        /// TotalEarnings stays null.
        /// </summary>
        private async Task GetEarningsAndContribution(CancellationToken token)
        {
            List<PayRollPayScaleItemDetail> data = null;
            // The selection is captured before the await so a result belonging to a scale the user
            // has since replaced can be discarded.
            var scale = SelectedWageScale;
            if (SelectedWageScale != null && !string.IsNullOrWhiteSpace(SelectedWageScale.WagescaleId))
            {
                // Busy is only raised around the service call, not around rebuilding the lists.
                AddIsBusy();
                try
                {
                    // A cancelled call is swallowed and leaves data null, which then clears the
                    // lists like an empty result.
                    data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetEarningsAndContributionByWagescaleId(SelectedWageScale.WagescaleId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // If the selection changed during the await, this load exits without touching the
                // lists, leaving them to the newer load.
                if (scale != SelectedWageScale) return;
            }
            // Cleanup 
            if (PayItemForEarnings != null) { PayItemForEarnings.Cleanup(); PayItemForEarnings = null; }
            if (PayItemForContribution != null) { PayItemForContribution.Cleanup(); PayItemForContribution = null; }

            // Recreate
            PayItemForEarnings = new SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel>();
            // Both lists are always replaced, even for empty or cancelled loads, so items from a
            // previous scale never remain after the selection changes.
            PayItemForContribution = new SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel>();
            TotalEarnings = null;
            if (data != null && data.Any())
            {
                // Earnings are items whose IsDeduction is false or null and whose
                // PayScalePayAttribute equals the Recurring or OneOff key; items matching neither
                // this nor the contribution filter are dropped. Each filter builds its own
                // PayRollPayScaleItemDetailViewModel instances from the data.
                PayItemForEarnings.AddRange(data.Select(x => new PayRollPayScaleItemDetailViewModel(x, NavigationContext)).Where(x => (x.IsDeduction == false || x.IsDeduction == null) && (x.PayScalePayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Recurring)) || x.PayScalePayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.OneOff)))));
                // Contributions are items with IsDeduction true, or whose PayScalePayAttribute
                // equals the Deducted key, whatever their deduction flag.
                PayItemForContribution.AddRange(data.Select(x => new PayRollPayScaleItemDetailViewModel(x, NavigationContext)).Where(x => x.IsDeduction == true || x.PayScalePayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Deducted))));

                // Set Serial Num
                if (PayItemForEarnings != null && PayItemForEarnings.Any())
                    for (int idx = 0; idx < PayItemForEarnings.Count(); idx++)
                        PayItemForEarnings[idx].SerialNumber = idx + 1;

                // Set Serial Num
                if (PayItemForContribution != null && PayItemForContribution.Any())
                    for (int idx = 0; idx < PayItemForContribution.Count(); idx++)
                        PayItemForContribution[idx].SerialNumber = idx + 1;


                // Items flagged IsNotIncludeInPayScaleTotal are left out, with null counted as
                // included. For example, earnings of 1000, 200 and 50 where the 50 is flagged give
                // a total of 1200. When no data comes back this line is skipped, so the total
                // stays cleared.
                TotalEarnings = PayItemForEarnings.AsEnumerable().Where(item => !item.IsNotIncludeInPayScaleTotal.GetValueOrDefault()).Sum(x => x.PayItemValue);

            }
        }

        /// <summary>
        /// Fetches contract details only when a contract id was supplied; otherwise no call is
        /// made.
        /// </summary>
        private async Task GetPayrollCrewContractDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_contractId))
                try
                {
                    CrewContractDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewContractDetails(_contractId, token);
                }
                catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Fetches the wage scale headers for the current contract starting from the payroll period
        /// start date.
        /// </summary>
        private async Task GetWageScaleHeaders(CancellationToken token)
        {
            // Cleanup
            if (WageScales != null) { WageScales.Clear(); WageScales = null; }

            // Recreate 
            var request = new DataServices.Shared.Contracts.Crew.CrewPayScaleHeadersRequest
            {
                ContractId = _contractId,
                FromDate = _payStartDate
            };

            // Cancellation is swallowed, so RefreshAsync then sees WageScales as null and selects
            // nothing.
            try
            {
                WageScales = await VMService.DataService.CrewingDataserviceAPI.GetPayRollPayScaleHeaders(request, token);
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Prepares a crew working list view model opened on the Travel and Contracts tab, Contract
        /// Dates sub-tab, and passes it to the contract start navigation. With a blank contract id
        /// no navigation happens and the prepared view model is discarded.
        /// </summary>
        private void NavigateToCrewContract()
        {
            var viewModel = new Framework.Common.Module.ViewModelBase.CrewWorkingListViewModel(NavigationContext, false)
            {
                CrewId = CrewId,
                CrewForeName = CrewFirstName,
                CrewSurName = CrewLastName,
                TabToBeSelected = CrewBioDataTab.TravelAndContracts,
                SubTabToBeSelected = CrewBioDataSubTab.Contract_Dates
            };

            if (!string.IsNullOrWhiteSpace(_contractId))
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateContractStartView(_crewId, _vesselId, _serviceId, _contractId, null, _isContractPermanent, viewModel);
            }
        }

        /// <summary>
        /// Converts _crewStatusId to a description through the PayrollStatus enum, then matches it
        /// against each status key in turn to pick a colour and a two-letter code. A key matching
        /// none of the listed statuses sets the description but leaves colour and code at their
        /// previous values; a blank id changes nothing.
        /// </summary>
        public void SetStatus()
        {
            if (!string.IsNullOrWhiteSpace(_crewStatusId))
            {
                // The key is turned into an enum item name, parsed into PayrollStatus, and that
                // value's description is displayed.
                StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), _crewStatusId)));

                // Comparison is an exact string match on the key, e.g. a _crewStatusId equal to
                // the InProcess key gives Warning and IP.
                if (EnumsHelper.GetKeyValue(PayrollStatus.InProcess).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Warning;
                    StatusShortCode = "IP";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.Open).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Dormant;
                    StatusShortCode = "OP";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.AccountsSeafarer).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Warning;
                    StatusShortCode = "AS";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingCOO).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Logged;
                    StatusShortCode = "PC";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.AccountsApprover).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Seagoing;
                    StatusShortCode = "AA";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.Posted).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Pending;
                    StatusShortCode = "PP";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingGeneration).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Approved;
                    StatusShortCode = "PG";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingSignOff).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Completed;
                    StatusShortCode = "PS";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.OnLeave).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.Rejected;
                    StatusShortCode = "OS";
                }

                else if (EnumsHelper.GetKeyValue(PayrollStatus.Verified).Equals(_crewStatusId))
                {
                    StatusColour = Framework.Common.Model.KPI.LagC;
                    StatusShortCode = "VE";
                }
            }
        }

        #endregion
        #region override method

        /// <summary>
        /// Does nothing unless the parameter is a Dictionary&lt;string, object&gt;. It fills the
        /// header fields and ids from the dictionary, then loads contract details and wage scales
        /// and selects the first scale, which in turn loads the pay items.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                if (inputParameter != null && inputParameter != null)
                {
                    // Optional entries fall back to null, or to the default DateTime for the start
                    // date, when their key is absent.
                    PeriodDate = inputParameter.ContainsKey("PayRollPeriodDate") ? inputParameter["PayRollPeriodDate"] as string : null;
                    VesselName = inputParameter.ContainsKey("VesselName") ? inputParameter["VesselName"] as string : null;
                    _vesselId = inputParameter.ContainsKey("VesselId") ? inputParameter["VesselId"] as string : null;
                    _payStartDate = inputParameter.ContainsKey("PayRollPeriodStartDate") ? (DateTime)inputParameter["PayRollPeriodStartDate"] : new DateTime();

                    // CrewDetail is read with the indexer, so the dictionary must contain that
                    // key. It may be a CrewEarningDeductionSummaryResponse; the else branch treats
                    // it as a PayrollCrewSummaryResponse, whose name and status properties are
                    // named differently.
                    if (inputParameter["CrewDetail"] is CrewEarningDeductionSummaryResponse)
                    {
                        var CrewDetail = inputParameter["CrewDetail"] as CrewEarningDeductionSummaryResponse;
                        RankShortCode = CrewDetail.RankShortCode;
                        RankDescription = CrewDetail.RankDescription;
                        DeptName = CrewDetail.DepartmentShortCode;
                        CrewId = CrewDetail.CrewId;
                        CrewLastName = CrewDetail.CrewLastName;
                        CrewFirstName = CrewDetail.CrewFirstName;
                        CrewMiddleName = CrewDetail.CrewMiddleName;
                        _serviceId = CrewDetail.SetId;
                        _contractId = CrewDetail.ContractId;
                        _rankId = CrewDetail.RankId;
                        _crewStatusId = CrewDetail.CrewStatus;
                        _isContractPermanent = CrewDetail.IsContractTypePermanent;
                    }
                    else
                    {
                        var CrewViewModel = inputParameter["CrewDetail"] as PayrollCrewSummaryResponse;
                        CrewId = CrewViewModel.CrewId;
                        CrewLastName = CrewViewModel.LastName;
                        CrewFirstName = CrewViewModel.FirstName;
                        CrewMiddleName = CrewViewModel.MiddleName;
                        RankShortCode = CrewViewModel.RankShortCode;
                        RankDescription = CrewViewModel.RankDescription;
                        DeptName = CrewViewModel.DepartmentShortCode;
                        _serviceId = CrewViewModel.SetId;
                        _contractId = CrewViewModel.ContractId;
                        _rankId = CrewViewModel.RankId;
                        _crewStatusId = CrewViewModel.PaymentStatusId;
                        _isContractPermanent = CrewViewModel.IsContractTypePermanent;
                    }
                    // Runs after both branches so that _crewStatusId is already set when it is
                    // mapped.
                    SetStatus();
                }

                // Refresh Api Datas    
                ReleaseCurrentCancelationToken();
                // The fresh token is shared by both loads and by the earnings load that the setter
                // starts later.
                var token = GetCurrentCancellationToken();

                AddIsBusy();
                try
                {
                    // Both calls run concurrently; waiting for both ensures WageScales is complete
                    // before the selection below.
                    await Task.WhenAll(new[] { GetPayrollCrewContractDetails(token), GetWageScaleHeaders(token) });
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (WageScales != null && WageScales.Any())
                {
                    // Assigning through the property triggers the earnings load; when no scales
                    // came back the item lists keep whatever they held before.
                    SelectedWageScale = WageScales.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Releases the command, collections and loaded data before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _navigateToCrewContractCommand = null;
            if (PayItemForEarnings != null) { PayItemForEarnings.Cleanup(); PayItemForEarnings = null; }
            if (PayItemForContribution != null) { PayItemForContribution.Cleanup(); PayItemForContribution = null; }
            // Clearing the selection goes through its setter, which runs
            // GetEarningsAndContribution with a null scale; that path has no await, so it finishes
            // at once and leaves both item lists as new empty collections with TotalEarnings null.
            if (SelectedWageScale != null) { SelectedWageScale = null; }
            if (CrewContractDetails != null) { CrewContractDetails = null; }
            // Clear empties the list instance before the reference is dropped.
            if (WageScales != null) { WageScales.Clear(); WageScales = null; }
            base.Cleanup();
        }
        #endregion
    }
}
