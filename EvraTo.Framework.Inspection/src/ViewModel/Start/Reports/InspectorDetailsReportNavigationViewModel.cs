/*
 * Collects the filter choices for an inspector details report and exports that report as a PDF.
 * RefreshAsync takes a navigation parameter, copies its dates and due-in options, preselects one
 * option, then loads the vessel's inspection types and preselects one of them. Every filter setter
 * re-raises command state, so the print command is enabled only when all four filters hold a
 * value. Printing looks up the report definition, fills its parameters from the filters and the
 * navigation parameter, and exports it while a ProgressIndicator reports progress; that indicator
 * is detached when it signals completion or when the export ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using CommandWpf = GalaSoft.MvvmLight.Command.RelayCommand;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    public class InspectorDetailsReportNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        private List<InspectionOverviewFilterResponse> _dueInTypeList;
        private InspectionOverviewFilterResponse _selectedDue;
        /// <summary>
        /// Set by RefreshAsync; supplies the vessel, user, fleet and menu type that PrintAsync
        /// sends as report parameters.
        /// </summary>
        private InspectionNavigationParameter _parameters;
        private List<InspectionTypeDetailResponse> _inspectionTypes;
        private InspectionTypeDetailResponse _selectedType;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Created just before an export and released afterwards, so it is null whenever no export
        /// is running.
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// Built lazily by PrintCommand and dropped by Cleanup, so the next access after Cleanup
        /// builds a new command.
        /// </summary>
        private CommandWpf _printCommand;
        #endregion Fields

        #region Properties

        public List<InspectionOverviewFilterResponse> DueInTypeList
        {
            get => _dueInTypeList;
            set => Set(() => DueInTypeList, ref _dueInTypeList, value);
        }

        /// <summary>
        /// Setting this re-evaluates CanPrint, as the SelectedType, FromDate and ToDate setters
        /// also do.
        /// </summary>
        public InspectionOverviewFilterResponse SelectedDue
        {
            get => _selectedDue;
            set
            {
                Set(() => SelectedDue, ref _selectedDue, value);
                RaiseCommandChanges();
            }
        }

        public InspectionNavigationParameter Parameters
        {
            get => _parameters;
            set => Set(() => Parameters, ref _parameters, value);
        }

        public List<InspectionTypeDetailResponse> InspectionTypes
        {
            get => _inspectionTypes;
            set => Set(() => InspectionTypes, ref _inspectionTypes, value);
        }

        public InspectionTypeDetailResponse SelectedType
        {
            get => _selectedType;
            set
            {
                Set(() => SelectedType, ref _selectedType, value);
                RaiseCommandChanges();
            }
        }

        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                RaiseCommandChanges();
            }
        }


        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                Set(() => ToDate, ref _toDate, value);
                RaiseCommandChanges();
            }
        }
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

        /// <summary>
        /// CanPrint gates Print, and RaiseCommandChanges asks the UI to query CanPrint again
        /// whenever a filter changes.
        /// </summary>
        public CommandWpf PrintCommand => _printCommand ?? (_printCommand = new CommandWpf(Print, CanPrint));
        #endregion Properties

        #region Constructor

        public InspectorDetailsReportNavigationViewModel() : base("Inspector Details Report", "Inspector Details Report")
        {
        }

        #endregion Constructor

        #region Public
        protected override void Initialise()
        {
        }

        public override void RaiseCommandChanges()
        {
            // The null check leaves nothing to notify when PrintCommand has never been read.
            _printCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion Public

        /// <summary>
        /// A null parameter leaves the state unchanged. A non-null parameter reloads the inspection
        /// types even when the cast below fails.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Parameters = parameter as InspectionNavigationParameter;
                if (Parameters != null)
                {
                    // SharedObject is read as the due-in option list; any other type yields null,
                    // and SelectedDue then becomes null.
                    DueInTypeList = Parameters.SharedObject as List<InspectionOverviewFilterResponse>;
                    FromDate = Parameters.FromDate;
                    ToDate = Parameters.EndDate;
                    // Preselects the first option whose Value is 30, or null when there is no such
                    // option.
                    SelectedDue = DueInTypeList?.FirstOrDefault(x => x.Value == 30);
                }

                await GetInspectionTypeList();
            }
        }


        /// <summary>
        /// Loads the inspection types for Parameters.VesselId under the view model's current
        /// cancellation token, then preselects a type.
        /// </summary>
        private async Task GetInspectionTypeList()
        {
            AddIsBusy();
            try
            {
                IVesselServiceCoreAPI vesselService = VMService.DataService.VesselServiceCoreAPI;
                InspectionTypes = await vesselService.GetInspectionTypeDetailResponse(new InspectionTypeDetailRequest { Ves_Id = Parameters.VesselId }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Picks the first type whose InspectiontypeId is "43", or clears the selection when
            // the list is null or has no such entry.
            SelectedType = (InspectionTypes != null && InspectionTypes.Any(x => x.InspectiontypeId == "43")) ? InspectionTypes.FirstOrDefault(x => x.InspectiontypeId == "43") : null;
        }

        private bool CanPrint()
        {
            return SelectedDue != null && SelectedType != null && FromDate.HasValue && ToDate.HasValue;
        }

        private void Print()
        {
            // The task is not awaited, so Print returns at once; PrintAsync manages its own busy
            // state and cleanup.
            Task t = PrintAsync();
        }

        private void CreateProgess()
        {
            // Subscribes only once per indicator, so a repeated call during the same export adds
            // no second handler.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Replaces the current cancellation token before starting, then passes the new token to
        /// both the report lookup and the export.
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.InspectorDetailsReport), token);

                if (reportRequest != null)
                {
                    // Forces PDF output whatever format the stored report definition specifies.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Names are matched with Contains, so a parameter whose name holds several of
                    // these tokens is set more than once, and the last matching block wins.
                    // Parameters that match none keep their existing values.
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter parameter in reportRequest.ReportParameters)
                    {
                        if (parameter.ParameterName.Contains("@FromDate"))
                        {
                            parameter.ValueToSet = new List<object> { FromDate };
                        }
                        if (parameter.ParameterName.Contains("@ToDate"))
                        {
                            parameter.ValueToSet = new List<object> { ToDate };
                        }
                        if (parameter.ParameterName.Contains("@InDays"))
                        {
                            // The Value of the due-in option is sent as the day count, with 0 when
                            // nothing is selected.
                            parameter.ValueToSet = new List<object> { SelectedDue != null ? SelectedDue.Value : 0 };
                        }
                        if (parameter.ParameterName.Contains("@InspectionTypeId"))
                        {
                            parameter.ValueToSet = new List<object> { SelectedType != null ? SelectedType.InspectiontypeId : null };
                        }
                        if (parameter.ParameterName.Contains("@MenuType"))
                        {
                            parameter.ValueToSet = new List<object> { Parameters.MenuType };
                        }
                        if (parameter.ParameterName.Contains("@UserId"))
                        {
                            parameter.ValueToSet = new List<object> { Parameters.UserId };
                        }
                        if (parameter.ParameterName.Contains("@FleetId"))
                        {
                            parameter.ValueToSet = new List<object> { Parameters.FleetId };
                        }
                        if (parameter.ParameterName.Contains("@VesselId"))
                        {
                            parameter.ValueToSet = new List<object> { Parameters.VesselId };
                        }
                    }

                    // The indicator must exist before the export, because the export receives
                    // Progress.
                    CreateProgess();
                    VesselReportServices vesselReportServices = new VesselReportServices();
                    await vesselReportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A missing report definition is reported to the user instead of raising an
                    // error.
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Runs after a completed, cancelled or failed export. It can follow
                // ProgressIndicatorOnProgressComplete harmlessly, because CleanupProgess does
                // nothing once Progress is null.
                CleanupProgess();
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before clearing the reference stops the discarded indicator from
                // calling back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }


        public override void Cleanup()
        {
            // Discards the cached command, so a later access to PrintCommand builds a fresh one.
            _printCommand = null;
            base.Cleanup();
        }
    }

}
