/*
 * Runs the details tab of an add-incident dialog. It loads lookup lists, holds the user's choices
 * and copies them onto the shared IncidentLightViewModel that Refresh receives. Refresh subscribes
 * to the report's SaveExecuted event and starts GetTabData. GetTabData loads report types,
 * severities and equipment categories in parallel, then builds the hierarchy explorer and
 * registers the per-property validation rules. Choosing a report type sets off a chain: dependent
 * fields are reset, the offhire-link flags are recomputed, and classifications and crew activities
 * are reloaded. Each Yes/No question is a nullable bool fed by two radio-button flags. After a
 * successful save, any linked offhire events are posted as vessel module associations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.Incident
{
    public class AddIncidentDetailTabViewModel : TabItemViewModel
    {
        #region Properties
        
        #region VesselLookup
        /// <summary>
        /// Created only by InitialiseVesselLookup, and only when the tab was constructed without a
        /// vessel id.
        /// </summary>
        private CommonVesselLookupControlViewModel _vesselLookup;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }
        #endregion

        #region SelectedVessel
        private BaseScrollItem<VesselLookupWrapper> _selectedVessel;

        /// <summary>
        /// Set returns true only when the reference actually changes. Only then does
        /// OnSelectedVesselChanged push the vessel onto the report and rebuild the hierarchy
        /// explorer.
        /// </summary>
        public BaseScrollItem<VesselLookupWrapper> SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if(Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }
        #endregion

        #region IsVesselLookupVisible
        /// <summary>
        /// True when the constructor received a blank vessel id. It also decides whether the vessel
        /// lookup is created and whether the "Vessel cannot be blank" rule applies.
        /// </summary>
        private bool _isVesselLookupVisible;

        public bool IsVesselLookupVisible
        {
            get { return _isVesselLookupVisible; }
            set { Set(() => IsVesselLookupVisible, ref _isVesselLookupVisible, value); }
        }
        #endregion

        #region ReportType
        /// <summary>
        /// Filled by GetReportTypes. GetTabData picks the INCIDENT entry from this list when an
        /// incident type id was supplied.
        /// </summary>
        private List<IncidentType> _reportTypes;
        public List<IncidentType> ReportTypes
        {
            get { return _reportTypes; }
            set { Set(() => ReportTypes, ref _reportTypes, value); }
        }
        #endregion

        #region SelectedReportType
        private IncidentType _selectedReportedType;
        /// <summary>
        /// Each change of selection starts OnSelectedReportTypeChangedAsync without awaiting it, so
        /// the dependent lists arrive after the setter returns.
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
        #endregion

        #region ClassificationTypes
        /// <summary>
        /// Reloaded for each report type by GetClassificationTypes. If the report has no report
        /// type id, the previous list is left in place.
        /// </summary>
        private List<IncidentClassifications> _classificationTypes;
        public List<IncidentClassifications> ClassificationTypes
        {
            get { return _classificationTypes; }
            set { Set(() => ClassificationTypes, ref _classificationTypes, value); }
        }
        #endregion

        #region SelectedClassification
        private IncidentClassifications _selectedClassification;
        /// <summary>
        /// A non-null selection copies its long description, its default severity and its
        /// identifier onto this tab and the report. Setting null changes nothing else.
        /// </summary>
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
        #endregion

        #region ClassificationDescription
        /// <summary>
        /// Read-only text shown for the chosen classification. It is not cleared when the selection
        /// is set back to null.
        /// </summary>
        private string _classificationDescription;
        public string ClassificationDescription
        {
            get { return _classificationDescription; }
            set { Set(() => ClassificationDescription, ref _classificationDescription, value); }
        }
        #endregion

        #region EquipmentTypes
        private List<Lookup> _equipmentTypes;
        /// <summary>
        /// Equipment categories loaded once per GetTabData call with the equipment status code.
        /// </summary>
        public List<Lookup> EquipmentTypes
        {
            get { return _equipmentTypes; }
            set { Set(() => EquipmentTypes, ref _equipmentTypes, value); }
        }
        #endregion

        #region SelectedEquipment
        private Lookup _selectedEquipment;
        /// <summary>
        /// Validated only while IsEquipmentRequired is true. SetEquipmentCategoryValue clears it
        /// when equipment failure is answered No.
        /// </summary>
        public Lookup SelectedEquipment
        {
            get { return _selectedEquipment; }
            set { Set(() => SelectedEquipment, ref _selectedEquipment, value); }
        }
        #endregion

        #region SeverityTypes
        private List<Lookup> _severityTypes;
        /// <summary>
        /// Severity lookups. SetDefaultSeverity picks from this list by identifier, or falls back
        /// to its last entry.
        /// </summary>
        public List<Lookup> SeverityTypes
        {
            get { return _severityTypes; }
            set { Set(() => SeverityTypes, ref _severityTypes, value); }
        }
        #endregion

        #region SelectedSeverity
        private Lookup _selectedSeverity;
        /// <summary>
        /// Can be set automatically when a classification with a severity id is chosen.
        /// ResetIncidentOtherFields clears it on each report type change.
        /// </summary>
        public Lookup SelectedSeverity
        {
            get { return _selectedSeverity; }
            set { Set(() => SelectedSeverity, ref _selectedSeverity, value); }
        }
        #endregion

        #region Report
        private IncidentLightViewModel _report;
        /// <summary>
        /// Shared report model passed to Refresh. Most setters below write through to it only when
        /// it is non-null.
        /// </summary>
        public IncidentLightViewModel Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }
        #endregion

        #region HierarchyExplorer
        private HierarchyExplorerControlViewModel _hierarchyExplorer;
        /// <summary>
        /// Created once by InitialiseHierarchyExplorer. Afterwards it is only cleared and
        /// re-pointed at the current vessel.
        /// </summary>
        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }
        #endregion

        #region IsEquipmentFailure
        private bool? _isEquipmentFailure;
        /// <summary>
        /// Null means unanswered. For example, setting false makes IsEquipmentRequired false,
        /// writes false to the report and, through SetEquipmentCategoryValue, clears the equipment
        /// category and mapped components. Setting true makes IsEquipmentRequired true and leaves
        /// equipment data alone.
        /// </summary>
        public bool? IsEquipmentFailure
        {
            get { return _isEquipmentFailure; }
            set
            {
                if (Set(() => IsEquipmentFailure, ref _isEquipmentFailure, value))
                {
                    // Convert.ToBoolean on the boxed nullable gives false for null, so an
                    // unanswered question does not require an equipment category.
                    _isEquipmentRequired = Convert.ToBoolean(value);
                    RaisePropertyChanged(() => IsEquipmentRequired);
                    // On reset to null, both radio flags are cleared through their fields rather
                    // than their setters, so they do not write back into this property.
                    if (!value.HasValue)
                    {
                        _isEquipmentFailureYes = false;
                        RaisePropertyChanged(() => IsEquipmentFailureYes);

                        _isEquipmentFailureNo = false;
                        RaisePropertyChanged(() => IsEquipmentFailureNo);
                    }

                    if (_report != null)
                    {
                        _report.IsEquipmentFailure = value;
                    }

                    // Runs after the report is updated. It acts only on an explicit No.
                    SetEquipmentCategoryValue();
                }
            }
        }
        /// <summary>
        /// Recomputed in Validate and read by SetSave. Until Validate has run it stays true, so
        /// SetSave then treats components as mapped.
        /// </summary>
        private bool _areComponentsMapped = true;
        #endregion

        #region IsEquipmentRequired
        private bool _isEquipmentRequired;
        /// <summary>
        /// Read-only. Only the IsEquipmentFailure setter changes it, and only the SelectedEquipment
        /// validation rule reads it.
        /// </summary>
        public bool IsEquipmentRequired
        {
            get { return _isEquipmentRequired; }
        }
        #endregion

        #region IsEquipmentFailureEnabled
        private bool _isEquipmentFailureEnabled = true;
        /// <summary>
        /// Starts true. Each report type change sets it to the inverse of that type's
        /// ImdEuipRequired value.
        /// </summary>
        public bool IsEquipmentFailureEnabled
        {
            get { return _isEquipmentFailureEnabled; }
        }
        #endregion

        #region IsEquipmentFailureYes
        private bool _isEquipmentFailureYes;
        /// <summary>
        /// Checking Yes writes true to IsEquipmentFailure; unchecking Yes writes false. Because No
        /// writes the inverse of its own value, switching from one button to the other ends at the
        /// same value whichever flag changes first.
        /// </summary>
        public bool IsEquipmentFailureYes
        {
            get { return _isEquipmentFailureYes; }
            set
            {
                if (Set(() => IsEquipmentFailureYes, ref _isEquipmentFailureYes, value))
                {
                    IsEquipmentFailure = value;
                }
            }
        }
        #endregion

        #region IsEquipmentFailureNo
        private bool _isEquipmentFailureNo;
        /// <summary>
        /// Checking No writes false and unchecking No writes true. This mirrors
        /// IsEquipmentFailureYes so the two buttons agree.
        /// </summary>
        public bool IsEquipmentFailureNo
        {
            get { return _isEquipmentFailureNo; }
            set
            {
                if (Set(() => IsEquipmentFailureNo, ref _isEquipmentFailureNo, value))
                {
                    IsEquipmentFailure = !value;
                }
            }
        }
        #endregion

        #region ActivityPerformedList
        private List<HazOccLookupDetail> _activityPerformedList;
        /// <summary>
        /// Crew activities for the selected report type, sorted by description in
        /// GetActivityPerformedListAsync.
        /// </summary>
        public List<HazOccLookupDetail> ActivityPerformedList
        {
            get { return _activityPerformedList; }
            set { Set(() => ActivityPerformedList, ref _activityPerformedList, value); }
        }
        #endregion

        #region SelectedActivityPerformed
        private HazOccLookupDetail _selectedActivityPerformed;

        public HazOccLookupDetail SelectedActivityPerformed
        {
            get { return _selectedActivityPerformed; }
            set
            {
                if(Set(() => SelectedActivityPerformed, ref _selectedActivityPerformed, value))
                {
                    OnSelectedActivityPerformedChanged();
                }
            }
        }
        #endregion

        #region IncidentTypeId
        private string _incidentTypeId;
        /// <summary>
        /// Set only by the constructor. GetTabData reads only whether it is blank, to decide
        /// whether to preselect the INCIDENT report type.
        /// </summary>
        public string IncidentTypeId
        {
            get { return _incidentTypeId; }
            set { Set(() => IncidentTypeId, ref _incidentTypeId, value); }
        }
        #endregion

        #region OccurenceDate
        private DateTime? _occurenceDate;
        /// <summary>
        /// If already set when GetTabData finishes, it is copied onto both the report's occurrence
        /// date and its report date.
        /// </summary>
        public DateTime? OccurenceDate
        {
            get { return _occurenceDate; }
            set { Set(() => OccurenceDate, ref _occurenceDate, value); }
        }
        #endregion

        #region IsFromVoyageReporting
        private bool _isFromVoyageReporting;

        public bool IsFromVoyageReporting
        {
            get { return _isFromVoyageReporting; }
            set { Set(() => IsFromVoyageReporting, ref _isFromVoyageReporting, value); }
        }
        #endregion

        #region IsVoyageReportingRequired
        private bool _isVoyageReportingRequired;

        public bool IsVoyageReportingRequired
        {
            get { return _isVoyageReportingRequired; }
        }
        #endregion

        #region IsVoyageReportingCheck
        private bool? _isVoyageReportingCheck;

        public bool? IsVoyageReportingCheck
        {
            get { return _isVoyageReportingCheck; }
            set
            {
                if (Set(() => IsVoyageReportingCheck, ref _isVoyageReportingCheck, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region IsVoyageReportingCheckYes
        private bool _isVoyageReportingCheckYes;

        public bool IsVoyageReportingCheckYes
        {
            get { return _isVoyageReportingCheckYes; }
            set
            {
                if (Set(() => IsVoyageReportingCheckYes, ref _isVoyageReportingCheckYes, value))
                {
                    IsVoyageReportingCheck = value;
                }
            }
        }
        #endregion

        #region IsVoyageReportingCheckNo
        private bool _isVoyageReportingCheckNo;

        public bool IsVoyageReportingCheckNo
        {
            get { return _isVoyageReportingCheckNo; }
            set
            {
                if (Set(() => IsVoyageReportingCheckNo, ref _isVoyageReportingCheckNo, value))
                {
                    IsVoyageReportingCheck = !value;
                    // Answering No also empties the collection of offhire events already linked.
                    if (IsVoyageReportingCheckNo && LinkedOffhireIncident != null && LinkedOffhireIncident.Any())
                    {
                        LinkedOffhireIncident.Clear();
                    }
                }
            }
        }
        #endregion

        #region LinkedOffhireIncident
        private LinkOffHireCollection _linkedOffhireIncident;

        public LinkOffHireCollection LinkedOffhireIncident
        {
            get { return _linkedOffhireIncident; }
            set { Set(() => LinkedOffhireIncident, ref _linkedOffhireIncident, value); }
        }
        #endregion

        #region IsBlackoutOccurence
        private bool? _isBlackoutOccurence;

        public bool? IsBlackoutOccurence
        {
            get { return _isBlackoutOccurence; }
            set
            {
                if (Set(() => IsBlackoutOccurence, ref _isBlackoutOccurence, value) && _report != null)
                {
                    _report.IsBlackoutOccurence = value;
                }
            }
        }

        #endregion

        #region IsBlackoutOccurenceYes
        private bool _isBlackoutOccurenceYes;

        public bool IsBlackoutOccurenceYes
        {
            get { return _isBlackoutOccurenceYes; }
            set
            {
                if (Set(() => IsBlackoutOccurenceYes, ref _isBlackoutOccurenceYes, value))
                {
                    IsBlackoutOccurence = value;
                }
            }
        }
        #endregion

        #region IsBlackoutOccurenceNo
        private bool _isBlackoutOccurenceNo;

        public bool IsBlackoutOccurenceNo
        {
            get { return _isBlackoutOccurenceNo; }
            set
            {
                if (Set(() => IsBlackoutOccurenceNo, ref _isBlackoutOccurenceNo, value))
                {
                    IsBlackoutOccurence = !value;
                }
            }
        }
        #endregion

        #region IsLossOfPropulsion
        private bool? _isLossOfPropulsion;

        public bool? IsLossOfPropulsion
        {
            get { return _isLossOfPropulsion; }
            set
            {
                if (Set(() => IsLossOfPropulsion, ref _isLossOfPropulsion, value) && _report != null)
                {
                    _report.IsLossOfPropulsion = value;
                }
            }
        }

        #endregion

        #region IsLossOfPropulsionYes
        private bool _isLossOfPropulsionYes;
        /// <summary>
        /// Writes the same value to IsLossOfPropulsion.
        /// </summary>
        public bool IsLossOfPropulsionYes
        {
            get { return _isLossOfPropulsionYes; }
            set
            {
                if (Set(() => IsLossOfPropulsionYes, ref _isLossOfPropulsionYes, value))
                {
                    IsLossOfPropulsion = value;
                }
            }
        }
        #endregion

        #region IsLossOfPropulsionNo
        private bool _isLossOfPropulsionNo;
        /// <summary>
        /// Writes the inverse of its value to IsLossOfPropulsion.
        /// </summary>
        public bool IsLossOfPropulsionNo
        {
            get { return _isLossOfPropulsionNo; }
            set
            {
                if (Set(() => IsLossOfPropulsionNo, ref _isLossOfPropulsionNo, value))
                {
                    IsLossOfPropulsion = !value;
                }
            }
        }
        #endregion

        #region IsLossOfManoeuvrability
        private bool? _isLossOfManoeuvrability;
        /// <summary>
        /// Null means unanswered. Copied to the report when set. It is required only when the
        /// selected type shows the loss-of-manoeuvrability flag.
        /// </summary>
        public bool? IsLossOfManoeuvrability
        {
            get { return _isLossOfManoeuvrability; }
            set
            {
                if (Set(() => IsLossOfManoeuvrability, ref _isLossOfManoeuvrability, value) && _report != null)
                {
                    _report.IsLossOfManoeuvrability = value;
                }
            }
        }

        #endregion

        #region IsLossOfManoeuvrabilityYes
        private bool _isLossOfManoeuvrabilityYes;
        /// <summary>
        /// Writes the same value to IsLossOfManoeuvrability.
        /// </summary>
        public bool IsLossOfManoeuvrabilityYes
        {
            get { return _isLossOfManoeuvrabilityYes; }
            set
            {
                if (Set(() => IsLossOfManoeuvrabilityYes, ref _isLossOfManoeuvrabilityYes, value))
                {
                    IsLossOfManoeuvrability = value;
                }
            }
        }
        #endregion

        #region IsLossOfManoeuvrabilityNo
        private bool _isLossOfManoeuvrabilityNo;
        /// <summary>
        /// Writes the inverse of its value to IsLossOfManoeuvrability.
        /// </summary>
        public bool IsLossOfManoeuvrabilityNo
        {
            get { return _isLossOfManoeuvrabilityNo; }
            set
            {
                if (Set(() => IsLossOfManoeuvrabilityNo, ref _isLossOfManoeuvrabilityNo, value))
                {
                    IsLossOfManoeuvrability = !value;
                }
            }
        }
        #endregion

        #region IsCargoRelated

        /// <summary>
        /// Null means unanswered. Copied to the report when set. It is required only when the
        /// selected type shows the cargo-related flag.
        /// </summary>
        private bool? _isCargoRelated;

        public bool? IsCargoRelated
        {
            get { return _isCargoRelated; }
            set
            {
                if (Set(() => IsCargoRelated, ref _isCargoRelated, value) && _report != null)
                {
                    _report.IsCargoRelated = value;
                }
            }
        }

        #endregion

        #region IsCargoRelatedYes

        private bool _isCargoRelatedYes;

        /// <summary>
        /// Writes the same value to IsCargoRelated.
        /// </summary>
        public bool IsCargoRelatedYes
        {
            get { return _isCargoRelatedYes; }
            set
            {
                if (Set(() => IsCargoRelatedYes, ref _isCargoRelatedYes, value))
                {
                    IsCargoRelated = value;
                }
            }
        }

        #endregion

        #region IsCargoRelatedNo

        private bool _isCargoRelatedNo;

        /// <summary>
        /// Writes the inverse of its value to IsCargoRelated.
        /// </summary>
        public bool IsCargoRelatedNo
        {
            get { return _isCargoRelatedNo; }
            set
            {
                if (Set(() => IsCargoRelatedNo, ref _isCargoRelatedNo, value))
                {
                    IsCargoRelated = !value;
                }
            }
        }

        #endregion

        #region IsVoyageReportingEnabled
        private bool _isVoyageReportingEnabled;

        /// <summary>
        /// Read-only. It is false exactly when the link is required, that is for INCIDENT when not
        /// from voyage reporting; otherwise true.
        /// </summary>
        public bool IsVoyageReportingEnabled
        {
            get { return _isVoyageReportingEnabled; }
        }
        #endregion

        #region LinkVoyageReportingCommand
        private RelayCommand _linkVoyageReportingCommand;

        public RelayCommand LinkVoyageReportingCommand
        {
            get
            {
                // Created on first access with CanLinkVoyageReporting as its can-execute check.
                // RaiseCommandChanges skips notification until this has happened.
                return _linkVoyageReportingCommand ?? (_linkVoyageReportingCommand = new RelayCommand(LinkVoyageReporting, CanLinkVoyageReporting));
            }
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Starts from the constructor argument and is replaced whenever a vessel is chosen. Used
        /// as VesId on saved links, as the vessel for the link dialog and to enable the explorer
        /// button.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set false by SelectedVesselChanged when the chosen vessel's management period has ended
        /// or not yet started, otherwise true.
        /// </summary>
        private bool _vesselInManagement;
        #endregion

        #region Constructor
        /// <summary>
        /// A blank vesselId makes the vessel lookup visible and required. The incident type id only
        /// signals that the INCIDENT report type should be preselected.
        /// </summary>
        public AddIncidentDetailTabViewModel(INavigationContext navigationContext, string vesselId, string incidentTypeId) : base(navigationContext, "DETAILS", true, true)
        {
            _vesselId = vesselId;
            IsVesselLookupVisible = string.IsNullOrWhiteSpace(_vesselId);
            _incidentTypeId = incidentTypeId;
            // The field is assigned directly, so the change notification is raised by hand.
            RaisePropertyChanged(() => IncidentTypeId);
        }
        /// <summary>
        /// Parameterless constructor that builds the tab against the design-time navigation
        /// context.
        /// </summary>
        public AddIncidentDetailTabViewModel() : base(NavigationContext.DesignContext(), "DETAILS", true)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Expects an IncidentLightViewModel. GetTabData is started without being awaited, so the
        /// lookup lists and validations arrive after Refresh returns, while the offhire link
        /// collection exists immediately.
        /// </summary>
        public override void Refresh(object parameter)
        {
            Report = parameter as IncidentLightViewModel;
            Report.SaveExecuted += SaveExecuted;
            var data = GetTabData();
            InitializeVoyageBreakInPassages();
        }

        /// <summary>
        /// Acts only when the saved model carries an ImrId. The association save is started without
        /// awaiting it.
        /// </summary>
        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            var model = sender as IncidentLightViewModel;
            if (model != null && !string.IsNullOrWhiteSpace(model.ImrId))
            {
                var saveTask = SaveExecutedAsync(model.ImrId);
            }
        }

        /// <summary>
        /// Links are saved only while the offhire-link question is answered Yes.
        /// </summary>
        private async Task SaveExecutedAsync(string imrId)
        {
            if (CanLinkVoyageReporting())
            {
                await SaveVesselModuleAssociationMappingAsync(imrId);
            }
        }

        /// <summary>
        /// The busy counter is raised before the request is built and lowered in the finally block.
        /// A cancelled call leaves response null, so no success alert appears. The alert shows only
        /// when the service returns true.
        /// </summary>
        private async Task SaveVesselModuleAssociationMappingAsync(string imrId)
        {
            AddIsBusy();
            var linkRequest = await GetVesselModuleAssociationRequest(imrId);
            UpdateResponse<bool> response = null;
            try
            {
                // An empty request, or none at all, skips the service call entirely.
                if (linkRequest != null && linkRequest.ModuleAssociations != null &&
                    linkRequest.ModuleAssociations.Any())
                {
                    var cancellationToken = GetCurrentCancellationToken();
                    response =
                        await
                            VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest,
                                cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success,
                    string.Format("Links mapped to {0} successfully.", Title));
            }
        }

        /// <summary>
        /// Builds one association per non-deleted, non-null linked event. Each uses the report id
        /// as source and the event id as related id. Returns null when no active link exists.
        /// </summary>
        private async Task<VesselModuleAssociationRequest> GetVesselModuleAssociationRequest(string imrId)
        {
            if (_linkedOffhireIncident != null && _linkedOffhireIncident.Any(y => !y.IsDeleted))
            {
                var linkRequest = new VesselModuleAssociationRequest
                {
                    ModuleAssociations = new List<VesModuleAssociationDetail>()
                };
                _linkedOffhireIncident.Where(y => !y.IsDeleted).ForEach(x =>
                {
                    if (x != null)
                    {
                        var requestModule = new VesModuleAssociationDetail
                        {
                            VesId = _vesselId,
                            SourceId = imrId,
                            SourceName = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.HAZOCC_REPORT),
                            RelatedId = x.EventId
                        };

                        // A sea passage flag wins over a delay flag; anything with neither is
                        // recorded as a break in passage.
                        if (x.IsSeapassage == true)
                        {
                            requestModule.RelatedTo = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.SEA_PASSAGE);
                            requestModule.AssociationTypeId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.HAZOCC_REPORT_HAS_SEA_PASSAGE);
                        }
                        else if (x.IsDelayEvent == true)
                        {
                            requestModule.RelatedTo = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.DELAY_EVENT);
                            requestModule.AssociationTypeId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.HAZOCC_REPORT_HAS_DELAY_EVENT);
                        }
                        else
                        {
                            requestModule.RelatedTo = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.BREAK_IN_PASSAGE);
                            requestModule.AssociationTypeId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.HAZOCC_REPORT_HAS_BREAKINPASSAGE);
                        }
                        linkRequest.ModuleAssociations.Add(requestModule);
                    }
                });
                return linkRequest;
            }
            return null;
        }

        /// <summary>
        /// Combines report validation, the equipment-mapping check, the occurrence-date window
        /// check and the base rules. base.Validate is evaluated on every call, even when an earlier
        /// check failed.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (_report != null)
            {
                isValid = _report.Validate();
            }

            // Stored for SetSave: true only when the explorer has at least one non-deleted
            // component.
            _areComponentsMapped = _hierarchyExplorer != null && _hierarchyExplorer.ComponentList != null &&
                                   _hierarchyExplorer.ComponentList.Any(x => !x.IsDeleted);

            if (IsEquipmentFailureYes && !_areComponentsMapped)
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "Map atleast one equipment.");
            }

            // The window check runs only when links exist and the report has an occurrence date.
            if (LinkedOffhireIncident != null && LinkedOffhireIncident.Any() && Report != null && Report.NullOccuranceDate != null)
            {
                bool isValidIncident = true;
                // Once one link fails, later links are no longer compared, so one failure gives
                // one alert. Example: an occurrence at 10:15:42 is compared as 10:15:00 and passes
                // for a link from 10:15 to 12:00.
                LinkedOffhireIncident.Where(y => !y.IsDeleted).ForEach(x =>
                {
                    if (isValidIncident)
                    {
                        isValidIncident = (RemoveSeconds(Report.NullOccuranceDate.Value) >= x.FromDate.Value &&
                                           RemoveSeconds(Report.NullOccuranceDate.Value) <= x.ToDate.Value);
                    }
                });
                isValid &= isValidIncident;

                if (!isValidIncident)
                {
                    VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "Incident report occurrence date must fall within or equal to the offhire start and end dates.");
                }
            }

            return base.Validate() && isValid;
        }

        /// <summary>
        /// Drops seconds and any fraction of a second, so 14:07:59.900 becomes 14:07:00. The result
        /// is built without a DateTimeKind argument, so its Kind is Unspecified.
        /// </summary>
        private DateTime RemoveSeconds(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Order matters. The three lookups run in parallel on one new token. Only after all finish
        /// are the explorer built, the validation rules registered and the INCIDENT type
        /// preselected, which then needs the loaded ReportTypes.
        /// </summary>
        private async Task GetTabData()
        {
            InitialiseVesselLookup();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetReportTypes(cancellationToken),
                GetSeverityTypes(cancellationToken),
                GetEquipmentTypeList(cancellationToken)
                );
            InitialiseHierarchyExplorer();
            CreateValidations();

            // Selecting the type here starts the full report-type chain, including classification
            // and activity loading.
            if(ReportTypes != null && ReportTypes.Any() && !string.IsNullOrWhiteSpace(IncidentTypeId))
            {
                SelectedReportedType = ReportTypes.FirstOrDefault(x => x.ImdId == EnumsHelper.GetKeyValue(HazOccReportCodes.INCIDENT));
            }

            // Both report dates take the same value from OccurenceDate.
            if (_report != null && _occurenceDate.HasValue)
            {
                Report.NullOccuranceDate = this.OccurenceDate;
                Report.NullReportDate = this.OccurenceDate;
            }
        }

        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise. Several rules read
        /// other state, so they apply only under the conditions below.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedClassification, () =>
            {
                if (SelectedClassification == null)
                {
                    return "Classification cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SelectedReportedType, () =>
            {
                if (SelectedReportedType == null)
                {
                    return "Incident Type cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SelectedSeverity, () =>
            {
                if (SelectedSeverity == null)
                {
                    return "Actual severity cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SelectedActivityPerformed, () =>
            {
                if (SelectedActivityPerformed == null)
                {
                    return "Crew activity performed cannot be blank.";
                }
                return string.Empty;
            });

            // Equipment category is required only while IsEquipmentRequired is true, that is after
            // equipment failure is answered Yes.
            AddPropertyValidation(() => SelectedEquipment, () =>
            {
                if (IsEquipmentRequired && SelectedEquipment == null)
                {
                    return "Equipment category cannot be blank.";
                }
                return string.Empty;
            });

            // Vessel is required only when the lookup is shown, meaning the tab was opened without
            // a vessel id.
            AddPropertyValidation(() => SelectedVessel, () =>
            {
                if (_isVesselLookupVisible && SelectedVessel == null)
                {
                    return "Vessel cannot be blank.";
                }
                return string.Empty;
            });

            // Equipment failure must be answered regardless of report type.
            AddPropertyValidation(() => IsEquipmentFailure, () =>
            {
                if(!IsEquipmentFailure.HasValue)
                {
                    return "Please select whether the incident is caused by equipment failure.";
                }
                return string.Empty;
            });

            // This and the next three rules apply only when the selected type's attributes turn on
            // the matching flag. Without a type or attributes they always pass.
            AddPropertyValidation(() => IsCargoRelated, () =>
            {
                if(SelectedReportedType != null && SelectedReportedType.Attributes != null && SelectedReportedType.Attributes.ShowCargoRelatedFlag && !IsCargoRelated.HasValue)
                {
                    return "Select Cargo Related Yes/No";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => IsBlackoutOccurence, () =>
            {
                if (SelectedReportedType != null && SelectedReportedType.Attributes != null && SelectedReportedType.Attributes.ShowBlackoutOccurenceFlag && !IsBlackoutOccurence.HasValue)
                {
                    return "Select Blackout Occurence Yes/No";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => IsLossOfPropulsion, () =>
            {
                if (SelectedReportedType != null && SelectedReportedType.Attributes != null && SelectedReportedType.Attributes.ShowLossOfPropulsionFlag && !IsLossOfPropulsion.HasValue)
                {
                    return "Select Loss of Propulsion Yes/No";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => IsLossOfManoeuvrability, () =>
            {
                if (SelectedReportedType != null && SelectedReportedType.Attributes != null && SelectedReportedType.Attributes.ShowLossOfManoeuvrabilityFlag && !IsLossOfManoeuvrability.HasValue)
                {
                    return "Select Loss of Manoeuvrability Yes/No";
                }
                return string.Empty;
            });

            // Required only when the type change marked the link as required.
            AddPropertyValidation(() => IsVoyageReportingCheck, () =>
            {
                if (IsVoyageReportingRequired && !IsVoyageReportingCheck.HasValue)
                {
                    return "Select Link Offhire event Yes/No";
                }
                return string.Empty;
            });

            // Fails when Yes is answered but every linked entry is deleted or none exist. A null
            // collection passes.
            AddPropertyValidation(() => LinkedOffhireIncident, () =>
          {
              if (IsVoyageReportingCheck.HasValue && IsVoyageReportingCheck.Value && LinkedOffhireIncident != null && !LinkedOffhireIncident.Any(x => !x.IsDeleted))
              {
                  return "Please Link Offhire event";
              }
              return string.Empty;
          });

        }

        /// <summary>
        /// Creates the lookup once, with SelectedVesselChanged as its selection callback.
        /// </summary>
        private void InitialiseVesselLookup()
        {
            if (_isVesselLookupVisible && _vesselLookup == null)
            {
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
            }
        }

        /// <summary>
        /// The vessel is still selected when its management period is inactive; only the alert and
        /// the flag mark it. Example: a ManagementEndDate of yesterday or a ManagementStartDate of
        /// tomorrow shows the alert and sets the flag false.
        /// </summary>
        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> vessel)
        {
            if (vessel != null && vessel.Entity != null &&
                ((vessel.Entity.ManagementEndDate != null && vessel.Entity.ManagementEndDate < DateTime.Now) ||
                vessel.Entity.ManagementStartDate > DateTime.Now) )
            {
                _vesselInManagement = false;
                VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
            }
            else
            {
                _vesselInManagement = true;
            }

            SelectedVessel = vessel;
        }

        /// <summary>
        /// Runs on each actual change of SelectedVessel. The report is updated before the explorer
        /// is rebuilt, so the explorer reads the new vessel from the report.
        /// </summary>
        private void OnSelectedVesselChanged()
        {
            SetSelectedVesselDetail();
            InitialiseHierarchyExplorer();
            if (RaiseSelectedVesselChanged != null)
            {
                RaiseSelectedVesselChanged();
            }
        }

        /// <summary>
        /// Does nothing when the selection or its entity is null, so clearing the selection keeps
        /// the previous vessel id.
        /// </summary>
        private void SetSelectedVesselDetail()
        {
            if (_selectedVessel != null && _selectedVessel.Entity != null)
            {
                _vesselId = _selectedVessel.Entity.VesselId;
                if (_report != null)
                {
                    _report.VesselId = _vesselId;
                    _report.SelectedVessel = _selectedVessel.Entity;
                }
            }
        }

        /// <summary>
        /// Optional hook invoked after each vessel change, once the report and explorer are
        /// updated.
        /// </summary>
        public Action RaiseSelectedVesselChanged;

        /// <summary>
        /// Clears an existing explorer's components, or creates one with multi selection from the
        /// report's vessel. It then re-points the parameter at the report's vessel. Creation reads
        /// Report, so Report must be set by then.
        /// </summary>
        private void InitialiseHierarchyExplorer()
        {
            if (HierarchyExplorer != null)
            {
                if (HierarchyExplorer.ComponentList != null)
                {
                    HierarchyExplorer.ComponentList.CleanupItems();
                    HierarchyExplorer.ComponentList.Clear();
                }
                HierarchyExplorer.ComponentCount = 0;
                HierarchyExplorer.IsMultipleComponents = false;
            }
            
            if (HierarchyExplorer == null)
            {
                HierarchyExplorer = new HierarchyExplorerControlViewModel(
                    NavigationContext,
                    new HierarchyExplorerParameter(_report.VesselId, _report.VesselName, ID, HierarchySelection.MULTI)
                    {
                        SourceReferenceId = EnumsHelper.GetKeyValue(HierarchyExplorerMappingSource.ADD_DLG),
                        PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.HAZOCC)
                    })
                    {
                        // This starting button state is replaced a few lines below by the
                        // _vesselId check.
                        IsButtonEnabled = _selectedVessel != null && _selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(_selectedVessel.Entity.VesselId)
                    };
            }
            if (HierarchyExplorer != null)
            {
                if (HierarchyExplorer.Parameter != null)
                {
                    HierarchyExplorer.Parameter.VesselId = Report.VesselId;
                    HierarchyExplorer.Parameter.VesselName = Report.VesselName;
                }
                // Enabled whenever a vessel id is known, from the constructor or from a chosen
                // vessel.
                HierarchyExplorer.IsButtonEnabled = !string.IsNullOrWhiteSpace(_vesselId);
            }
        }

        /// <summary>
        /// A cancelled load is swallowed and leaves ReportTypes unchanged. The busy counter is
        /// always lowered.
        /// </summary>
        private async Task GetReportTypes(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                ReportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered("INCMAN000028", token);
            }
                
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads severity lookups, passing false as the first argument. Cancellation is swallowed
        /// as in the other loads.
        /// </summary>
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

        /// <summary>
        /// Loads equipment categories for the equipment status code.
        /// </summary>
        private async Task GetEquipmentTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                EquipmentTypes = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.HAZOCC_STATUSCODE_EQ), token);
            }
                
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Uses its own freshly created token rather than one passed in.
        /// </summary>
        private async Task GetClassificationTypes()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                // Without a report type id on the report, no request is made and the old list
                // stays.
                if (_report != null && !string.IsNullOrWhiteSpace(_report.ReportTypeId))
                {
                    var request = new HazoccClassificationsRequest
                    {
                        ReportTypeId = _report.ReportTypeId
                    };
                    ClassificationTypes = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, cancellationToken);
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

        /// <summary>
        /// Requests the crew-activity code for the selected type. An empty or cancelled result
        /// keeps the previous list. Example: a result with one activity is selected automatically,
        /// while a result with three activities is only sorted by description.
        /// </summary>
        private async Task GetActivityPerformedListAsync(CancellationToken token)
        {
            List<HazOccLookupDetail> stats = null;
            var request = new HazOccStatLookupRequest
            {
                HazoccLookupCodeValues = new List<string>
                {
                    EnumsHelper.GetKeyValue(HazOccStatCodes.HAZOCC_STATUSCODE_AM)
                },
                ReportTypeId = _selectedReportedType != null ? _selectedReportedType.ImdId : null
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
            if (stats != null && stats.Any())
            {
                ActivityPerformedList = stats.OrderBy(x => x.Description).ToList();
            }
            if (ActivityPerformedList != null && ActivityPerformedList.Count == 1)
            {
                SelectedActivityPerformed = ActivityPerformedList.FirstOrDefault();
            }
        }


        /// <summary>
        /// Starts the asynchronous chain without awaiting it.
        /// </summary>
        private void OnSelectedReportedTypeChanged()
        {
            var task = OnSelectedReportTypeChangedAsync();
        }

        /// <summary>
        /// For a non-null type, this copies the id to the report and sets the link and equipment
        /// flags. The dependent fields are reset even when the type is null, and then
        /// classifications and activities reload together.
        /// </summary>
        private async Task OnSelectedReportTypeChangedAsync()
        {
            if (_selectedReportedType != null)
            {
                if (_report != null)
                {
                    Report.ReportTypeId = _selectedReportedType.ImdId;
                }
                // The equipment failure type answers the equipment question Yes automatically.
                if (Report.ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.EQUIPMENTFAILURE))
                {
                    IsEquipmentFailureYes = Report.ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.EQUIPMENTFAILURE);
                }
                // Example: INCIDENT not from voyage reporting makes the link required and
                // disabled. Setting Yes below then enables LinkVoyageReportingCommand. Any other
                // type clears both radio flags and sets the check back to null.
                if (Report.ReportTypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.INCIDENT) && !_isFromVoyageReporting)
                {
                    _isVoyageReportingRequired = true;
                    _isVoyageReportingEnabled = false;
                }
                else
                {
                    _isVoyageReportingRequired = false;
                    _isVoyageReportingEnabled = true;
                }

                RaisePropertyChanged(() => IsVoyageReportingRequired);
                RaisePropertyChanged(() => IsVoyageReportingEnabled);
                if (IsVoyageReportingRequired)
                {
                    IsVoyageReportingCheckYes = true;
                }
                else
                {
                    // The radio fields are cleared directly, so their setters do not write false
                    // back into IsVoyageReportingCheck.
                    _isVoyageReportingCheckYes = false;
                    RaisePropertyChanged(() => IsVoyageReportingCheckYes);
                    _isVoyageReportingCheckNo = false;
                    RaisePropertyChanged(() => IsVoyageReportingCheckNo);
                    IsVoyageReportingCheck = null;
                }
                // When the type marks equipment as required, the equipment failure question is
                // disabled.
                _isEquipmentFailureEnabled = !Convert.ToBoolean(_selectedReportedType.ImdEuipRequired);
                RaisePropertyChanged(() => IsEquipmentFailureEnabled);

            }

            ResetIncidentOtherFields();

            // The activity load gets a default CancellationToken, which can never be cancelled.
            await Task.WhenAll(
                    GetClassificationTypes(),
                    GetActivityPerformedListAsync(new CancellationToken())
            );
        }

        /// <summary>
        /// Clears classification, severity, equipment, the create-defect flag and mapped
        /// components. The equipment failure answer is kept for the equipment failure type so the
        /// automatic Yes survives.
        /// </summary>
        private void ResetIncidentOtherFields()
        {
            SelectedClassification = null;
            SelectedSeverity = null;
            if (Report.ReportTypeId != EnumsHelper.GetKeyValue(HazOccTypeCodes.EQUIPMENTFAILURE))
            {
                IsEquipmentFailure = null;
            }
            SelectedEquipment = null;
            if (Report != null)
            {
                Report.CreateDefect = false;
            }
            
            if (HierarchyExplorer != null)
            {
                if (HierarchyExplorer.ComponentList != null)
                {
                    HierarchyExplorer.ComponentList.CleanupItems();
                    HierarchyExplorer.ComponentList.Clear();
                }
                HierarchyExplorer.HierarchyExplorerContent = null;
                HierarchyExplorer.ComponentCount = 0;
                HierarchyExplorer.IsMultipleComponents = false;
            }
        }

        /// <summary>
        /// Only an explicit No clears the equipment category, the report's equipment type and the
        /// mapped components; null or Yes leaves them.
        /// </summary>
        private void SetEquipmentCategoryValue()
        {
            if (_isEquipmentFailure.HasValue && !_isEquipmentFailure.Value)
            {
                SelectedEquipment = null;
                if (_report != null)
                {
                    _report.EquipmentType = null;
                }

                if (HierarchyExplorer != null && HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
                {
                    HierarchyExplorer.ComponentList.Clear();
                    HierarchyExplorer.HierarchyExplorerContent = null;
                    HierarchyExplorer.ComponentCount = 0;
                }
            }
        }

        /// <summary>
        /// Setting the selection to null leaves the description, severity and report unchanged.
        /// </summary>
        private void OnSelectedClassificationChanged()
        {
            if (_selectedClassification != null)
            {
                ClassificationDescription = _selectedClassification.LongDescription;
                if (!string.IsNullOrWhiteSpace(_selectedClassification.SeverityId))
                {
                    SetDefaultSeverity(_selectedClassification.SeverityId);
                }
                if(_report != null)
                {
                    Report.ClassificationId = _selectedClassification.Identifier;
                }
            }
        }

        /// <summary>
        /// Example: for severities with identifiers A, B and C, id B selects B. An id not in the
        /// list selects C, the last entry. A null list leaves the selection unchanged.
        /// </summary>
        private void SetDefaultSeverity(string defaultSeverityId)
        {
            if (_severityTypes != null)
            {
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
        /// <summary>
        /// Copies mapped components onto the report only when Yes is answered and the last Validate
        /// found at least one active component.
        /// </summary>
        public void SetSave()
        {
            if (IsEquipmentFailureYes && _areComponentsMapped)
            {
                SetHierarchyExplorer();
            }
        }
        
        /// <summary>
        /// The first active component becomes the defect component. The explorer's list is then
        /// merged into the report entity's mapping by PtrId. Example: a component already saved
        /// with PtrId 5 gets its IsDeleted flag updated, while an unsaved one is appended.
        /// </summary>
        private void SetHierarchyExplorer()
        {
            if (Report != null)
            {
                if (HierarchyExplorer != null && HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any(x => !x.IsDeleted))
                {
                    Report.ComponentToCreateDefect = HierarchyExplorer.ComponentList.FirstOrDefault(x => !x.IsDeleted);
                }

                if (Report.Entity != null)
                {
                    if (Report.Entity.HierarchyExplorerMapping == null)
                    {
                        // A missing mapping list is created first so components can be appended.
                        Report.Entity.HierarchyExplorerMapping = new List<EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail>();
                    }

                    if (HierarchyExplorer != null && HierarchyExplorer.Parameter.SelectType == HierarchySelection.MULTI)
                    {
                        // A snapshot of the existing mappings is taken, so components appended
                        // during the loop are not matched against.
                        var savedComponents = Report.Entity.HierarchyExplorerMapping.ToList();
                        if (HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
                        {
                            foreach (var component in HierarchyExplorer.ComponentList)
                            {
                                if (savedComponents.Any(savedComponent => savedComponent.PtrId == component.PtrId))
                                {
                                    var savedComponent = savedComponents.Where(savedComponent => savedComponent.PtrId == component.PtrId).Select(savedComponent => savedComponent).FirstOrDefault();
                                    savedComponent.IsDeleted = component.IsDeleted;
                                }
                                else
                                {
                                    Report.Entity.HierarchyExplorerMapping.Add(component.Entity);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes the activity id to the report only when both the report and a selection exist.
        /// </summary>
        private void OnSelectedActivityPerformedChanged()
        {
            if(_report != null && _selectedActivityPerformed != null)
            {
                Report.ActivityPerformedId = _selectedActivityPerformed.Identifier;
            }
        }

        /// <summary>
        /// Does nothing until the command has been created, which avoids building it just to
        /// notify.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if(_linkVoyageReportingCommand != null)
            {
                LinkVoyageReportingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Opens the offhire link dialog for the current vessel. It passes the report's occurrence
        /// date, the event ids of active links, and OnOffHireSelected as the callback.
        /// </summary>
        private void LinkVoyageReporting()
        {
            if (CanLinkVoyageReporting())
            {
                VMService.ModuleNavigationService.Common.NavigateToLinkOffHireDialogView(NavigationContext,
                    new LinkOffHireParameter()
                    {
                        VesselId = _vesselId,
                        IsFinalSave = false,
                        OccurranceDate = Report != null && Report.NullOccuranceDate != null ? Report.NullOccuranceDate : null,
                        ExistingIds = _linkedOffhireIncident != null && _linkedOffhireIncident.Any() ? 
                                            _linkedOffhireIncident.Where(x => !x.IsDeleted).Select(x => x.EventId).ToList() : null,
                        OnOffHireSelected = OnOffHireSelected
                    });
            }
        }

        /// <summary>
        /// Accepts only a list of offhire responses; anything else is ignored. Each item is copied
        /// with FromDate and ToDate taken from the break-in-passage dates, which Validate uses for
        /// its window check. Entries are appended after the existing links.
        /// </summary>
        private void OnOffHireSelected(object obj)
        {
            if (obj != null && obj is List<GetOffHireVoyageReportRespose>)
            {
                var model = (List<GetOffHireVoyageReportRespose>) obj;
                if (model != null && model.Any())
                {
                    model.ForEach(x =>
                    {
                        _linkedOffhireIncident.Add(new GetOffHireVoyageReportResposeViewModel(new GetOffHireVoyageReportRespose
                        {
                            ActivityId = x.ActivityId,
                            EventId = x.EventId,
                            BipFromDate = x.BipFromDate,
                            BipToDate = x.BipToDate,
                            FromDate = x.BipFromDate,
                            ToDate = x.BipToDate,
                            Reason = x.Reason,
                            ActivityEventId = x.ActivityEventId,
                            EventName = x.EventName,
                            EventOffHireType = x.EventOffHireType,
                            EventDistance = x.EventDistance,
                            BreakInPassageAttributes = x.BreakInPassageAttributes,
                            ComponentName = x.ComponentName,
                            PtrId = x.PtrId,
                            PgrId = x.PgrId,
                            IsSeaPassage = x.IsSeaPassage,
                            IsDelayEvent = x.IsDelayEvent
                        }, NavigationContext, false)
                        {
                            VesselId = _vesselId,
                            ShowUnlinkButton = true
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Creates the collection only once, so entries survive repeated Refresh calls.
        /// </summary>
        private void InitializeVoyageBreakInPassages()
        {
            if (_linkedOffhireIncident == null)
            {
                _linkedOffhireIncident = new LinkOffHireCollection();
            }
        }

        /// <summary>
        /// Linking is allowed only when the link question is answered Yes; null and No both return
        /// false.
        /// </summary>
        private bool CanLinkVoyageReporting()
        {
            return _isVoyageReportingCheck == true;
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up child view models and each linked entry, and clears the lists. Selections are
        /// nulled through their fields so no setter chains run, then the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            if(_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            if(_reportTypes != null)
            {
                _reportTypes.Clear();
                _reportTypes = null;
            }
            if(_classificationTypes != null)
            {
                _classificationTypes.Clear();
                _classificationTypes = null;
            }
            if (_equipmentTypes != null)
            {
                _equipmentTypes.Clear();
                _equipmentTypes = null;
            }
            if (_severityTypes != null)
            {
                _severityTypes.Clear();
                _severityTypes = null;
            }
            if (_hierarchyExplorer != null)
            {
                _hierarchyExplorer.Cleanup();
                _hierarchyExplorer = null;
            }
            if(_activityPerformedList != null)
            {
                _activityPerformedList.Clear();
                _activityPerformedList = null;
            }
            if(_linkVoyageReportingCommand != null)
            {
                _linkVoyageReportingCommand = null;
            }
            if(_linkedOffhireIncident != null)
            {
                if (_linkedOffhireIncident.Any())
                {
                    _linkedOffhireIncident.ForEach(x => x.Cleanup());
                }
                _linkedOffhireIncident.Cleanup();
                _linkedOffhireIncident = null;
            }
            _selectedSeverity = null;
            _selectedClassification = null;
            _selectedEquipment = null;
            _selectedReportedType = null;
            _selectedActivityPerformed = null;
            base.Cleanup();
        }
        #endregion
    }
}
