/*
 * Sends a project code analysis report request, for a project and a date range, to the JS report
 * management service as a PDF recipe, and alerts whether the request started. The project lookup
 * reports selections through ProjectCode_SelectionChanged, which keeps the chosen identifier in
 * _projectCode. The date rules registered in Initialise require both dates and check their order.
 * PrintCommand runs Print, which starts PrintAsync only after validation passes, and PrintAsync
 * relies on that to read both dates without null checks.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

using Report = EvraTo.Framework.Common.ViewModel.Data.JsReportEnums.ReportShortId;
using ReportRecipe = EvraTo.Framework.Common.ViewModel.Data.JsReportEnums.Recipe;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class ProjectCodeAnalysisReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        private DateTime? _fromDate;

        private DateTime? _toDate;

        /// <summary>
        /// Identifier from the lookup; it is null until the first selection and empty after the
        /// selection is cleared, and either way it is sent as an empty string.
        /// </summary>
        private string _projectCode;

        private ProjectLookupControlViewModel _projectLookupControl;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the from date.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        /// <summary>
        /// Gets or sets the to date.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// Gets or sets the project lookup control.
        /// </summary>
        public ProjectLookupControlViewModel ProjectLookupControl
        {
            get { return _projectLookupControl; }
            set { Set(() => ProjectLookupControl, ref _projectLookupControl, value); }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectCodeAnalysisReportViewModel"/> class.
        /// </summary>
        public ProjectCodeAnalysisReportViewModel()
            : base("Project Code Analysis Report", "Project Code Analysis Report")
        {
            this.ProjectLookupControl = new ProjectLookupControlViewModel(this.NavigationContext, this.ProjectCode_SelectionChanged);
        }

        #endregion Constructor

        #region Commands

        private RelayCommand _printCommand;
        /// <summary>
        /// Gets the print command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        #endregion Commands

        #region Public Methods

        protected override void Initialise()
        {
            // Passing ProjectCode_SelectionChanged makes selections in the lookup flow into
            // _projectCode.
            this.ProjectLookupControl = new ProjectLookupControlViewModel(this.NavigationContext, this.ProjectCode_SelectionChanged);
            this.CreateValidationRules();
        }

        public override bool CanClose()
        {
            // Closing is refused while a report request holds the busy count.
            return !IsBusy;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Print the Pdf file.
        /// </summary>
        private void Print()
        {
            // Validation must pass first, because PrintAsync reads FromDate.Value and ToDate.Value
            // directly.
            if (this.Validate())
            {
                Task printTask = this.PrintAsync();
            }
        }

        /// <summary>
        /// Print the Pdf file.
        /// </summary>
        private async Task PrintAsync()
        {
            this.AddIsBusy();
            bool response = false;
            var reportShortId = Report.ProjectCodeAnalysis;
            var recipe = ReportRecipe.PDF;
            // A project is optional: with no selection the request carries an empty project code.
            var projectCode = this._projectCode ?? string.Empty;
            // Only the date part is kept; for example, a FromDate of 14:30 becomes midnight of the
            // same day.
            var fromDate = FromDate.Value.Date;
            var todate = ToDate.Value.Date;
            // Each date is rebuilt from its ticks with DateTimeKind.Unspecified, which drops any
            // Local or Utc kind the picked value carried, so the sent value has no time-zone
            // marking.
            var reportRequest = new JsReportRequest(reportShortId, recipe, null, new
            {
                projectCode = projectCode,
                fromDate = new DateTime(fromDate.Ticks, DateTimeKind.Unspecified),
                toDate = new DateTime(todate.Ticks, DateTimeKind.Unspecified)
            });

            try
            {
                // Uses the current cancellation token without creating a new one; a cancelled call
                // leaves response false and leads to the failure alert.
                response = await this.VMService.DataService.JSReportManagementAPI.GetReportData(reportRequest, null, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The alert reports only whether the request started; no request id is kept and no
            // queue notification is awaited here.
            if (response)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success,
                    "A request for generating report has been initiated.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error,
                    "Failed to generate report.");
            }
        }

        /// <summary>
        /// Create validation rules
        /// </summary>
        private void CreateValidationRules()
        {
            this.AddPropertyValidation(() => this.FromDate,
                () =>
                {
                    // Null rather than an empty string marks a valid value in these rules.
                    string errorMessage = null;
                    if (!this.FromDate.HasValue && !this.FromDate.HasValue)
                    {
                        errorMessage = "From date should not be empty.";
                    }

                    return errorMessage;
                });

            this.AddPropertyValidation(() => this.ToDate,
                () =>
                {
                    string errorMessage = null;
                    if (!this.ToDate.HasValue && !this.ToDate.HasValue)
                    {
                        errorMessage = "To date should not be empty.";
                    }

                    // This check runs after the empty check and compares dates only, so on the
                    // same day a FromDate of 18:00 and a ToDate of 08:00 pass.
                    if (FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                    {
                        errorMessage = "To Date should be greater than or equal to From Date.";
                    }

                    return errorMessage;
                });
        }

        private void ProjectCode_SelectionChanged(LookupViewModel selectedItem)
        {
            // A cleared selection stores an empty string.
            this._projectCode = selectedItem != null ? selectedItem.Identifier : string.Empty;
        }

        #endregion Private Methods

        /// <summary>
        /// Does memory cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Only the lookup needs explicit cleanup; this class makes no notification
            // subscription.
            if (this._projectLookupControl != null)
            {
                this._projectLookupControl.Cleanup();
                this._projectLookupControl = null;
            }

            base.Cleanup();
        }
    }
}
