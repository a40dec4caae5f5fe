/*
 * Drives a screen that picks a month, department, rank and crew member on one vessel and exports a
 * PDF variance report for that selection. RefreshAsync takes the vessel id from its parameter
 * dictionary and loads the department list and vessel name in parallel. After that, each change to
 * period, department or rank rebuilds the crew list's request and refreshes it; the busy count is
 * paired through CompleteProcess. Printing checks that a period is set and that the crew list is
 * not empty. It then fills the report definition's parameters from the current selection and hands
 * it to the export service with a progress indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using Services = EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// ViewModel for printing the variance report.
    /// </summary>
    public class VarianceReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Non-null only while an export is running; CreateProgess sets it and CleanupProgess
        /// clears it.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Taken as the start of a one-month window; GetCrewMembers and the report parameters both
        /// end the window on the day before the same date one month later.
        /// </summary>
        private DateTime? _period;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        private RankLookupControlViewModel _rankLookup;
        private bool _isRankLookupReadOnly;
        private OnboardCrewDetailCollectionViewModel _crewMemberList;
        private OnboardCrewMemberDetailViewModel _selectedCrewMember;
        private string _vesselName;
        private RelayCommand _printCommand;
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }
        /// <summary>
        /// Setting a value reloads the crew list, while clearing it only re-evaluates the print
        /// command; the validation added in CreateValidations rejects a missing period at print
        /// time.
        /// </summary>
        public DateTime? Period
        {
            get => _period;
            set
            {
                if (Set(() => Period, ref _period, value))
                {
                    if (Period.HasValue)
                    {
                        GetCrewMembers();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public List<Lookup> DepartmentList
        {
            get => _departmentList;
            set => Set(() => DepartmentList, ref _departmentList, value);
        }
        /// <summary>
        /// The department drives the rank lookup: the lookup is created on first use and its
        /// department filter follows this selection.
        /// </summary>
        public Lookup SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        if (RankLookup == null)
                        {
                            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                        }

                        // A blank identifier marks the "All" entry added in GetCrewDepartment; it
                        // removes the rank filter but keeps any chosen rank, while a real
                        // department clears the chosen rank.
                        if (!string.IsNullOrWhiteSpace(SelectedDepartment.Identifier))
                        {
                            RankLookup.DepartmentId = SelectedDepartment.Identifier;
                            RankLookup.SelectedItem = null;
                        }
                        else
                        {
                            RankLookup.DepartmentId = null;
                        }
                        IsRankLookupReadOnly = false;
                    }
                    else if (SelectedDepartment == null)
                    {
                        IsRankLookupReadOnly = true;
                        RankLookup.SelectedItem = null;
                    }
                    // Each effective department change refetches the crew list for the new filter.
                    GetCrewMembers();
                    RaiseCommandChanges();
                }
            }
        }
        public RankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set => Set(() => RankLookup, ref _rankLookup, value);
        }
        public bool IsRankLookupReadOnly
        {
            get => _isRankLookupReadOnly;
            set => Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value);
        }
        public OnboardCrewDetailCollectionViewModel CrewMemberList
        {
            get => _crewMemberList;
            set => Set(() => CrewMemberList, ref _crewMemberList, value);
        }
        public OnboardCrewMemberDetailViewModel SelectedCrewMember
        {
            get => _selectedCrewMember;
            set
            {
                if (Set(() => SelectedCrewMember, ref _selectedCrewMember, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }
        /// <summary>
        /// Gets the print command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            // Created on first access; CanPrintAdminReport is re-checked whenever
            // RaiseCommandChanges runs.
            get { return _printCommand ?? (_printCommand = new RelayCommand(PrintAdminReport, CanPrintAdminReport)); }
        }

        /// <summary>
        /// Set only by RefreshAsync and sent as the vessel filter in both the crew request and the
        /// report parameters.
        /// </summary>
        private string _vesselId = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="VarianceReportViewModel"/> class.
        /// </summary>
        public VarianceReportViewModel() : base("Variance Report", "Variance Report")
        {

            // The rank lookup starts locked until departments are loaded or a department is
            // chosen.
            IsRankLookupReadOnly = true;
            CreateValidations();

            // Sample values for the designer only; at run time the lists come from Initialise and
            // RefreshAsync.
            if (IsInDesignMode)
            {
                VesselName = "Afrodite";
                Period = DateTime.Today;
                DepartmentList = new List<Lookup> { new Lookup { Description = "House Keeping" } };
                SelectedDepartment = DepartmentList.FirstOrDefault();
                CrewMemberList = new OnboardCrewDetailCollectionViewModel(Services.Default.NavigationContext.DesignContext())
                {
                    new OnboardCrewMemberDetailViewModel(new OnboardCrewMemberDetail()
                    {FirstName="Alex",LastName="Sample"},Services.Default.NavigationContext.DesignContext())
                };
                SelectedCrewMember = CrewMemberList.FirstOrDefault();
                RankLookup = new RankLookupControlViewModel(Services.Default.NavigationContext.DesignContext(), null)
                {
                    SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankDescription = "Chief Engineer" })
                };
            }
        }
        /// <summary>
        ///  used to pass parameter between UserControls
        /// parameter must be Dictionary <string, object>
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // A non-dictionary parameter keeps the previously stored vessel id; a dictionary must
            // contain the "VesselId" key, or the indexer throws.
            var refreshParameter = parameter as Dictionary<string, object>;
            if (refreshParameter != null)
            {
                _vesselId = refreshParameter["VesselId"] as string;
            }

            // With no vessel id nothing is loaded, so the department list stays as Initialise left
            // it.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                this.AddIsBusy();

                // RefreshAsync and PrintAdminReportAsync both release the current token and create
                // a new one, so each uses the most recently created token.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();


                // The two loads run in parallel and swallow cancellation themselves, so the busy
                // count is removed once both finish.
                await Task.WhenAll(GetCrewDepartment(token), GetVesselName(token));
                this.RemoveIsBusy();

            }

        }
        public override void RaiseCommandChanges()
        {
            PrintCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

     
        /// <summary>
        /// Initialises the ViewModel.
        /// Constructor Should Not Call this method.
        /// override this method to add Initialise the ViewModel with some data.
        /// </summary>
        protected override void Initialise()
        {
            // Initialise subscribes CompleteProcess so every Refresh started by GetCrewMembers
            // removes the busy count it added.
            DepartmentList = new List<Lookup>();
            CrewMemberList= new OnboardCrewDetailCollectionViewModel(NavigationContext);
            CrewMemberList.OnRefreshComplete += CompleteProcess;
        }
        /// <summary>
        /// Passed to each RankLookupControlViewModel as its selection callback, so a new rank
        /// reloads the crew list just as a department or period change does.
        /// </summary>
        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> SelectedRank)
        {
            GetCrewMembers();
            RaiseCommandChanges();
        }
        private bool CanPrintAdminReport()
        {
            // The command is enabled as soon as any one filter is set; the period is enforced
            // later by Validate in PrintAdminReport.
            return (Period.HasValue || SelectedDepartment != null || (RankLookup!=null && RankLookup.SelectedItem!=null)) || SelectedCrewMember!=null;
        }
        private void PrintAdminReport()
        {
            if(this.Validate())
            {
                // The crew list reflects the last filter sent by GetCrewMembers, so an empty list
                // means no crew matched the current selection and no report is requested.
                if (CrewMemberList == null || CrewMemberList.Any() == false)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No crew member found against given parameters.");
                }
                else if(CrewMemberList != null && CrewMemberList.Any())
                {
                    // The export task is started without awaiting it; its busy state and progress
                    // are handled inside PrintAdminReportAsync.
                    var printTask = PrintAdminReportAsync();
                }


            }
        }
        /// <summary>
        /// Prints the Admin Report. 
        /// </summary>
        public async Task PrintAdminReportAsync()
        {
            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                // The report definition is looked up by the key of the DepartmentReportGenerator
                // entry; a null result leads to the "No details found." alert below.
                var reportMasterKey = EnumsHelper.GetKeyValue(ReportMaster.DepartmentReportGenerator);
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(reportMasterKey, token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Names are matched with Contains, so a parameter whose name includes one of
                    // these tokens gets that value; parameters matching none keep the values they
                    // came with.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@sWRK_ID"))
                        {
                            // Unselected filters are sent as null.
                            reportParameter.ValueToSet = new List<object> { SelectedCrewMember?.WrkId??null };
                        }
                        if (reportParameter.ParameterName.Contains("@sDEP_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> {SelectedDepartment?.Identifier??null };
                        }
                        if (reportParameter.ParameterName.Contains("@sRNK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> {RankLookup?.SelectedItem?.Entity?.RankId??null};
                        }
                        if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            // Period.Value assumes a period is set, which the Validate call in
                            // PrintAdminReport checks before this method runs.
                            reportParameter.ValueToSet = new List<object> { Period.Value };
                        }
                        if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            // The window ends one day before the same date next month: a period on
                            // the 1st yields the last day of that month, and a period on the 15th
                            // yields the 14th of the next month.
                            reportParameter.ValueToSet = new List<object> { Period.Value.AddMonths(1).AddDays(-1) };
                        }
                    if (reportParameter.ParameterName.Contains("@bShowRestNonCompliance"))
                    {
                        reportParameter.ValueToSet = new List<object> { false };
                    }
                    if (reportParameter.ParameterName.Contains("@IgnoreAllowableExceptions"))
                    {
                        reportParameter.ValueToSet = new List<object> { false };
                    }
                    if (reportParameter.ParameterName.Contains("@DEBUG"))
                    {
                        reportParameter.ValueToSet = new List<object> { false };
                    }
                    if (reportParameter.ParameterName.Contains("@RGM_ID"))
                    {
                        reportParameter.ValueToSet = new List<object> { string.Empty };
                    }

                    }
                    // The indicator must exist before the export starts so the export can report
                    // through it.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "No details found.");
                }
          
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
                CleanupProgess();
            }

        }
        /// <summary>
        /// Creates the progess.
        /// </summary>
        private void CreateProgess()
        {
            // A second call while an indicator exists reuses it instead of subscribing the handler
            // twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        /// <summary>
        /// Progress Complete Event Handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event arguments.</param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        /// <summary>
        /// Loads the vessel's departments, adds an "All" entry and selects it, then creates a new
        /// rank lookup for that selection.
        /// </summary>
        private async Task GetCrewDepartment(CancellationToken token)
        {
            List<Lookup> result = new List<Lookup>();
           
            try
            {
                // On cancellation result stays the empty list, so the block below is skipped and
                // the current list is kept.
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, token);

            }
            catch (System.OperationCanceledException)
            {
            }

            if (result != null && result.Any())
            {
                result.Add(new Lookup
                {
                    Description = "All",
                    Identifier = null,
                    LongDescription = "All"
                });
                // The default string ordering puts the null identifier first, so "All" heads the
                // list and becomes the initial selection.
                DepartmentList = result.OrderBy(x => x.Identifier).ToList();
                // Writing the backing field avoids the setter's work: it would reload the crew
                // list and handle the rank lookup separately; only the change notification is
                // raised by hand.
                _selectedDepartment = _departmentList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedDepartment);

                IsRankLookupReadOnly = false;
                // A new lookup is built on every refresh, so a rank picked for an earlier vessel
                // does not carry over.
                RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                RankLookup.DepartmentId = _selectedDepartment.Identifier;
            }
        }
        private async Task GetVesselName(CancellationToken token)

        {
              // Stays null when the call is cancelled, which leaves the current VesselName in
              // place.
              VesselPreview vesselHeaderDetails = null;
            try
            {
                vesselHeaderDetails = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);

            }
            catch (OperationCanceledException)
            {
            }

            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }
        }
        /// <summary>
        /// Rebuilds the crew request from the current filters and starts a refresh; the busy count
        /// added here is removed by CompleteProcess when the collection reports completion.
        /// </summary>
        private void GetCrewMembers()
        {

            // Covers calls made before Initialise or after Cleanup has dropped the collection, and
            // wires up the same completion handler.
            if (CrewMemberList == null)
            {
                CrewMemberList = new OnboardCrewDetailCollectionViewModel(NavigationContext);
                CrewMemberList.OnRefreshComplete += CompleteProcess;
            }

            if (CrewMemberList != null && CrewMemberList.Any())
            {
                CrewMemberList.Clear();
            }
            CrewMemberList.RequestParameter = new CrewWorkHistoryResquest()
            {
                DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null,
                FromDate = Period ?? DateTime.Now,
                ToDate = Period.HasValue ? Period.Value.AddMonths(1).AddDays(-1) : DateTime.Now.AddMonths(1).AddDays(-1),
                VesId = _vesselId,
                RnkId = RankLookup != null && RankLookup.SelectedItem != null && RankLookup.SelectedItem.Entity != null ? RankLookup.SelectedItem.Entity.RankId : null,
            };
            AddIsBusy();
            CrewMemberList.Refresh();
        }
        private void CompleteProcess()
        {
            RemoveIsBusy();
        }
        /// <summary>
        /// Validate in PrintAdminReport fails with this message whenever Period has no value.
        /// </summary>
        private  void CreateValidations()
        {
            AddPropertyValidation(() => Period, () =>
            {
                return (!Period.HasValue) ? "Period cannot be blank." : string.Empty;
            });
             
        }
        /// <summary>
        /// Cleanups the progess.
        /// </summary>
        private void CleanupProgess()
        {
            // Called from the completion handler, from the finally block of the export, and from
            // Cleanup, so a second call finds no indicator and does nothing.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Finalises the ViewModel.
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
                // This goes through the setter, so a non-null department also locks and clears the
                // rank lookup, reloads the crew list and raises command changes before the lookup
                // and list are disposed below.
                SelectedDepartment = null;
            }
            if (RankLookup != null)
            {
                RankLookup.CleanupItems();
                RankLookup.Clear();
                RankLookup.Cleanup();
                RankLookup = null;
            }
            if (CrewMemberList != null)
            {

                CrewMemberList.OnRefreshComplete -= CompleteProcess;
                CrewMemberList.Cleanup();
                CrewMemberList = null;
            }
            if (SelectedCrewMember != null)
            {
                SelectedCrewMember.Cleanup();
                SelectedCrewMember = null;
            }
            if (_printCommand != null)
            {
                _printCommand = null;
            }
            CleanupProgess();
            base.Cleanup();
        }
    }
}
