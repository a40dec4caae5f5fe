/*
 * Drives a screen that collects a date, a department and an optional rank for one vessel, and
 * exports a crew daily hours report as a PDF. RefreshAsync takes the vessel id from the navigation
 * parameter. It then loads the department list and the vessel name in parallel under one shared
 * cancellation token. Choosing a department retargets or rebuilds the rank lookup, and changes to
 * the dates, department or rank re-evaluate the print command. Printing validates the required
 * fields, fetches the report definition, fills its parameters by name from the current selections
 * and _vesselId, and exports it with a temporary progress indicator.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Enum;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class ReportCrewDailyHoursViewModel : BaseNavigationViewModel
    {
        #region Members

        #region Public Members

        #region ProgressIndicator

        /// <summary>
        /// Exists only around an export: CreateProgess creates it and CleanupProgess clears it.
        /// </summary>
        private ProgressIndicator _progress;

        public ProgressIndicator Progress
        {
            get { return _progress; }

            set { Set(() => Progress, ref _progress, value); }
        }

        #endregion
        #region FromDate

        private DateTime? _fromDate;

        public DateTime? FromDate
        {
            get { return _fromDate; }

            set
            {
                // Set returns true only when the value actually changed, so the print command's
                // enabled state is re-queried only on real changes.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion
        #region ToDate

        private DateTime? _toDate;

        public DateTime? ToDate
        {
            get { return _toDate; }

            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion
        #region DepartmentList

        /// <summary>
        /// GetCrewDepartment fills this with an "All" entry with an empty Identifier, followed by
        /// the service's departments. If the service returns nothing, the previous list is kept.
        /// </summary>
        private List<Lookup> _departmentList;

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }

            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        #endregion
        #region SelectedDepartment

        private Lookup _selectedDepartment;

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }

            set
            {
                // A department with a non-empty Identifier keeps the existing rank lookup, or
                // creates one with SelectedRankChanged as its callback. The lookup is then
                // narrowed to that department and its selection is cleared. The "All" entry
                // instead gets a fresh lookup with an empty DepartmentId. Either way, ranks become
                // editable.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        if (!string.IsNullOrWhiteSpace(SelectedDepartment.Identifier))
                        {
                            if (RankLookup == null)
                            {
                                RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                            }

                            RankLookup.DepartmentId = SelectedDepartment.Identifier;
                            RankLookup.SelectedItem = null;
                        }
                        else
                        {
                            // This lookup has no callback, so a rank picked here does not reach
                            // SelectedRankChanged.
                            RankLookup = new RankLookupControlViewModel(NavigationContext, null);
                            RankLookup.DepartmentId = string.Empty;
                        }

                        IsRankLookupReadOnly = false;
                        RaiseCommandChanges();
                    }
                    else
                    {
                        // Clearing the department locks the rank lookup and drops its selection.
                        if (SelectedDepartment == null)
                        {
                            IsRankLookupReadOnly = true;
                            RankLookup.SelectedItem = null;
                        }
                    }
                }
            }
        }
        #endregion
        #region RankLookup

        private RankLookupControlViewModel _rankLookup;

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }

            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        #endregion
        #region IsRankLookupReadOnly

        /// <summary>
        /// The constructor sets this to true, so ranks stay locked until a department is chosen.
        /// </summary>
        private bool _isRankLookupReadOnly = false;

        public bool IsRankLookupReadOnly
        {
            get { return _isRankLookupReadOnly; }

            set { Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value); }
        }

        #endregion
        #region VesselName

        private string _vesselName;

        public string VesselName
        {
            get { return _vesselName; }

            set { Set(() => VesselName, ref _vesselName, value); }
        }

        #endregion
        #region PrintCommand

        private RelayCommand _printCommand;

        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first access. CanPrintReport decides whether the command is enabled,
                // and PrintReport runs only after Validate passes.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintReport, CanPrintReport));
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Set only from RefreshAsync's parameter. A refresh without a parameter reuses the last
        /// value, and nothing loads while it is null or blank.
        /// </summary>
        private string _vesselId = null;

        #endregion

        #endregion

        #region Constructor

        public ReportCrewDailyHoursViewModel()
            : base("Crew Daily Hours", "Crew Daily Hours")
        {
            IsRankLookupReadOnly = true;
            CreateValidations();

            // Only in a designer: fills sample values so the view has content, without calling any
            // service.
            if (IsInDesignMode)
            {
                VesselName = "Afrodite";
                FromDate = DateTime.Today;
                ToDate = DateTime.Today.AddYears(1);
                DepartmentList = new List<Lookup>() { new Lookup() { Description = "House Keeping" } };
                SelectedDepartment = DepartmentList.FirstOrDefault();
                RankLookup = new RankLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankDescription = "Chief Engineer" });
            }
        }

        #endregion

        #region Base Overides
        public override async Task RefreshAsync(object parameter)
        {
            // Expects a dictionary with a "VesselId" key. Any other parameter type leaves
            // _vesselId unchanged.
            Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;
            if (refreshParameter != null)
            {
                _vesselId = refreshParameter["VesselId"] as string;
            }

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                // Cancels earlier token-bound work before creating the token that both loads
                // share.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Both loads catch their own cancellation, so a cancelled refresh still reaches
                // RemoveIsBusy.
                await Task.WhenAll(new Task[] { GetCrewDepartment(token), GetVesselName(token) });
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Re-queries CanPrintReport before the base class refreshes its own commands.
            if (PrintCommand != null)
                PrintCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Passed to the rank lookup as its change callback. The chosen rank itself is read later
        /// from RankLookup.SelectedItem.
        /// </summary>
        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> SelectedRank)
        {
            RaiseCommandChanges();
        }

        private bool CanPrintReport()
        {
            // Enabled as soon as any one filter has a value. For example, with only ToDate set the
            // button is enabled, and the date and department rules are left to Validate in
            // PrintReport.
            return FromDate.HasValue || ToDate.HasValue || SelectedDepartment != null || RankLookup?.SelectedItem != null;
        }

        private void PrintReport()
        {
            if (Validate())
            {
                // Started without being awaited. PrintReportAsync manages its own busy state and
                // cleanup.
                PrintReportAsync();
            }
        }

        private async Task PrintReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // Looks up the report definition by the key of
                // ReportMaster.CrewDailyRequiredHours. A null result shows an error alert instead
                // of exporting.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.CrewDailyRequiredHours), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Parameters are matched by substring, so each marker fills any parameter
                    // whose name contains it. @WRK_ID and @END_DATE always receive null. @DATE
                    // takes FromDate, which the validation in PrintReport requires to have a
                    // value.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@DEP_ID"))
                        {
                            // For the "All" entry this sends an empty string, not null.
                            reportParameter.ValueToSet = new List<object>() { SelectedDepartment?.Identifier };
                        }

                        if (reportParameter.ParameterName.Contains("@WRK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }

                        if (reportParameter.ParameterName.Contains("@RNK_ID"))
                        {
                            // Sends null when no rank is picked, whichever link in the chain is
                            // missing.
                            reportParameter.ValueToSet = new List<object>() { RankLookup != null && RankLookup.SelectedItem != null && RankLookup.SelectedItem.Entity != null && RankLookup.SelectedItem.Entity.RankId != null ? RankLookup.SelectedItem.Entity.RankId : null };
                        }

                        if (reportParameter.ParameterName.Contains("@DATE"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate.Value };
                        }

                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                    }

                    // Created just before the export and passed to it, so the service can report
                    // progress and signal completion.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs after success, the alert, cancellation or an error. Busy state drops, and
                // the indicator is detached even if ProgressComplete never fired.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            // Reuses an existing indicator, so the handler is attached only once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// If completion fires first, the later CleanupProgess in PrintReportAsync finds nothing to
        /// clean.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private async Task GetVesselName(CancellationToken token)
        {
            VesselPreview vesselHeaderDetails = null;
            try
            {
                // On cancellation the result stays null, so the previous VesselName is kept.
                vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }
        }

        private async Task GetCrewDepartment(CancellationToken token)
        {
            List<Lookup> result = new List<Lookup>();
            try
            {
                // Requests only departments with IsUsedInMarine set. On cancellation, result stays
                // the empty list and DepartmentList is not replaced.
                result = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter {IsUsedInMarine = true }, false, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (result != null && result.Any())
            {
                DepartmentList = new List<Lookup>();
                // The empty Identifier makes the SelectedDepartment setter build a rank lookup
                // with an empty DepartmentId.
                DepartmentList.Add(new Lookup() { Description = "All" , Identifier = string.Empty });
                DepartmentList.AddRange(result);
            }
        }

        #endregion

        #region Helper Methods

        private void CreateValidations()
        {
            // Each rule returns an empty string when valid and a message otherwise. Date and
            // department are required to print; ToDate and rank are not checked.
            AddPropertyValidation(() => FromDate, () => !FromDate.HasValue ? "Date cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedDepartment, () => SelectedDepartment == null ? "Department cannot be blank." : string.Empty);
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before dropping the reference stops the indicator from calling
                // back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion
        #region Cleanup
        /// <summary>
        /// Clearing SelectedDepartment runs its setter, which writes to RankLookup.SelectedItem.
        /// That is why the department is cleared while RankLookup still exists, before the lookup
        /// is cleaned up and set to null.
        /// </summary>
        public override void Cleanup()
        {
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }

            if (RankLookup != null)
            {
                RankLookup.CleanupItems();
                RankLookup.Clear();
                RankLookup.Cleanup();
                RankLookup = null;
            }

            if (_printCommand != null)
            {
                _printCommand = null;
            }

            CleanupProgess();
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
