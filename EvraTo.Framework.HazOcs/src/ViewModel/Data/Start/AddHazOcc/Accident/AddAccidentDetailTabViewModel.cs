/*
 * Drives the details tab for recording an accident as a hazardous occurrence, and writes each
 * choice the user makes back into the shared IncidentLightViewModel held in Report. Refresh takes
 * that report, builds the vessel lookup if it is needed, loads report types and severities in
 * parallel, and only then registers the field validations. Choosing a report type resets
 * classification and severity and reloads the classification and activity lists for that type.
 * Choosing a classification can preselect a severity. Linked work orders come back through a
 * dialog callback, and Validate insists on at least one live link when the report says the
 * accident relates to a work order.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.Accident
{
    public class AddAccidentDetailTabViewModel : TabItemViewModel
    {
        #region private variables

        private string _reportTypeId;
        private string _vesselId;
        private string _parentId;
        private bool _vesselInManagement;
        private string _vesselName;

        /// <summary>
        /// Created only when the user has to pick a vessel; it reports each pick through
        /// SelectedVesselChanged.
        /// </summary>
        private CommonVesselLookupControlViewModel _vesselLookup;
        private BaseScrollItem<VesselLookupWrapper> _selectedVessel;
        private bool _isVesselLookupVisible;
        private List<IncidentType> _reportTypes;

        private IncidentType _selectedReportedType;

        private List<IncidentClassifications> _classificationTypes;
        private IncidentClassifications _selectedClassification;
        private string _classificationDescription;

        private List<Lookup> _severityTypes;
        private Lookup _selectedSeverity;
        private IncidentLightViewModel _report;
        private bool _isWorkRelatedEnabled;

        private List<HazOccLookupDetail> _activityPerformedList;
        private HazOccLookupDetail _selectedActivityPerformed;

        private string _activityPerformedLabel;

        /// <summary>
        /// Items flagged IsDeleted stay in this collection, so the count, the ExistingIds passed to
        /// the dialog and Validate all skip them instead of relying on its size.
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> _linkWorkOrderHistoryList;
        private int _linkWorkOrderHistoryCount;

        #endregion

        #region Public Properties

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        /// <summary>
        /// Setting a different vessel pushes its id into the report and crew lookup, then notifies
        /// RaiseSelectedVesselChanged.
        /// </summary>
        public BaseScrollItem<VesselLookupWrapper> SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public bool IsVesselLookupVisible
        {
            get { return _isVesselLookupVisible; }
            set { Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value); }
        }

        public List<IncidentType> ReportTypes
        {
            get { return _reportTypes; }
            set { Set(() => ReportTypes, ref _reportTypes, value); }
        }

        /// <summary>
        /// A new type reloads the dependent lists and clears classification and severity, so it
        /// must be chosen before them.
        /// </summary>
        public IncidentType SelectedReportedType
        {
            get { return _selectedReportedType; }
            set
            {
                if (Set(() => SelectedReportedType, ref _selectedReportedType, value))
                {
                    OnSelectedReportedTypeChanged();
                }
            }
        }

        public List<IncidentClassifications> ClassificationTypes
        {
            get { return _classificationTypes; }
            set { Set(() => ClassificationTypes, ref _classificationTypes, value); }
        }

        public IncidentClassifications SelectedClassification
        {
            get { return _selectedClassification; }
            set
            {
                if (Set(() => SelectedClassification, ref _selectedClassification, value))
                {
                    OnSelectedClassificationChanged();
                }
            }
        }

        public string ClassificationDescription
        {
            get { return _classificationDescription; }
            set { Set(() => ClassificationDescription, ref _classificationDescription, value); }
        }

        public List<Lookup> SeverityTypes
        {
            get { return _severityTypes; }
            set { Set(() => SeverityTypes, ref _severityTypes, value); }
        }

        public Lookup SelectedSeverity
        {
            get { return _selectedSeverity; }
            set
            {
                if (Set(() => SelectedSeverity, ref _selectedSeverity, value))
                {
                    OnSelectedSeverityChanged();
                }
            }
        }

        public IncidentLightViewModel Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }

        public bool IsWorkRelatedEnabled
        {
            get { return _isWorkRelatedEnabled; }
            set { Set(() => IsWorkRelatedEnabled, ref _isWorkRelatedEnabled, value); }
        }

        public List<HazOccLookupDetail> ActivityPerformedList
        {
            get { return _activityPerformedList; }
            set { Set(() => ActivityPerformedList, ref _activityPerformedList, value); }
        }

        public HazOccLookupDetail SelectedActivityPerformed
        {
            get { return _selectedActivityPerformed; }
            set
            {
                if (Set(() => SelectedActivityPerformed, ref _selectedActivityPerformed, value))
                {
                    OnSelectedActivityPerformedChanged();
                }
            }
        }

        /// <summary>
        /// Has no setter, so OnSelectedReportedTypeChanged writes the backing field and raises the
        /// change notification itself.
        /// </summary>
        public string ActivityPerformedLabel => _activityPerformedLabel;

        public SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> LinkWorkOrderHistoryList
        {
            get { return _linkWorkOrderHistoryList; }
            set { Set(() => LinkWorkOrderHistoryList, ref _linkWorkOrderHistoryList, value); }
        }
        public int LinkWorkOrderHistoryCount
        {
            get { return _linkWorkOrderHistoryCount; }
            set { Set(() => LinkWorkOrderHistoryCount, ref _linkWorkOrderHistoryCount, value); }
        }
        #endregion

        private RelayCommand _linkWorkOrderCommand;

        /// <summary>
        /// Built on first access; Cleanup drops it, so a later access builds a fresh command.
        /// </summary>
        public RelayCommand LinkWorkOrderCommand => _linkWorkOrderCommand
                                                    ?? (_linkWorkOrderCommand =
                                                        new RelayCommand(LinkedWorkOrder));

        /// <summary>
        /// Invoked after the vessel id has already been copied into the report, so subscribers see
        /// the updated report.
        /// </summary>
        public Action RaiseSelectedVesselChanged;
        public AddAccidentDetailTabViewModel(INavigationContext navigationContext, string vesselId, string vesselName)
            : base(navigationContext, "DETAILS", true, true)
        {
            _vesselId = vesselId;
            // No vessel id passed in means the user must choose one, which also switches on the
            // vessel validation rule.
            IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);
            _vesselName = vesselName;
        }

        /// <summary>
        /// Leaves every vessel field null and the lookup hidden, because IsVesselLookupVisible
        /// keeps its default of false.
        /// </summary>
        public AddAccidentDetailTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true)
        {
        }

        public override void Refresh(object parameter)
        {
            Report = parameter as IncidentLightViewModel;

            // The returned task is not awaited, so Refresh returns before the lookups have loaded
            // and the validations exist.
            var reportData = GetTabData();
        }

        #region Basic methods and Data Loading
        public override bool Validate()
        {
            var isListValid = true;
            // Without a report only the base rules apply.
            if (_report != null)
            {
                isListValid = _report.Validate();
                // A null flag counts as not related. If it is true, at least one linked work order
                // without IsDeleted set must exist; for example, two links that are both deleted
                // still fail.
                if (_report.IRE_AccidentRelatedToWorkOrder != null
                    && _report.IRE_AccidentRelatedToWorkOrder.Value
                    && (LinkWorkOrderHistoryList == null
                        || !LinkWorkOrderHistoryList.Any(x => x.IsDeleted == false))
                )
                {
                    isListValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Please Link Work order");
                }
            }
            // The non-short-circuit & runs base.Validate even when the list check has already
            // failed, so every field error still shows.
            return base.Validate() & isListValid;
        }

        private async Task GetTabData()
        {
            InitialiseVesselLookup();
            // Cancels any earlier load still running before starting a new one, so only the newest
            // Refresh fills the lists.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(
                    GetReportedTypes(token),
                    GetSeverityTypes(token)
                );
            // Registered only after both loads finish, including cancelled ones, whose errors are
            // swallowed.
            CreateValidations();
        }

        private async Task GetActivityPerformedListAsync(CancellationToken token)
        {
            List<HazOccLookupDetail> stats = null;
            // Asks only for the crew activity lookup code, narrowed by the chosen report type's
            // ImdId, or by null when no type is chosen.
            var request = new HazOccStatLookupRequest()
            {
                HazoccLookupCodeValues = new List<string>() { EnumsHelper.GetKeyValue(HazOccStatCodes.HAZOCC_CREWACTIVITYPERFORMED) },
                ReportTypeId = (_selectedReportedType != null) ? _selectedReportedType.ImdId : null,
            };
            AddIsBusy();
            try
            {
                stats = await VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // If the call returns nothing or is cancelled, the list already in place is left
            // untouched.
            if ((stats != null) && (stats.Any()))
            {
                ActivityPerformedList = stats.OrderBy(x => x.Description).ToList();
            }

            // With exactly one option the user has no real choice, so it is selected, which also
            // writes its id into the report.
            if ((ActivityPerformedList != null) && (ActivityPerformedList.Count == 1))
            {
                SelectedActivityPerformed = ActivityPerformedList.FirstOrDefault();
            }
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedClassification, () => SelectedClassification == null ? "Classification cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedReportedType, () => SelectedReportedType == null ? "Injured party cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedSeverity, () => SelectedSeverity == null ? "Actual severity cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedActivityPerformed, () => SelectedActivityPerformed == null ? "Crew activity performed cannot be blank." : string.Empty);
            // The vessel is required only while the lookup is visible; a vessel passed in through
            // the constructor satisfies it.
            AddPropertyValidation(() => SelectedVessel, () => _isVesselLookupVisible && SelectedVessel == null ? "Vessel cannot be blank." : string.Empty);
        }

        private void InitialiseVesselLookup()
        {
            // The null check keeps repeated Refresh calls from replacing an existing lookup and
            // losing its state.
            if (_isVesselLookupVisible && _vesselLookup == null)
            {
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
            }
        }
        #endregion

        #region Vessel Selection


        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> vessel)
        {
            // && binds tighter than ||, so this alerts when the management end date has passed or
            // the start date is still in the future. An end date of yesterday triggers it; null
            // dates never do.
            if (vessel != null && vessel.Entity != null &&
                (vessel.Entity.ManagementEndDate != null && vessel.Entity.ManagementEndDate < DateTime.Now ||
                 vessel.Entity.ManagementStartDate != null && vessel.Entity.ManagementStartDate > DateTime.Now))
            {
                _vesselInManagement = false;
                VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
            }
            else
            {
                _vesselInManagement = true;
            }
            // The vessel is assigned even after the alert, so the choice still reaches the report.
            SelectedVessel = vessel;
        }

        private void SetVesselId()
        {
            // A vessel with no Entity leaves the previous _vesselId in place.
            if (_selectedVessel != null && _selectedVessel.Entity != null)
            {
                _vesselId = _selectedVessel.Entity.VesselId;
                if (_report != null)
                {
                    _report.VesselId = _vesselId;
                    _report.SelectedVessel = _selectedVessel.Entity;
                    // Keeps the crew lookup scoped to the same vessel as the report.
                    if (Report.CrewLookup != null)
                    {
                        Report.CrewLookup.VesselId = _vesselId;
                    }
                }
            }
        }

        private void OnSelectedVesselChanged()
        {
            SetVesselId();
            RaiseSelectedVesselChanged?.Invoke();
        }


        #endregion

        #region ReportType

        private async Task GetReportedTypes(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Passes a fixed filter code to the service; a cancelled call leaves ReportTypes
                // as it was.
                ReportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered("INCMAN000021", token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetClassificationTypes(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Needs the report's ReportTypeId, which OnSelectedReportTypeChangedAsync sets
                // before calling here. Without it the list is not reloaded.
                if (_report != null && !string.IsNullOrWhiteSpace(_report.ReportTypeId))
                {
                    var request = new HazoccClassificationsRequest { ReportTypeId = _report.ReportTypeId };
                    ClassificationTypes = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetSeverityTypes(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                SeverityTypes = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnSelectedReportedTypeChanged()
        {
            // The "Crew" label applies only to the people incident type; no selection falls back
            // to the plain label.
            _activityPerformedLabel = _selectedReportedType != null && _selectedReportedType.ImdId == EnumsHelper.GetKeyValue(HazOccTypeCodes.INCIDENTTYPE_PEOPLE)
                ? "Crew Activity Performed"
                : "Activity Performed";
            RaisePropertyChanged(() => ActivityPerformedLabel);
            // Started without awaiting so the property setter stays synchronous; the reload
            // finishes later.
            var reportData = OnSelectedReportTypeChangedAsync();
        }

        private async Task OnSelectedReportTypeChangedAsync()
        {
            if (_report != null && _selectedReportedType != null)
            {
                // Set first, because GetClassificationTypes reads this value to fetch
                // classifications for the new type.
                _report.ReportTypeId = _selectedReportedType.ImdId;

                // Only the environmental type disables the work-related choice, and its yes, no
                // and value fields on the report are then cleared.
                IsWorkRelatedEnabled = _selectedReportedType.ImdId != EnumsHelper.GetKeyValue(HazOccTypeCodes.INCIDENTTYPE_ENVIRONMENTAL);
                if (!_isWorkRelatedEnabled)
                {
                    _report.WorkRelatedYes = false;
                    _report.WorkRelatedNo = false;
                    _report.WorkRelated = null;
                }
            }
            // Clearing these runs their change handlers, but both ignore null. The report keeps
            // its previous ClassificationId and SeverityId until new ones are chosen.
            SelectedClassification = null;
            SelectedSeverity = null;
            // Uses CancellationToken.None, so a later Refresh cancelling its token does not stop
            // these reloads.
            await Task.WhenAll(
                GetClassificationTypes(CancellationToken.None),
                GetActivityPerformedListAsync(CancellationToken.None)
                );
        }


        private void OnSelectedClassificationChanged()
        {
            if (_selectedClassification != null)
            {
                ClassificationDescription = _selectedClassification.LongDescription;

                // A classification without a default severity leaves the current severity
                // selection alone.
                if (!string.IsNullOrWhiteSpace(_selectedClassification.SeverityId))
                {
                    SetDefaultSeverity(_selectedClassification.SeverityId);
                }
                if (_report != null)
                {
                    _report.ClassificationId = _selectedClassification.Identifier;
                }
            }
        }

        private void SetDefaultSeverity(string defaultSeverityId)
        {
            if (_severityTypes != null)
            {
                // Picks the severity whose Identifier matches. If none matches, the last entry is
                // used instead: with severities A, B, C and a default of X, C is selected. An
                // empty list gives null, and nothing happens before severities load.
                if (_severityTypes.Any(type => type.Identifier == defaultSeverityId))
                {
                    SelectedSeverity = _severityTypes.FirstOrDefault(type => type.Identifier == defaultSeverityId);
                }
                else
                {
                    SelectedSeverity = _severityTypes.LastOrDefault();
                }
            }
        }

        private void OnSelectedSeverityChanged()
        {
            // A null severity does not clear the id already stored on the report.
            if (_report != null && _selectedSeverity != null)
            {
                _report.SeverityId = _selectedSeverity.Identifier;
            }
        }

        #endregion

        public void SetSave()
        {
        }

        private void OnSelectedActivityPerformedChanged()
        {
            if (_report != null && _selectedActivityPerformed != null)
            {
                _report.ActivityPerformedId = _selectedActivityPerformed.Identifier;
            }
        }

        private void LinkedWorkOrder()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkWorkOrderHistoryDialog(NavigationContext, GetWorkOrderParameters());
        }

        private EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter GetWorkOrderParameters()
        {
            // ExistingIds is null when nothing has been linked, but an empty list when every link
            // is deleted. The dialog allows one pick and returns it through LinkWorkOrderList.
            return new EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                ExistingIds = (_linkWorkOrderHistoryList == null || !_linkWorkOrderHistoryList.Any()) ? null
                : _linkWorkOrderHistoryList.Where(x => !x.IsDeleted).Select(x => x.WorkOrderHistoryId).ToList(),
                OnDataSaveAction = LinkWorkOrderList,
                IsMultiSelect = false,
                IsFinalSave = false,
            };
        }

        private void LinkWorkOrderList(object obj)
        {
            // The pattern match already rules out null, so any other object type is ignored and
            // the count is not recomputed.
            if (obj != null && obj is WorkOrderHistoryResponse workOrderHistoryResponse)
            {
                if (workOrderHistoryResponse != null)
                {
                    if (_linkWorkOrderHistoryList == null)
                    {
                        // Created through the property so the view is notified when the first link
                        // arrives.
                        LinkWorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel>();
                    }
                    // Each item calls SetLinkedCount when it changes, for example when it is
                    // flagged deleted, which keeps the count current.
                    var linkWorkOrderItem = new WorkOrderHistoryResponseViewModel(workOrderHistoryResponse, NavigationContext, true, _vesselId, _vesselName)
                    {
                        OnExternalRaiseChange = SetLinkedCount
                    };
                    // Repeat picks are not checked here; the dialog receives the ids already
                    // linked through ExistingIds.
                    LinkWorkOrderHistoryList.Add(linkWorkOrderItem);
                }
                SetLinkedCount();
            }
        }

        private void SetLinkedCount()
        {
            // Counts only links not flagged deleted: three links with one deleted gives 2.
            LinkWorkOrderHistoryCount = (_linkWorkOrderHistoryList == null || !_linkWorkOrderHistoryList.Any()) ? 0
            : _linkWorkOrderHistoryList.Count(x => x.IsDeleted == false);
        }

        public override void Cleanup()
        {
            // Child view models get their own Cleanup before the references are dropped.
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }

            if (_reportTypes != null)
            {
                _reportTypes.Clear();
                _reportTypes = null;
            }

            if (_classificationTypes != null)
            {
                _classificationTypes.Clear();
                _classificationTypes = null;
            }

            if (_severityTypes != null)
            {
                _severityTypes.Clear();
                _severityTypes = null;
            }

            if (_report != null)
            {
                _report.Cleanup();
                _report = null;
            }

            if (_activityPerformedList != null)
            {
                _activityPerformedList.Clear();
                _activityPerformedList = null;
            }

            if (_linkWorkOrderCommand != null)
            {
                _linkWorkOrderCommand = null;
            }

            if (_linkWorkOrderHistoryList != null)
            {
                _linkWorkOrderHistoryList.Cleanup();
                _linkWorkOrderHistoryList = null;
            }

            // Backing fields are cleared directly, so no change notifications are raised and no
            // change handlers run during teardown.
            _selectedSeverity = null;
            _selectedClassification = null;
            _selectedReportedType = null;
            _selectedActivityPerformed = null;

            // The base cleanup runs last, after every field here has been released.
            base.Cleanup();
        }
    }
}
