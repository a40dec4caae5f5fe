/*
 * Backs a dialog that shows a crew member's contractual earnings and contributions for one payroll
 * period. RefreshAsync reads crew and period details from a dictionary parameter and sets the
 * status display through SetStatus. It then fetches contract details and wage scale headers in
 * parallel and selects the first scale. Selecting a scale goes through the SelectedWageScale
 * setter, which starts GetEarningsAndContribution to split the fetched pay items into earnings and
 * contribution lists, number them and total the earnings. The private id fields set during refresh
 * are reused later by the wage scale request and by the command that opens the crew contract view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Command;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Spire.Xls;
using EvraTo.DataServices.Shared.Helpers;
using System.Windows.Media.Media3D;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ContractualEarningsAndContributionsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Copied from the crew detail in RefreshAsync and passed on when navigating to the crew
        /// contract view.
        /// </summary>
        private bool _isContractPermanent;
        private string _crewId;
        private string _contractId;
        /// <summary>
        /// Filled from the crew detail's SetId and passed as the service id when navigating to the
        /// contract.
        /// </summary>
        private string _serviceId;
        private string _vesselId;
        /// <summary>
        /// Start of the pay period, sent as FromDate when fetching wage scale headers. It stays
        /// default(DateTime) when the refresh parameter has no PayRollPeriodStartDate.
        /// </summary>
        private DateTime _payStartDate;
        private string _rankId;
        /// <summary>
        /// Raw status key from the crew detail, which SetStatus compares with the PayrollStatus key
        /// values.
        /// </summary>
        private string _crewStatusId;
        private SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> _payItemForEarnings;
        private SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> _payItemForContribution;
        private decimal? _totalEarnings;
        /// <summary>
        /// Null while headers are being fetched, because GetWageScaleHeaders drops the old list
        /// before sending the request.
        /// </summary>
        private List<PayrollPayScaleHeader> _wageScales;
        private PayrollPayScaleHeader _selectedWageScale;
        private string _vesselName;
        private string _periodDate;
        private string _crewLastName;
        private string _crewFirstName;
        private string _crewMiddleName;
        private string _rankShortCode;
        private string _rankdescription;
        private string _deptName;
        private string _statusDescription;
        /// <summary>
        /// Chosen together with StatusShortCode by the matching branch in SetStatus.
        /// </summary>
        private KPI _statusColour;
        private string _statusShortCode;
        private PayrollCrewContractDetails _crewContractDetails;
        #endregion

        #region Properties
        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }
        public SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> PayItemForEarnings
        {
            get { return _payItemForEarnings; }
            set { Set(() => PayItemForEarnings, ref _payItemForEarnings, value); }
        }
        public SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel> PayItemForContribution
        {
            get { return _payItemForContribution; }
            set { Set(() => PayItemForContribution, ref _payItemForContribution, value); }
        }
        public decimal? TotalEarnings
        {
            get { return _totalEarnings; }
            set { Set(() => TotalEarnings, ref _totalEarnings, value); }
        }

        public List<PayrollPayScaleHeader> WageScales
        {
            get { return _wageScales; }
            set { Set(() => WageScales, ref _wageScales, value); }
        }

        public PayrollPayScaleHeader SelectedWageScale
        {
            get { return _selectedWageScale; }
            set
            {
                // Set returns true only when the value changes, so reassigning the same scale does
                // not reload the lists. The returned task is not awaited, so loading runs in the
                // background with the current cancellation token, and GetEarningsAndContribution
                // discards its result if the selection has changed by the time it finishes.
                if (Set(() => SelectedWageScale, ref _selectedWageScale, value))
                {
                    var task = GetEarningsAndContribution(GetCurrentCancellationToken());
                }
            }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        public string PeriodDate
        {
            get { return _periodDate; }
            set { Set(() => PeriodDate, ref _periodDate, value); }
        }
        public string CrewLastName
        {
            get { return _crewLastName; }
            set { Set(() => CrewLastName, ref _crewLastName, value); }
        }
        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set { Set(() => CrewFirstName, ref _crewFirstName, value); }
        }
        public string CrewMiddleName
        {
            get { return _crewMiddleName; }
            set { Set(() => CrewMiddleName, ref _crewMiddleName, value); }
        }
        public string RankShortCode
        {
            get { return _rankShortCode; }
            set { Set(() => RankShortCode, ref _rankShortCode, value); }
        }
        public string RankDescription
        {
            get { return _rankdescription; }
            set { Set(() => RankDescription, ref _rankdescription, value); }
        }
        public string DeptName
        {
            get { return _deptName; }
            set { Set(() => DeptName, ref _deptName, value); }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }
        public PayrollCrewContractDetails CrewContractDetails
        {
            get { return _crewContractDetails; }
            set { Set(() => CrewContractDetails, ref _crewContractDetails, value); }
        }
        #endregion

        #region Command
        private RelayCommand _navigateToCrewContractCommand;
        /// <summary>
        /// Created lazily on first access and then reused; Cleanup drops the cached instance.
        /// </summary>
        public RelayCommand NavigateToCrewContractCommand
        {
            get { return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new RelayCommand(NavigateToCrewContract)); }
        }
        #endregion

        /// <summary>
        /// Passes the same text as both base strings and null as the third argument.
        /// </summary>
        public ContractualEarningsAndContributionsDialogViewModel()
            : base("Earnings And Contributions", "Earnings And Contributions", null)
        {
        }

        /// <summary>
        /// Rebuilds both pay item lists for SelectedWageScale. With no scale, a blank WagescaleId,
        /// or a cancelled fetch, data stays null and the lists end up empty. In that case
        /// TotalEarnings is cleared to null.
        /// </summary>
        async Task GetEarningsAndContribution(System.Threading.CancellationToken token)
        {
            List<PayRollPayScaleItemDetail> data = null;
            // Captured before the await so the fetched result can be matched to the scale that
            // asked for it.
            var scale = SelectedWageScale;
            if (SelectedWageScale != null && !string.IsNullOrWhiteSpace(SelectedWageScale.WagescaleId))
            {
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetEarningsAndContributionByWagescaleId(SelectedWageScale.WagescaleId, token);
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // If another scale was selected while the fetch was running, a newer call owns the
            // lists, and returning here stops an older, slower response from overwriting them.
            // Example: select A, then select B before A's data arrives; A's call returns here and
            // only B's items are shown.
            if (!ReferenceEquals(scale, SelectedWageScale))
                return;
            // The old collections are cleaned up and replaced rather than cleared, and the
            // property setters raise change notifications for the new instances.
            if (PayItemForEarnings != null)
            {
                PayItemForEarnings.Cleanup();
                PayItemForEarnings = null;
            }

            if (PayItemForContribution != null)
            {
                PayItemForContribution.Cleanup();
                PayItemForContribution = null;
            }
            PayItemForEarnings = new SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel>();
            PayItemForContribution = new SpecialisedObservableCollection<PayRollPayScaleItemDetailViewModel>();
            TotalEarnings = null;
            if (data != null && data.Any())
            {

                // Earnings keep items that are not deductions and whose pay attribute equals the
                // Contractual or Monthly key of CrewTransactionType, parsed as an integer. Each
                // list builds its own PayRollPayScaleItemDetailViewModel instances from data, and
                // an item that matches neither filter appears in neither list.
                PayItemForEarnings.AddRange(data.Select(x => new PayRollPayScaleItemDetailViewModel(x, NavigationContext)).Where(x => (x.IsDeduction != true &&
                (x.PayScalePayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contractual)) || x.PayScalePayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Monthly))))));
                // Contributions take every deduction whatever its attribute, plus any item whose
                // attribute equals the Contribution key.
                PayItemForContribution.AddRange(data.Select(x => new PayRollPayScaleItemDetailViewModel(x, NavigationContext)).Where(x => (x.IsDeduction == true || x.PayScalePayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.Contribution)))));

                // Serial numbers are 1-based, counted separately per list and in the order the
                // service returned the items. Example: three earnings get 1, 2, 3 and two
                // contributions get 1, 2.
                if (PayItemForEarnings != null && PayItemForEarnings.Any())
                {
                    /// Initialize each serial number of earning and deduction
                    for (int idx = 0; idx < PayItemForEarnings.Count(); ++idx)
                        PayItemForEarnings[idx].SerialNumber = idx + 1;
                }

                if (PayItemForContribution != null && PayItemForContribution.Any())
                {
                    /// Initialize each serial number of contribution
                    for (int idx = 0; idx < PayItemForContribution.Count(); ++idx)
                        PayItemForContribution[idx].SerialNumber = idx + 1;
                }

                // Items flagged IsNotIncludeInPayScaleTotal stay in the list but are not counted.
                // Example: earnings of 1000, 200 (flagged) and 300 give 1300. When data has items
                // but none count toward earnings, the sum is 0 rather than null.
                TotalEarnings = PayItemForEarnings.AsEnumerable().Where(item => item.IsNotIncludeInPayScaleTotal != true).Sum(x => x.PayItemValue);
            }
        }

        /// <summary>
        /// Loads contract details for _contractId. With a blank id no request is made and
        /// CrewContractDetails keeps its earlier value, as it also does when the request is
        /// cancelled.
        /// </summary>
        async Task GetPayrollCrewContractDetails(System.Threading.CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_contractId))
            {
                try
                {
                    CrewContractDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewContractDetails(_contractId, token);
                }
                catch (System.OperationCanceledException)
                {

                }
            }
        }

        /// <summary>
        /// Fetches the wage scale headers for the current contract, starting from the pay period
        /// start date. The old list is emptied and dropped first, so WageScales is null while the
        /// request runs and stays null if the request is cancelled.
        /// </summary>
        async Task GetWageScaleHeaders(System.Threading.CancellationToken token)
        {
            if (WageScales != null)
            {
                WageScales.Clear();
                WageScales = null;
            }

            var request = new CrewPayScaleHeadersRequest();
            request.ContractId = _contractId;
            request.FromDate = _payStartDate;
            try
            {
                WageScales = await VMService.DataService.CrewingDataserviceAPI.GetPayRollPayScaleHeaders(request, token);
            }
            catch (System.OperationCanceledException)
            {

            }
        }
        /// <summary>
        /// Opens the crew contract start view for the stored crew, vessel, service and contract
        /// ids. The CrewWorkingListViewModel asks the crew view to open on the service record tab's
        /// contractuals sub-tab. With a blank contract id, nothing happens beyond building that
        /// object.
        /// </summary>
        void NavigateToCrewContract()
        {
            var crewBioDataInput = new CrewWorkingListViewModel(NavigationContext, false)
            {
                CrewId = CrewId,
                CrewForeName = CrewFirstName,
                CrewSurName = CrewLastName,
                TabToBeSelected = CrewBioDataTab.ServiceRecordTab,
                SubTabToBeSelected = CrewBioDataSubTab.Contractuals
            };

            if (!string.IsNullOrWhiteSpace(_contractId))
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateContractStartView(_crewId, _vesselId, _serviceId, _contractId, null, _isContractPermanent, crewBioDataInput, null);
            }

        }
        /// <summary>
        /// Turns _crewStatusId into the status text, colour and two-letter code shown in the
        /// header. The description comes from matching the key to a PayrollStatus member, and the
        /// colour and code come from the first matching branch below. A blank status changes
        /// nothing. A key that matches none of the listed branches updates only the description and
        /// keeps the earlier colour and code.
        /// </summary>
        public void SetStatus()
        {
            if (!string.IsNullOrWhiteSpace(_crewStatusId))
            {
                StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), _crewStatusId)));
                if (EnumsHelper.GetKeyValue(PayrollStatus.InProgress).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Red;
                    StatusShortCode = "IP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Open).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Green;
                    StatusShortCode = "OP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.AwaitingSignature).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Red;
                    StatusShortCode = "AS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingApproval).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Amber;
                    StatusShortCode = "PC";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.AwaitingApproval).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Purple;
                    StatusShortCode = "AA";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PaymentProcessed).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Olive;
                    StatusShortCode = "PP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingPayment).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Orange;
                    StatusShortCode = "PG";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingSendingToAccounts).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Teel;
                    StatusShortCode = "PS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.OnHold).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Blue;
                    StatusShortCode = "OS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.VerifyTotalEarnings).Equals(_crewStatusId))
                {
                    StatusColour = KPI.Violet;
                    StatusShortCode = "VE";
                }
            }
        }
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;; any other parameter, including null, makes
        /// the refresh do nothing. The dictionary supplies the period, the vessel and a CrewDetail
        /// entry, which is read as one of two summary response types that hold the same data under
        /// different member names.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                if (inputParameter != null && inputParameter != null)
                {
                    // When a key is absent, the optional entries fall back to null, or to
                    // default(DateTime) for the start date.
                    PeriodDate = inputParameter.ContainsKey("PayRollPeriodDate") ? inputParameter["PayRollPeriodDate"] as string : null;
                    VesselName = inputParameter.ContainsKey("VesselName") ? inputParameter["VesselName"] as string : null;
                    _vesselId = inputParameter.ContainsKey("VesselId") ? inputParameter["VesselId"] as string : null;
                    _payStartDate = inputParameter.ContainsKey("PayRollPeriodStartDate") ? (DateTime)inputParameter["PayRollPeriodStartDate"] : default(DateTime);
                    // A CrewEarningDeductionSummaryResponse carries the status as CrewStatus. Any
                    // other value is read as a PayrollCrewSummaryResponse, whose status is
                    // PaymentStatusId.
                    if (inputParameter["CrewDetail"] is CrewEarningDeductionSummaryResponse)
                    {
                        CrewEarningDeductionSummaryResponse CrewDetail = inputParameter["CrewDetail"] as CrewEarningDeductionSummaryResponse;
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

                        PayrollCrewSummaryResponse CrewViewModel = inputParameter["CrewDetail"] as PayrollCrewSummaryResponse;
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
                    // Runs only after the status id is stored, because SetStatus reads
                    // _crewStatusId.
                    SetStatus();
                }

                // The fetches below use the token taken after ReleaseCurrentCancelationToken. The
                // SelectedWageScale setter also calls GetCurrentCancellationToken when the
                // earnings load starts.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    // Contract details and wage scales do not depend on each other, so they load
                    // concurrently. Each method handles its own cancellation, and the finally
                    // block removes the busy flag even if one of them throws.
                    await Task.WhenAll(
                        GetPayrollCrewContractDetails(token),
                        GetWageScaleHeaders(token)
                        );
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Selecting the first scale goes through the setter and so starts
                // GetEarningsAndContribution. With no scales, the previous selection and lists are
                // left as they were.
                if (WageScales != null && WageScales.Any())
                {
                    SelectedWageScale = WageScales.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Releases the pay item lists through their own Cleanup, drops the cached command, the
        /// selection, the contract details and the wage scales, and then calls the base cleanup
        /// last.
        /// </summary>
        public override void Cleanup()
        {

            _navigateToCrewContractCommand = null;

            if (PayItemForEarnings != null)
            {
                PayItemForEarnings.Cleanup();
                PayItemForEarnings = null;
            }

            if (PayItemForContribution != null)
            {
                PayItemForContribution.Cleanup();
                PayItemForContribution = null;
            }
            if (SelectedWageScale != null)
            {
                SelectedWageScale = null;
            }

            if (CrewContractDetails != null)
            {
                CrewContractDetails = null;
            }

            if (WageScales != null)
            {
                WageScales.Clear();
                WageScales = null;
            }
            base.Cleanup();
        }
        

    }
}
