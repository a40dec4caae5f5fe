/*
 * A dialog view model that lets the user pick a payroll client (vessel) and a year, loads that
 * client's pay periods for the year, and requests a PDF cover page report for the chosen period.
 * Choosing a client in the lookup and changing the year both go through
 * OnPayRollYearSelectionChanged, which clears the period list and selection and then reloads them
 * from the gross payroll service. The print command first validates that a client and a period are
 * chosen. It then fetches the report definition, fills its PayId parameter, prefixes the report
 * name and submits the request. Initialise creates the lookup, sets the year and registers the
 * validation rules.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using EvraTo.Framework.Resource.Services;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports
{
    public class MonthlyCoverPageReportDilogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel name of the chosen client, kept apart from SelectedClientId; ExecutePrint
        /// requires it and uses it as the prefix of the report name.
        /// </summary>
        private string _selectedClientVessel;

        private PayrollClientLookupControlViewModel _clientLookup;
        public PayrollClientLookupControlViewModel ClientLookup
        {
            get { return _clientLookup; }
            set { Set(() => ClientLookup, ref _clientLookup, value); }
        }

        private SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> _payPeriodList;
        public SpecialisedObservableCollection<PayrollPeriodHeaderViewModel> PayPeriodList
        {
            get { return _payPeriodList; }
            set { Set(() => PayPeriodList, ref _payPeriodList, value); }
        }

        private PayrollPeriodHeaderViewModel _payperiodSelectedItem;
        /// <summary>
        /// Gets or sets the selected pay period.
        /// </summary>
        /// <value>The selected pay period.</value>
        public PayrollPeriodHeaderViewModel PayPeriodSelectedItem
        {
            get { return _payperiodSelectedItem; }
            set { Set(() => PayPeriodSelectedItem, ref _payperiodSelectedItem, value); }
        }

        private string _selectedClientId;
        public string SelectedClientId
        {
            get { return _selectedClientId; }
            set { Set(() => SelectedClientId, ref _selectedClientId, value); }
        }

        private DateTime? _payrollYear;
        public DateTime? PayrollYear
        {
            get { return _payrollYear; }
            set
            {
                // Set returns true only when the value changed, so assigning the same year does
                // not reload; the reload task is discarded and not awaited.
                if (Set(() => PayrollYear, ref _payrollYear, value))
                {
                    _ = OnPayRollYearSelectionChanged(value);
                }
            }
        }

        private RelayCommand _printCommand;
        /// <summary>
        /// Gets the print command.
        /// </summary>
        /// <value>
        /// The print command.
        /// </value>
        public RelayCommand PrintCommand
        {
            get
            {
                // The command is built lazily on first access; Cleanup nulls the field, so a later
                // access builds a new one.
                return _printCommand
                    ?? (_printCommand = new RelayCommand(ExecutePrint));
            }
        }   

        public MonthlyCoverPageReportDilogViewModel(): base("Payroll Monthly Cover Page Report", "Payroll Monthly Cover Page Report")
        {

        }

        private void ExecutePrint()
        {
            // Validate runs the rules from AddValidationRules; the inner check also needs the
            // vessel name and a PayId with at least one character.
            if (Validate())
            {
                if (_selectedClientVessel != null && PayPeriodSelectedItem != null && PayPeriodSelectedItem.PayId.Any())
                {
                    // The report task is started without awaiting it, so the command returns while
                    // the request is still running.
                    _ = GeneratePayrollMonthlyCoverPageReport(PayPeriodSelectedItem.PayId, PayPeriodSelectedItem.PayPeriodStartDate, _selectedClientVessel);
                }
            }

        }

        private async Task GeneratePayrollMonthlyCoverPageReport(string payId, DateTime selectedPayPeriod, string selectedClientVessel)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                AddIsBusy();
                // The report definition is looked up by its file name key; a null result leads to
                // the "No details found." alert instead of a request.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.GrossPayrollMonthlyCoverPageReportUrl.GetKeyValue<ReportMaster>(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Contains rather than equality is used, so every parameter whose name
                        // includes "@PayId" gets the pay id as a single-item value list; other
                        // parameters keep what the definition supplied.
                        if (reportParameter.ParameterName.Contains("@PayId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { payId };
                        }
                    }

                    // For a vessel named Alpha and a period starting in March, the name becomes
                    // "Alpha_Mar", the four-digit year, " - " and the stored report name; the
                    // month text follows the current culture.
                    reportRequest.Name = selectedClientVessel + "_" + selectedPayPeriod.ToString("MMM yyyy") + " - " + reportRequest.Name;

                    string _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    // The request id returned by the shared API is passed to the common alert
                    // helper, which reports the outcome to the user.
                    Framework.GrossPayroll.ViewModel.Data.CommonFunctions.InitiateReportRequestAlert(_reportRequestId);

                    _reportRequestId = null;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Balances AddIsBusy above and runs even when the lookup or submission throws.
                RemoveIsBusy();
            }
        }

        private void AddValidationRules()
        {
            // Returning an empty string marks the property as valid.
            AddPropertyValidation(() => SelectedClientId, () => string.IsNullOrWhiteSpace(SelectedClientId) ? "please select payroll vessel." : string.Empty);
            AddPropertyValidation(() => PayPeriodSelectedItem, () => PayPeriodSelectedItem is null ? "please select payroll period." : string.Empty);
        }


        /// <summary>
        /// On Client Selected Event Handler.
        /// </summary>
        private async void OnClientSelectionChanged(PayrollClientLookupResponseViewModel selectedItem)
        {
            //If Client selection changed..setup the client id
            if ((selectedItem != null) && (selectedItem.Entity != null) && (!string.IsNullOrWhiteSpace(selectedItem.Entity.ClientIdentifier))) //first time this will be null
            {
                // A client with a non-blank identifier stores its id and vessel name, then reloads
                // the periods for the year already chosen.
                SelectedClientId = selectedItem.Entity.ClientIdentifier;
                _selectedClientVessel = selectedItem.Entity.VesselName;
                await OnPayRollYearSelectionChanged(PayrollYear);
            }
            else
            {
                // Without a usable client, the list, id and period are cleared; the vessel name is
                // left as it was, but validation then blocks printing because SelectedClientId is
                // empty.
                PayPeriodList = null;
                SelectedClientId = null;
                PayPeriodSelectedItem = null;
            }
        }

        /// <summary>
        /// Handles the Year Changed event.
        /// </summary>
        /// <param name="payrollYear"></param>
        /// <returns></returns>
        private async Task OnPayRollYearSelectionChanged(DateTime? payrollYear)
        {
            // Existing period items and the selection are cleared before a new list replaces them,
            // even when the new load returns nothing.
            if (PayPeriodList != null && PayPeriodList.Any()) //Cleanup if any payrolls already exist
            {
                // The old collection is cleaned up only when it has items, before the reference is
                // dropped.
                PayPeriodList.Cleanup();
            }
            PayPeriodList = null;
            PayPeriodSelectedItem = null;

            // Both a year and a client id are needed; otherwise the list stays null after the
            // clearing above.
            if (payrollYear.HasValue && (!string.IsNullOrEmpty(SelectedClientId)))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Stays null if the load is cancelled, which skips building a new list.
                var result = default(System.Collections.Generic.List<Contracts.Custom.GrossPayroll.PayrollPeriodHeader>);
                AddIsBusy();
                try
                {
                    // Only the Year of the date is sent, so any date within the same year returns
                    // the same periods.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollPeriodHeader(SelectedClientId, payrollYear.Value.Year, token);
                }
                catch (OperationCanceledException) { }

                finally
                {
                    RemoveIsBusy();
                }

                // An empty or cancelled result leaves the list empty, as it was cleared above.
                if (result != null && result.Any())
                {
                    // Each header is wrapped in a view model sharing this dialog's
                    // NavigationContext; no period is preselected.
                    PayPeriodList = new SpecialisedObservableCollection<PayrollPeriodHeaderViewModel>(result.Select(x => new PayrollPeriodHeaderViewModel(x, NavigationContext)));
                }
            }
        }

        protected override void Initialise()
        {
            // The lookup reports client changes through OnClientSelectionChanged.
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, OnClientSelectionChanged, true);
            // Setting the year runs the setter's reload, which at this point only clears because
            // no client is chosen yet.
            PayrollYear = DateTime.Now;
            AddValidationRules();
            base.Initialise();
        }

        public override void Cleanup()
        {
            // Fields are written directly, so no change notifications fire while the lookup,
            // period list and selected period are cleaned up before the base cleanup.
            if (_clientLookup != null)
            {
                _clientLookup.Cleanup();
                _clientLookup = null;
            }

            if (_payPeriodList != null)
            {
                _payPeriodList.Cleanup();
                _payPeriodList = null;
            }
            if (_payperiodSelectedItem != null)
            {
                _payperiodSelectedItem.Cleanup();
                _payperiodSelectedItem = null;
            }

            if (_selectedClientId != null)
            {
                _selectedClientId = null;
            }

            if (_selectedClientVessel != null)
            {
                _selectedClientVessel = null;
            }

            if (_payrollYear != null)
            {
                _payrollYear = null;
            }

            if (_printCommand != null)
            {
                _printCommand = null;
            }

            base.Cleanup();
        }
    }
}
