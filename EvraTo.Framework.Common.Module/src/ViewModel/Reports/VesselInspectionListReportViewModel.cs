/*
 * Collects a date range and queues the fleet inspection summary report as a PDF export for the
 * fleet given in the constructor parameters. Initialise builds the vessel lookup and the
 * validation rules. PrintCommand runs Print, which validates the dates and then starts PrintAsync
 * without awaiting it. PrintAsync fetches the report definition, fills the user, date and fleet
 * parameters, and hands it to VesselReportServices with a ProgressIndicator, keeping the returned
 * request id. The outcome arrives later through the notification service's queue event, which
 * ReportCreated matches against that id; the subscription made in the constructor is removed in
 * Cleanup.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    using System;
    using System.Threading.Tasks;

    using CommonServiceLocator;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Contracts.DtoClasses.ReportLightTypes;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
    using EvraTo.Framework.Common.ViewModel;

    #region VesselInspectionListReportViewModel Class

    /// <summary>
    /// Class VesselInspectionListReportViewModel.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public partial class VesselInspectionListReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplies the FleetId sent as the report's fleet parameter; it is set once in the
        /// constructor.
        /// </summary>
        private readonly VesselInspectionListReportViewModelParameters parameters;

        #region Fields

        /// <summary>
        /// Created on demand by CreateProgess for an export and released by its own
        /// ProgressComplete handler.
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// Id of the latest queued request. It is cleared at the start of each print and compared
        /// with incoming queue responses in ReportCreated.
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// Built in Initialise with VesselLookupControl_SelectedItemChanged as its callback, which
        /// copies the chosen vessel's id into VesselId.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookupControl;

        /// <summary>
        /// Will determine whether the result is to be displayed as Pdf
        /// </summary>        
        private bool _isPDF = true;

        /// <summary>
        /// To hold From date property
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// To Hold To date property
        /// </summary>
        private DateTime? _toDate;

        private string _vesselId;

        private bool _isExcel;

        private RelayCommand _printCommand;

        #endregion Fields

        #region Constructor

        public VesselInspectionListReportViewModel(VesselInspectionListReportViewModelParameters parameters)
            : base("Fleet Inspection Summary Report", "Fleet Inspection Summary Report")
        {
            // Design-time sample data only: a lookup holding one sample vessel and a range from
            // one day ago to now, so the designer has values to render.
            if (this.IsInDesignMode)
            {
                this.VesselLookupControl = new VesselLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, false);
                this.VesselLookupControl.SelectedItem = new BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper>()
                {
                    Entity = new Lookups.Data.VesselLookupWrapper(entity: new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail { VesselId = "Glas001", 
                                                                                                                                           VesselName = "Sample Vessel",
                                                                                                                                           AccountingCompanyId = "1001"
                                                                                                                                       })};


                this.FromDate = DateTime.Now.AddDays(-1);
                this.ToDate = DateTime.Now;
            }
            // Subscribes to every queue response the service raises; the service's event keeps a
            // reference to this instance until Cleanup removes the handler.
            ServiceLocator.Current.GetInstance<Services.INotificationService>().OnQueueResponseReceived += ReportCreated;
            this.parameters = parameters;
        }
        #endregion
        #region Properties

        public ProgressIndicator Progress
        {
            get { return this._progress; }
            set { this.Set(() => this.Progress, ref this._progress, value); }
        }

        public VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return this._vesselLookupControl;
            }
            set
            {
                this.Set(() => this.VesselLookupControl, ref this._vesselLookupControl, value);
            }
        }

        #endregion

        #region Controls
        public DateTime? FromDate
        {
            get
            {
                return this._fromDate;
            }
            set
            {
                this.Set(() => this.FromDate, ref this._fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return this._toDate;
            }
            set
            {
                this.Set(() => this.ToDate, ref this._toDate, value);
            }
        }

        public string VesselId
        {
            get
            {
                return this._vesselId;
            }
            set
            {
                this.Set(() => this.VesselId, ref this._vesselId, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is PDF.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is PDF; otherwise, <c>false</c>.
        /// </value>
        public bool IsPDF
        {
            get
            {
                return this._isPDF;
            }
            set
            {
                this.Set(() => this.IsPDF, ref this._isPDF, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is excel or not
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is excel; otherwise, <c>false</c>.
        /// </value>
        public bool IsExcel
        {
            get
            {
                return this._isExcel;
            }
            set
            {
                this.Set(() => this.IsExcel, ref this._isExcel, value);
            }
        }
        #endregion
        #region Initialize
        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Created here with the navigation context available at initialisation. The rules are
            // added afterwards so that Validate in Print has them to check.
            this.VesselLookupControl = new VesselLookupControlViewModel(this.NavigationContext, this.VesselLookupControl_SelectedItemChanged, false);
            this.CreateValidationRules();
        }
        #endregion

        #region Commands
        public RelayCommand PrintCommand => this._printCommand ?? (this._printCommand = new RelayCommand(this.Print));

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanClose()
        {
            // While any busy mark is outstanding, such as from an unfinished print, the page
            // refuses to close.
            return !this.IsBusy;
        }

        #endregion

        #region Methods
        #region Progress
        /// <summary>
        /// Creates the progess.
        /// </summary>
        private void CreateProgess()
        {
            // Only one indicator exists at a time. A second print before the first completes
            // reuses it, so the completion handler is never attached twice.
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Reports the created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="reportResponse">The report response.</param>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Responses for any other request id are ignored; only the id returned by the latest
            // export matches.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, this._reportRequestId))
            {
                // PrintAsync has already released its busy mark, so none is removed here.
                if (reportResponse.IsSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Normal, "The vessel order status report has been downloaded successfully");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "The vessel order status report has failed");
                }
            }
        }

        /// <summary>
        /// To Create Validation
        /// </summary>
        private void CreateValidationRules()
        {
            this.AddPropertyValidation(() => this.FromDate, () =>
            {
                // Makes From date required. Validate in Print fails while it is empty, which
                // PrintAsync depends on when it reads FromDate.Value.
                if ((!this.FromDate.HasValue) && (!this.FromDate.HasValue))
                {
                    return "From date should not be empty.";
                }

                return null;
            });

            this.AddPropertyValidation(() => this.ToDate, () =>
            {
                if ((!this.ToDate.HasValue) && (!this.ToDate.HasValue))
                {
                    return "To date should not be empty.";
                }

                // Equal dates pass, while a ToDate one day before FromDate fails. The check sits
                // on ToDate, so the message is shown against that field.
                if (this.FromDate.HasValue && this.ToDate.HasValue && this.ToDate < this.FromDate)
                {
                    return "To Date should be greater than or equal to From Date.";
                }

                return null;
            });
        }

        #endregion

        #region Print
        /// <summary>
        /// Prints this instance.
        /// </summary>
        private void Print()
        {
            // A failed validation stops here and no request is made. The task is not awaited, so
            // PrintAsync reports its own outcome through dialogs.
            if (this.Validate())
            {
                var t = this.PrintAsync();
            }
        }

        private async Task<string> GetLoggedInUser()
        {
            User reportedBy = null;

            // Adds its own busy mark and replaces the shared cancellation token, nested inside the
            // busy mark PrintAsync already holds.
            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                reportedBy = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                //Its ok to ignore this, it happens when our Async operation is cancelled due to rapid navigation.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The user id is returned only when the user also has a non-blank display name.
            // Otherwise, or after a cancellation, null is what gets sent as @userid.
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                return reportedBy.UserId;
            }

            return null;
        }

        private async Task PrintAsync()
        {
            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            this._reportRequestId = null;

            try
            {
                // Looks up the definition by the file name the enum helper gives for the
                // inspection summary entry; a null result shows a warning and leaves the id empty.
                ReportLight reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.MarineInspectionSummaryReport), token);

                if (reportRequest != null)
                {
                    var userId = await this.GetLoggedInUser();

                    // Parameters are matched by exact name with Equals, so each of the four names
                    // below must match the definition's spelling and case.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Equals("@userid"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { userId };
                        }

                        if (reportParameter.ParameterName.Equals("@dFrom"))
                        {
                            // Only the calendar date is kept and the kind is set to Unspecified. A
                            // value of 14:30 is sent as midnight of the same day, with no
                            // time-zone kind attached.
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { new DateTime((this.FromDate.Value.Date).Ticks, DateTimeKind.Unspecified) };
                        }

                        if (reportParameter.ParameterName.Equals("@dTo"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { new DateTime((this.ToDate.Value.Date).Ticks, DateTimeKind.Unspecified) };
                        }

                        if (reportParameter.ParameterName.Equals("@sFLT_ID"))
                        {
                            // The fleet comes from the constructor parameters, not from the vessel
                            // lookup; VesselId is not sent with the report.
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { this.parameters.FleetId };
                        }
                    }

                    this.CreateProgess();
                    var reportService = new VesselReportServices();
                    // GetLoggedInUser replaced the shared token, so the one held in token is no
                    // longer current; a fresh one is taken for the export call.
                    this.ReleaseCurrentCancelationToken();
                    token = this.CreateCurrentCancelationToken();
                    // The export receives the progress indicator, whose completion event later
                    // releases it through CleanupProgess.
                    this._reportRequestId = await reportService.ExportVesselReport(reportRequest, this.Progress, token);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                //Its ok to ignore this, it happens when our Async operation is cancelled due to rapid navigation.
            }
            finally
            {
                this.RemoveIsBusy();
                // No message appears on failure; the id was cleared when this run started.
                if (!string.IsNullOrWhiteSpace(this._reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Normal, "Report print request has been queued for processing.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Call Back
        /// </summary>
        /// <param name="selectedItem"></param>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper> selectedItem)
        {
            // A cleared selection stores an empty string rather than null.
            this.VesselId = (selectedItem != null) ? selectedItem.Entity.VesselId : string.Empty;
        }


        /// <summary>
        /// Cleanups the progess.
        /// </summary>
        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                // Detaching before dropping the reference stops the old indicator from calling
                // back into this page after a new one is created.
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        #endregion
        #region Cleanup
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the handler added in the constructor before the child lookup is cleaned up,
            // so ReportCreated gets no responses after the page closes.
            ServiceLocator.Current.GetInstance<Services.INotificationService>().OnQueueResponseReceived -= ReportCreated;
            this._printCommand = null;
            if (this.VesselLookupControl != null)
            {
                this.VesselLookupControl.Cleanup();
                this.VesselLookupControl = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Runs when the export's progress finishes and drops the indicator, so the next print
        /// builds a new one.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
    }

    #endregion
}
