/*
 * Drives an order accruals report screen where the user picks an office or a vessel, a date range
 * and PDF or Excel output, then queues the report for generation. Initialise builds the empty
 * office list and the vessel lookup and registers validation, and RefreshAsync then fills the
 * office list. PrintCommand runs Print, which validates and starts PrintAsync. PrintAsync fills
 * the report definition's parameters from the current selections and stores the request id it gets
 * back. The queue-response handler wired in the constructor alerts only for that id, and Cleanup
 * detaches it.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class OrderAccrualsReportViewModel : BaseNavigationViewModel
    {
        #region Private Member(s)

        private string _reportRequestId;
        private SpecialisedObservableCollection<LookupViewModel> _offices;
        private LookupViewModel _selectedOffice;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _isPDF = true;
        private bool _isExcel;
        private bool _isVessel;
        private VesselLookupControlViewModel _vesselLookupControl;
        private string _coyId;
        private string _vesselName;

        #endregion

        #region Public Propert(ies)

        public SpecialisedObservableCollection<LookupViewModel> Offices { get { return _offices; } set { Set(() => Offices, ref _offices, value); } }

        public LookupViewModel SelectedOffice { get { return _selectedOffice; } set { Set(() => SelectedOffice, ref _selectedOffice, value); } }

        public DateTime? FromDate { get { return _fromDate; } set { Set(() => FromDate, ref _fromDate, value); } }

        public DateTime? ToDate { get { return _toDate; } set { Set(() => ToDate, ref _toDate, value); } }

        public bool IsPDF { get { return _isPDF; } set { Set(() => IsPDF, ref _isPDF, value); } }

        public bool IsExcel { get { return _isExcel; } set { Set(() => IsExcel, ref _isExcel, value); } }

        public bool IsVessel { get { return _isVessel; } set { if (Set(() => IsVessel, ref _isVessel, value)) { OnIsVesselChanged(); OnSelectedOfficeChange(); } } }

        public VesselLookupControlViewModel VesselLookupControl { get { return _vesselLookupControl; } set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); } }

        public string CoyId { get { return _coyId; } set { Set(() => CoyId, ref _coyId, value); } }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Design mode gets sample dates, one office and a sample vessel so the view can render
        /// without services.
        /// </summary>
        public OrderAccrualsReportViewModel() : base("Order Accruals Report", "Order Accruals Report", null)
        {
            if (IsInDesignMode)
            {
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;
                Offices = new SpecialisedObservableCollection<LookupViewModel>();
                Offices.Add(new LookupViewModel() { Identifier = "SYST00000001", Description = "Example Office" });
                SelectedOffice = Offices.FirstOrDefault();
                VesselLookupControl = new VesselLookupControlViewModel(DefaultNavigationContext.DesignContext(), null, false)
                {
                    SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                    {
                        Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = "Glas001", VesselName = "Sample Vessel", AccountingCompanyId = "1001" })
                    }
                };
            }

            // The handler is attached even in design mode, and the notification service keeps this
            // instance reachable until Cleanup removes it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion

        #region Protected Member(s)

        protected override void Initialise()
        {
            Offices = new SpecialisedObservableCollection<LookupViewModel>();

            // The lookup calls VesselLookupControl_SelectedItemChanged on each selection, which is
            // the only place CoyId and the vessel name get filled.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext,
                VesselLookupControl_SelectedItemChanged,
                new VesselLookupParameter() { IsFetchActiveUserResVessel = true }, false);

            // Set only returns true on a real change, so on a fresh instance this leaves the field
            // false and neither change handler runs.
            IsVessel = false;

            // Rules are registered after the properties exist, so the validation lambdas read the
            // initialised state.
            CreateValidationRules();
        }

        /// <summary>
        /// Only the IsVessel setter calls this. Entering vessel mode drops the office choice, and
        /// any mode switch clears the date range.
        /// </summary>
        private void OnSelectedOfficeChange()
        {
            if (SelectedOffice != null && IsVessel)
            {
                SelectedOffice = null;
            }

            FromDate = null;
            ToDate = null;
        }

        #endregion

        #region Public Member(s)

        public override async Task RefreshAsync(object parameter)
        {
            List<Lookup> result = null;

            // PrintAsync uses the same release-then-create pair, so both operations share the
            // current-token slot.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy mark is
            // released even on cancellation. CanClose relies on it.
            AddIsBusy();

            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { CompanyTypeEnum.Office }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled fetch leaves result null, so nothing is added. Results are appended to
            // whatever Offices already holds.
            if (Offices != null && result != null)
            {
                Offices.AddRange((result.Select(x => new LookupViewModel(x, NavigationContext))).ToList());
            }
        }

        public override bool CanClose()
        {
            return !IsBusy;
        }

        #endregion

        #region Command(s)

        private RelayCommand _printCommand = null;

        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        #endregion

        #region Event(s)

        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // The field is written directly rather than through VesselName, so no VesselName
            // change notification is raised here. A null selection empties both values, which then
            // fails the "Select Vessel" rule.
            CoyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
            _vesselName = selectedItem != null ? selectedItem.Entity.VesselName : string.Empty;
        }

        private void OnIsVesselChanged()
        {
            // Leaving vessel mode drops the selected vessel, and CoyId is nulled so a stale
            // company id cannot reach a later print.
            if (!IsVessel && VesselLookupControl != null && VesselLookupControl.SelectedItem != null)
            {
                VesselLookupControl.SelectedItem = null;
            }

            FromDate = null;
            ToDate = null;
            CoyId = null;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Only the response whose id matches the last request started here is handled.
            // Responses for other screens or earlier requests are ignored. PrintAsync has already
            // released its busy mark.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "The order accrual report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "The order accrual report has failed.");
                }
            }
        }

        private void CreateValidationRules()
        {
            // FromDate is required whichever mode is active.
            AddPropertyValidation(() => FromDate, () =>
            {
                var errorMessage = string.Empty;

                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    errorMessage = "From date should not be empty.";
                }

                return errorMessage;
            });

            // ToDate may be empty, and only the ordering is checked. With From on the 10th and To
            // on the 9th the rule fails, while From and To on the same day pass.
            AddPropertyValidation(() => ToDate, () =>
            {
                var errorMessage = string.Empty;

                if (FromDate.HasValue && ToDate.HasValue && ToDate < FromDate)
                {
                    errorMessage = "To Date should be greater than or equal to From Date.";
                }

                return errorMessage;
            });

            // An office is required only outside vessel mode, so PrintAsync can read
            // SelectedOffice without a null check in that branch.
            AddPropertyValidation(() => SelectedOffice, () =>
            {
                return SelectedOffice == null && !IsVessel  ? "Select office" : string.Empty;
            });

            // In vessel mode a company id is required. It comes only from the vessel lookup
            // callback.
            AddPropertyValidation(() => CoyId, () =>
            {
                if (IsVessel && string.IsNullOrWhiteSpace(CoyId))
                {
                    return "Select Vessel";
                }

                return null;
            });
        }

        /// <summary>
        /// PrintAsync is started without awaiting, and it reports its outcome through its own
        /// alerts.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                var t = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            // Clearing the id before the request means ReportCreated ignores responses to the
            // previous print, and the finally block reports an error unless this request returns a
            // new id.
            _reportRequestId = null;
            AddIsBusy();

            try
            {
                // IsExcel picks both the report definition and, below, its export format. When it
                // is false the PDF definition and format are used.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? ReportMaster.PurchasingOrderAccrualsExcelReport.GetKeyValue() : ReportMaster.PurchasingOrderAccrualsReport.GetKeyValue(), token);

                if (reportRequest != null)
                {

                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel : ReportExportTypes.Pdf;

                    // Parameters are matched by substring, and each test runs independently, so a
                    // name matching several tests keeps the last value assigned. In vessel mode
                    // "@Coy_id" gets CoyId and any "OfficeName" parameter receives the vessel
                    // name. Otherwise "@officeId" and "OfficeName" take the office's identifier
                    // and description. The two date parameters are filled in both modes.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (IsVessel)
                        {
                            if (reportParameter.ParameterName.Contains("@Coy_id"))
                            {
                                reportParameter.ValueToSet = new List<object>() { CoyId };
                            }

                            if (reportParameter.ParameterName.Contains("OfficeName"))
                            {
                                reportParameter.ValueToSet = new List<object>() { _vesselName };
                            }

                        }
                        else
                        {
                            if (reportParameter.ParameterName.Contains("@officeId"))
                            {
                                reportParameter.ValueToSet = new List<object>() { SelectedOffice.Identifier };
                            }

                            if (reportParameter.ParameterName.Contains("OfficeName"))
                            {
                                reportParameter.ValueToSet = new List<object>() { SelectedOffice.Description };
                            }
                        }
                        
                        if (reportParameter.ParameterName.Contains("@fromDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate };
                        }

                        if (reportParameter.ParameterName.Contains("@toDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ToDate };
                        }
                    }

                    // The returned id is what ReportCreated compares each queue response against.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // The id is still empty here, so the finally block follows this with its own
                    // error alert.
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();

                // The message depends on whether a request id is held. When the report definition
                // was not found or the call was cancelled, the id stays cleared.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Report print request has been queued for processing.");
                }
            }
        }

        public override void Cleanup()
        {
            // The handler is detached first so no queue response reaches a view model being torn
            // down.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            _printCommand = null;

            if (Offices != null)
            {
                Offices.Cleanup();
                Offices = null;
            }

            if (SelectedOffice != null)
            {
                SelectedOffice.Cleanup();
                SelectedOffice = null;
            }

            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            // The base cleanup runs last, after this class's own collections and lookup are
            // released and nulled.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Both this setter and the lookup callback write _vesselName, which is what PrintAsync
        /// sends as "OfficeName" in vessel mode.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }
    }
}
