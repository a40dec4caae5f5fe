/*
 * Exports a spare-usage list for one vessel as an Excel report over a date range of at most 31
 * calendar days. RefreshAsync takes the vessel id from a PMSNavigationParameter and loads the
 * vessel header shown in the view. It then reads the vessel attribute that decides whether spare
 * prices are reported in USD. Initialise registers the date rules, and the print command checks
 * them before running PrintAsync. PrintAsync fetches the report definition, fills in the vessel,
 * dates and USD flag, and runs the export with a progress indicator. The dialog closes once the
 * export ends, is cancelled, or finds no definition.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using System.Threading;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using System.Linq;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class SpareUsageListReportViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        private string _vesselId;
        /// <summary>
        /// False unless the vessel has the ShowSparesPriceInUSD attribute with a value; sent as the
        /// IsUsd parameter.
        /// </summary>
        private bool _showUsd;
        /// <summary>
        /// Nullable so the rules can report a blank date; both dates start empty, so the user must
        /// enter them.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private ProgressIndicator _progress;
        /// <summary>
        /// Created on the first refresh, reused on later ones, and cleaned up in Cleanup.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private RelayCommand _printCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// FromDate
        /// </summary>
        public DateTime? FromDate
        {
            get => _fromDate;
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        /// <summary>
        /// ToDate
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// Gets or sets the Progress
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Get VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets the print command
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // Has no CanExecute predicate; Print checks validity itself.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }
        #endregion
         
        #region Constructors       
        /// <summary>
        /// Default constructor
        /// </summary>
        public SpareUsageListReportViewModel() : base("Spare Usage List Report", "Spare Usage List Report", null)
        {

        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Only registers the date rules before the view is used.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidationRules();
        }

        /// <summary>
        /// Refresh the data
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type skips both loads and keeps the previous vessel data.
            var param = parameter as PMSNavigationParameter;
            if (param != null)
            {
                _vesselId = param.VesselId;
                // The header load is awaited before the attribute load, so the two calls run one
                // after the other.
                await GetVesselHeaderDetail(_vesselId);
                await GetVesselSpecificAttributes();                
            }
        }
        #endregion

        #region Private Methods

        private void CreateValidationRules()
        {
            // Each rule returns an empty string when valid and a message otherwise.
            AddPropertyValidation(() => FromDate, () =>
            {
                string errorMessage = string.Empty;
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    errorMessage = "From date cannot be blank";
                }

                return errorMessage;
            });

            // The checks run in order and stop at the first failure: blank, then To before From,
            // then a span that is too long.
            AddPropertyValidation(() => ToDate, () =>
            {
                string errorMessage = string.Empty;
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    errorMessage = "To date cannot be blank";
                }
                else if (FromDate.HasValue && ToDate.HasValue && ToDate.Value < FromDate.Value)
                {
                    // Compares full DateTime values, so the time parts count as well as the dates.
                    errorMessage = "To Date should be greater than to From Date";
                }
                else if (FromDate.HasValue && ToDate.HasValue && (ToDate.Value - FromDate.Value).Days > 30)
                {
                    // The span is measured in whole days: day 1 to day 31 gives 30 and passes,
                    // while day 1 to day 1 of the next 31-day month gives 31 and fails.
                    errorMessage = "Max 31 days spare usage report can be print";
                }
                return errorMessage;

            });
        }

        private void CreateProgess()
        {
            if (Progress == null)
            {
                // Reuses an existing indicator instead of adding a second handler.
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // On completion, the handler is detached and the indicator is dropped.
            CleanupProgess();
        }

        private void Print()
        {
            // Validate runs the rules above; when it fails nothing is exported.
            bool isValid = this.Validate();
            if (isValid)
            {
                // Fire-and-forget; PrintAsync manages busy state and closing itself.
                _ = PrintAsync();
            }
        }
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token for this run, created after the previous one is released; it is passed
            // to both the lookup and the export.
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // Looks up the stored report definition by the key of
                // ReportMaster.SpareUsageListReport; a null result is handled by the else branch.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename
                (EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.SpareUsageListReport), token);
                if (reportRequest != null)
                {
                    // This report is exported as Excel rather than PDF.
                    reportRequest.ReportFormat = ReportExportTypes.EXCEL;
                    // An else-if chain with Contains matching, so each parameter receives only the
                    // first value whose text its name includes.
                    foreach (var p in reportRequest.ReportParameters)
                    {
                        if (p.ParameterName.Contains("@sVesId"))
                        {
                            p.ValueToSet = new List<object> { _vesselId };
                        }
                        else if (p.ParameterName.Contains("@dFromDate"))
                        {
                            p.ValueToSet = new List<object> { FromDate };
                        }
                        else if (p.ParameterName.Contains("@dToDate"))
                        {
                            // ToDate passed validation, so it is non-null here. It is moved to
                            // 23:59:59 so usage recorded during the last day is included; for
                            // example, day 15 at midnight becomes day 15 at 23:59:59.
                            p.ValueToSet = new List<object> { new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day, 23, 59, 59) };
                        }
                        else if (p.ParameterName.Contains("IsUsd"))
                        {
                            // Value set by RefreshAsync; it stays false if no refresh has run.
                            p.ValueToSet = new List<object> { _showUsd };
                        }
                    }

                    // Created only once a definition exists.
                    CreateProgess();
                    VesselReportServices reportServices = new VesselReportServices();
                    await reportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs after success, cancellation or a missing definition, removing the busy mark
                // and closing the dialog in each case.
                RemoveIsBusy();
                Close();
            }
        }
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Created once with this view model's navigation context and ID, then reused.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            // The id must be set before RefreshDetail, which loads the header for it.
            VesselHeaderDetail.VesselId = vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private async Task GetVesselSpecificAttributes()
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            // Marks the view model busy for the attribute request; the finally block removes the
            // mark.
            AddIsBusy();
            try
            {
                // A blank id skips the request, which leaves the list null and the USD flag false.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Requests only the ShowSparesPriceInUSD attribute type.
                    GetVesselSpecificAttributesRequest req = new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.ShowSparesPriceInUSD
                        }
                    };

                    // Uses the token that is current at that moment instead of creating a new one;
                    // a cancellation leaves the list null.
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(req, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Finds the attribute by the lookup code of ShowSparesPriceInUSD; when it is absent,
            // the flag is reset to false rather than kept from an earlier vessel.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ShowSparesPriceInUSD)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ShowSparesPriceInUSD));
                // An attribute that is present but has a null ValueBit also counts as false.
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _showUsd = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _showUsd = false;
                }
            }
            else
            {
                _showUsd = false;
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is removed before the reference is cleared, so the indicator no
                // longer refers to this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        /// <summary>to finalize/perform cleanup operations before 
        /// it is reclaimed by garbage collection. </summary>
        public override void Cleanup()
        {
            // Drops the command, cleans up and releases the header view model, and detaches the
            // progress indicator before base cleanup.
            if (_printCommand != null)
            {
                _printCommand = null;
            }
            if (_vesselHeaderDetail != null)
            {
                // The header view model gets its own cleanup before the reference is dropped.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
