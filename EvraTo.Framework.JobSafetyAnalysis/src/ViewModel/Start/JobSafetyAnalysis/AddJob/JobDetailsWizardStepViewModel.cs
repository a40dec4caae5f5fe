/*
 * Backs the job-details step of a multi-step wizard. It holds the dates, crew lookups, system
 * area, component, permit, precaution and communication-protocol state that the step edits. It
 * writes the chosen protocol into the shared job object and clears the shared system area when one
 * is unmapped. The constructor wires three Messenger handlers, builds the component, office
 * approval and linked e-permit collections and loads lookups, but only when the shared job carries
 * a non-blank vessel id. Changing the proposed start or estimated end date re-runs the
 * simultaneous-jobs lookup and the office approval and e-permit refreshes before validations.
 * CanGoNext gates navigation on required fields and linked permit dates, and GoNext validates
 * again before storing shared data and advancing.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.JSA;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public partial class JobDetailsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// While true, changing MapSystemArea may open a confirmation or the system area selection.
        /// It is set true near the end of construction and briefly set false inside MapSystemArea,
        /// so a cancelled unmap can be reverted without reopening any prompt.
        /// </summary>
        private bool _isSystemAreaPopupRequired = false;
        public System.Action GoNextStep;
        /// <summary>
        /// Guards the dirty flag in the date setters. While true, date changes still refresh
        /// commands, validations and dependent data but are not recorded as user edits.
        /// </summary>
        private bool _isInitialLoad;
        private bool _isFromEdit;
        private string _vesselId, _vesselName;
        /// <summary>
        /// Stored by reference from the constructor argument, so later changes to that list by the
        /// caller are visible here.
        /// </summary>
        private List<PPMJobParameterMap> _recommendedPermits;

        private bool _isVesselConfigEPermitChecked;
        private bool _hasEpermitMenuAccess;
        private bool _isProceed;
        public bool IsProceed
        {
            get
            {
                return _isProceed;
            }
            set
            {
                Set(() => IsProceed, ref _isProceed, value);
            }
        }

        private List<JsaJobDetailResponse> _simultaneousJobs;
        public List<JsaJobDetailResponse> SimultaneousJobs
        {
            get
            {
                return _simultaneousJobs;
            }
            set
            {
                Set(() => SimultaneousJobs, ref _simultaneousJobs, value);
            }
        }

        private bool _isValid;
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                Set(() => IsValid, ref _isValid, value);
            }
        }

        private DateTime? _crewMeetingDate;
        public DateTime? CrewMeetingDate
        {
            get
            {
                return _crewMeetingDate;
            }
            set
            {
                // Set returns false when the value is unchanged, so re-assigning the same date
                // triggers nothing. The crew meeting date does not feed simultaneous jobs, office
                // approval or linked e-permits, so only commands and validations are refreshed.
                if (Set(() => CrewMeetingDate, ref _crewMeetingDate, value))
                {
                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                    RefreshPropertyValidations();
                }
            }
        }
        private DateTime? _proposedStartDate;
        public DateTime? ProposedStartDate
        {
            get
            {
                return _proposedStartDate;
            }
            set
            {
                // The start and end dates form the job window. A change re-runs
                // GetSimultaneousJobs and the office approval and linked e-permit refreshes, and
                // RefreshPropertyValidations runs last so it sees the refreshed data.
                if (Set(() => ProposedStartDate, ref _proposedStartDate, value))
                {
                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                    }
                    GetSimultaneousJobs();
                    RaiseCommandChanges();
                    SetOfficeApprovalDetails();
                    SetLinkEPermitCollectionDetails();
                    RefreshPropertyValidations();
                }
            }
        }

        private SpecialisedObservableCollection<HazardIdentificationImageViewModel> _hazardIdentificationList;
        public SpecialisedObservableCollection<HazardIdentificationImageViewModel> HazardIdentificationList
        {
            get
            {
                return _hazardIdentificationList;
            }
            set
            {
                Set(() => HazardIdentificationList, ref _hazardIdentificationList, value);
            }
        }

        private DateTime? _estimatedEndDate;
        public DateTime? EstimatedEndDate
        {
            get
            {
                return _estimatedEndDate;
            }
            set
            {
                // Runs the same sequence as ProposedStartDate. Both ends of the window must
                // trigger it, because CanGoNext compares linked permit dates against both.
                if (Set(() => EstimatedEndDate, ref _estimatedEndDate, value))
                {
                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                    }
                    GetSimultaneousJobs();
                    RaiseCommandChanges();
                    SetOfficeApprovalDetails();
                    SetLinkEPermitCollectionDetails();
                    RefreshPropertyValidations();
                }
            }
        }

        private string _systemAreaPath;
        public string SystemAreaPath
        {
            get
            {
                return _systemAreaPath;
            }
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }

        private int _precautionCount;
        public int PrecautionCount
        {
            get
            {
                return _precautionCount;
            }
            set
            {
                Set(() => PrecautionCount, ref _precautionCount, value);
            }
        }

        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        private bool _mapSystemArea;
        public bool MapSystemArea
        {
            get
            {
                return _mapSystemArea;
            }
            set
            {
                // The result of Set is not checked, so the rest of this setter runs on every
                // assignment, including one that repeats the current value. _editCommand stays
                // null until EditCommand is first read, hence the null-conditional call.
                Set(() => MapSystemArea, ref _mapSystemArea, value);
                _editCommand?.RaiseCanExecuteChanged();

                // Mapping path. Components are tied to the current system area, so the user must
                // confirm before they are cleared and a new area is picked through GetSystemArea.
                // With the popup flag false, setting true does nothing beyond the notification.
                if (MapSystemArea && _isSystemAreaPopupRequired)
                {
                    if (ComponentList != null && ComponentList.Any())
                    {
                        VMService.DialogService.Confirm("Mapping a new system area will remove the component mapping. Do you want to continue?",
                          new Action<bool?>(obj =>
                          {
                              // The callback receives a nullable result. A null result runs
                              // neither branch, leaving the component mapping and the backing
                              // field as they are.
                              if (obj.HasValue && obj.Value)
                              {
                                  ClearComponents();
                                  GetSystemArea();
                              }
                              else if (obj.HasValue && !obj.Value)
                              {
                                  // On decline, the backing field is reset directly rather than
                                  // through the property, so this setter is not re-entered.
                                  _mapSystemArea = false;
                              }
                          }));
                    }
                    else
                    {
                        GetSystemArea();
                    }
                }
                else if (!MapSystemArea)
                {
                    // Unmapping path, which is taken regardless of _isSystemAreaPopupRequired.
                    if (ComponentList != null && ComponentList.Any())
                    {
                        VMService.DialogService.Confirm("Unmapping a existing system area will remove the component mapping. Do you want to continue?",
                          new Action<bool?>(obj =>
                          {
                              if (obj.HasValue && obj.Value)
                              {
                                  // Clearing the shared path and id, then recreating
                                  // ComponentCollectionList for the same vessel, discards the
                                  // area-scoped component source before the selected components
                                  // are cleared.
                                  SharedData.SystemAreaPath = "";
                                  SharedData.SystemAreaId = null;
                                  ComponentCollectionList = new ComponentCollectionViewModel(NavigationContext, SharedData.VesselId, SharedData.VesselName);
                                  ClearComponents();
                              }
                              else if (obj.HasValue && !obj.Value)
                              {
                                  // Reverts a cancelled unmap. With the flag false, the nested
                                  // assignment of true skips both branches: the first needs the
                                  // flag and the second needs the value false. So no prompt
                                  // reopens, and the flag is restored afterwards for later
                                  // changes.
                                  _isSystemAreaPopupRequired = false;
                                  MapSystemArea = true;
                                  _isSystemAreaPopupRequired = true;
                              }
                          }));
                    }
                    else
                    {
                        // No components are mapped and none can be lost, so the system area is
                        // cleared without asking.
                        SharedData.SystemAreaPath = "";
                        SharedData.SystemAreaId = null;
                        ComponentCollectionList = new ComponentCollectionViewModel(NavigationContext, SharedData.VesselId, SharedData.VesselName);
                    }
                }
            }
        }

        private List<MenuItem> _masterContextMenu;
        public List<MenuItem> MasterContextMenu
        {
            get
            {
                return _masterContextMenu;
            }
            set
            {
                Set(() => MasterContextMenu, ref _masterContextMenu, value);
            }
        }

        private List<MenuItem> _officeContextMenu;
        public List<MenuItem> OfficeContextMenu
        {
            get
            {
                return _officeContextMenu;
            }
            set
            {
                Set(() => OfficeContextMenu, ref _officeContextMenu, value);
            }
        }

        private OnBoardCrewLookupControlViewModel _crewLookup;
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        private ComponentCollectionViewModel _componentCollectionList;
        public ComponentCollectionViewModel ComponentCollectionList
        {
            get
            {
                return _componentCollectionList;
            }
            set
            {
                Set(() => ComponentCollectionList, ref _componentCollectionList, value);
            }
        }

        private ComponentDetailsScrollCollectionViewModel _componentList;
        public ComponentDetailsScrollCollectionViewModel ComponentList
        {
            get
            {
                return _componentList;
            }
            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }

        private SpecialisedObservableCollection<LookupEntityWrapper> _precautionList;
        public SpecialisedObservableCollection<LookupEntityWrapper> PrecautionList
        {
            get
            {
                return _precautionList;
            }
            set
            {
                Set(() => PrecautionList, ref _precautionList, value);
            }
        }

        private List<LookupViewModel> _permitTypeList;
        public List<LookupViewModel> PermitTypeList
        {
            get
            {
                return _permitTypeList;
            }
            set
            {
                Set(() => PermitTypeList, ref _permitTypeList, value);
            }
        }

        private string _otherSafetyPrecaution;
        public string OtherSafetyPrecaution
        {
            get
            {
                return _otherSafetyPrecaution;
            }
            set
            {
                Set(() => OtherSafetyPrecaution, ref _otherSafetyPrecaution, value);
            }
        }

        private OfficeApprovalCollectionViewModel _officeApprovalCollection;
        public OfficeApprovalCollectionViewModel OfficeApprovalCollection
        {
            get
            {
                return _officeApprovalCollection;
            }
            set
            {
                Set(() => OfficeApprovalCollection, ref _officeApprovalCollection, value);
            }
        }

        private SearchJobMapComponentResponseViewModel _selectedComponent;
        public SearchJobMapComponentResponseViewModel SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }
            set
            {
                Set(() => SelectedComponent, ref _selectedComponent, value);
                // A change of selected component can change which component commands are
                // available, so command state is re-raised on every assignment.
                RaiseCommandChange();
            }
        }

        private OnBoardCrewLookupControlViewModel _workAuthorisedCrewLookup;
        public OnBoardCrewLookupControlViewModel WorkAuthorisedCrewLookup
        {
            get
            {
                return _workAuthorisedCrewLookup;
            }
            set
            {
                Set(() => WorkAuthorisedCrewLookup, ref _workAuthorisedCrewLookup, value);
            }
        }

        private List<JsaAttributeLookupDetailResponseViewModel> _communicationProtocols;
        public List<JsaAttributeLookupDetailResponseViewModel> CommunicationProtocols
        {
            get
            {
                return _communicationProtocols;
            }
            set
            {
                Set(() => CommunicationProtocols, ref _communicationProtocols, value);
            }
        }

        private JsaAttributeLookupDetailResponseViewModel _selectedCommunicationProtocol;
        public JsaAttributeLookupDetailResponseViewModel SelectedCommunicationProtocol
        {
            get
            {
                return _selectedCommunicationProtocol;
            }
            set
            {
                // Keeps the protocol id and name in SharedData in step with the selection.
                // Clearing the selection nulls both, and nothing is written while SharedData is
                // null.
                if (Set(() => SelectedCommunicationProtocol, ref _selectedCommunicationProtocol, value))
                {
                    if (SharedData != null)
                    {
                        if (SelectedCommunicationProtocol != null)
                        {
                            SharedData.CommunicationProtocolId = SelectedCommunicationProtocol.JslId;
                            SharedData.CommunicationProtocol = SelectedCommunicationProtocol.Name;
                        }
                        else
                        {
                            SharedData.CommunicationProtocolId = null;
                            SharedData.CommunicationProtocol = null;
                        }
                    }
                }
            }
        }

        private LinkedEPermitsCollectionViewModel _ePermitsList;
        public LinkedEPermitsCollectionViewModel EPermitsList
        {
            get
            {
                return _ePermitsList;
            }
            set
            {
                Set(() => EPermitsList, ref _ePermitsList, value);
            }
        }

        private SpecialisedObservableCollection<JSAAttributeDetailViewModel> _oldEPermitList;
        public SpecialisedObservableCollection<JSAAttributeDetailViewModel> OldEPermitList
        {
            get
            {
                return _oldEPermitList;
            }
            set
            {
                Set(() => OldEPermitList, ref _oldEPermitList, value);
            }
        }

        private int _permitCount;
        public int PermitCount
        {
            get
            {
                return _permitCount;
            }
            set
            {
                Set(() => PermitCount, ref _permitCount, value);
            }
        }

        public JobDetailsWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, JSAJobDetailViewModel sharedData, List<PPMJobParameterMap> recommendedPermits)
            : base(navigationContext, "Job Details", raiseCommandChanges, sharedData, 1)
        {
            // Handlers are registered first. "ComponentMapped" delivers a component collection to
            // ComponentAdded, Constant.CloseSystemArea routes to UncheckMapSystemArea, and bool
            // messages sent under this step's ID token go to Proceed.
            Messenger.Default.Register<ComponentDetailsScrollCollectionViewModel>(this, "ComponentMapped", ComponentAdded);
            Messenger.Default.Register<bool>(this, Constant.CloseSystemArea, UncheckMapSystemArea);
            Messenger.Default.Register<bool>(this, ID, Proceed);
            _recommendedPermits = recommendedPermits;
            if (sharedData != null)
            {
                // Without a non-blank vessel id, none of the collections below are created and
                // they stay null, which is why other members null-check them before use.
                if (!string.IsNullOrWhiteSpace(sharedData.VesselId))
                {
                    ComponentCollectionList = new ComponentCollectionViewModel(NavigationContext, SharedData.VesselId, SharedData.VesselName);
                    ComponentList = new ComponentDetailsScrollCollectionViewModel(NavigationContext, "");
                    // Both collections report changes through SetLinkedPermitsCount, so the permit
                    // count follows edits in either list.
                    OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext) { OnChanged = SetLinkedPermitsCount };
                    EPermitsList = new LinkedEPermitsCollectionViewModel(NavigationContext, SharedData) { OnChanged = SetLinkedPermitsCount };
                    // The counters start at zero before LoadHazardsList and BindLookUps fill
                    // anything.
                    PrecautionCount = 0;
                    PermitCount = 0;
                    LoadHazardsList();
                    _isFromEdit = false;
                    // Enabled only after the component collections exist, so later MapSystemArea
                    // changes can prompt against them.
                    _isSystemAreaPopupRequired = true;

                    _vesselId = SharedData.VesselId;
                    BindLookUps();
                    // From here on, date changes mark the step dirty through AddIsDirty.
                    _isInitialLoad = false;

                    var obEPermit = GetJobDetails();
                }
            }
        }

        /// <summary>
        /// Design-time constructor. It passes a design navigation context with no command callback
        /// and no shared data, and fills sample data only when IsInDesignMode is true.
        /// </summary>
        public JobDetailsWizardStepViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "Job Details", null, null)
        {
            if (IsInDesignMode)
            {
                GetDummyData();
                LoadHazardsList();
                if (SharedData != null)
                {
                    // Guarded because the base constructor received null shared data.
                    SharedData.SystemAreaId = "Test";
                }

                // Sets the backing field directly so the MapSystemArea setter's dialogs and
                // SharedData changes do not run in the designer.
                _mapSystemArea = true;                

                PrecautionList = new SpecialisedObservableCollection<LookupEntityWrapper>()
                {
                    new LookupEntityWrapper(new Lookup()
                    {
                        Description = "Face / Eye Protection",
                        Identifier = "1",
                        LongDescription = "Hot Works" },NavigationContext,null),
                    new LookupEntityWrapper(new Lookup()
                    {
                        Description = "Toolbox Talk required?Toolbox Talk required?",
                        Identifier = "2",
                        LongDescription = "Hot Works" },NavigationContext,null),
                    new LookupEntityWrapper(new Lookup()
                    {
                        Description = "Face / Eye Protection",
                        Identifier = "3",
                        LongDescription = "Hot Works" },NavigationContext,null),
                    new LookupEntityWrapper(new Lookup()
                    {
                        Description = "Face / Eye Protection",
                        Identifier = "4",
                        LongDescription = "Hot Works" },NavigationContext,null),
                    new LookupEntityWrapper(new Lookup()
                    {
                        Description = "Hot Works",
                        Identifier = "5",
                        LongDescription = "Hot Works" },NavigationContext,null)
                    {
                        // One entry is pre-selected so the designer shows both the selected and
                        // the unselected look.
                        IsSelected = true
                    }
                };
            }
        }

        protected override void OnSelected()
        {
            // UpdateIsProceed runs before the base selection logic and CreateValidations runs
            // after it, so validations are built once the step is active.
            UpdateIsProceed();
            base.OnSelected();
            CreateValidations();
        }

        /// <summary>
        /// Returns true only when the required fields are filled and every linked e-permit passes
        /// the date check. Alerts shown here are a side effect of evaluating it.
        /// </summary>
        public override bool CanGoNext()
        {
            bool isEPermitDatesValid = true;

            // A null or empty permit list leaves isEPermitDatesValid true, so only the field
            // checks decide.
            if (EPermitsList != null && EPermitsList.Any())
            {
                var validity = false;
                // The loop stops at the first failing permit, so each call shows at most one
                // alert.
                foreach (var eLinkedPermit in EPermitsList)
                {
                    // A permit without an EphId fails before its dates are checked.
                    if (string.IsNullOrWhiteSpace(eLinkedPermit.EphId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Details are missing on linked E-permit.");
                        validity = false;
                        isEPermitDatesValid = validity;
                        break;
                    }
                    // A permit passes if its from date lies strictly inside the job window or
                    // equals the start, or if its to date lies strictly inside the window or
                    // equals the end. Example with a window from the 1st to the 10th: a permit
                    // from the 5th to the 20th passes on its from date, and one from the 11th to
                    // the 12th fails every test. Comparisons involving a null date are false,
                    // though == between two null dates is true.
                    if ((eLinkedPermit.PermitFromDate > ProposedStartDate && eLinkedPermit.PermitFromDate < EstimatedEndDate) || (eLinkedPermit.PermitFromDate == ProposedStartDate) || (eLinkedPermit.PermitToDate > ProposedStartDate && eLinkedPermit.PermitToDate < EstimatedEndDate) || (eLinkedPermit.PermitToDate == EstimatedEndDate))
                    {
                        validity = true;
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Linked Permits Valid From date and To date should be in between JSA Proposed date and End date");
                        validity = false;
                        isEPermitDatesValid = validity;
                        break;
                    }
                }
            }

            // Requires a non-null SharedData with non-blank job name, reason, responsibility and
            // details, all three dates set, a job type chosen, and the work-authority condition at
            // the end of the expression.
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.JobName) && !string.IsNullOrWhiteSpace(SharedData.Reason) && CrewMeetingDate.HasValue && ProposedStartDate.HasValue && EstimatedEndDate.HasValue && !string.IsNullOrWhiteSpace(SharedData.Responsibility) && !string.IsNullOrWhiteSpace(SharedData.Details) && SharedData.JobTypeId != null && (SharedData.IsWorkAuthorityResponsiblePersonYes || (SharedData.IsWorkAuthorityResponsiblePersonNo && string.IsNullOrWhiteSpace(SharedData.WorkAuthorisedCrewId))))
            {
                // true & isEPermitDatesValid is simply the date check result, so a failing linked
                // permit blocks navigation even when every field is filled.
                return true & isEPermitDatesValid;
            }

            // Any missing required field returns false here, whatever the permit check produced.
            return false;
        }

        public override void GoNext()
        {
            // Validate already includes SharedData.Validate. SetSharedData runs only after both
            // checks pass and before base.GoNext, so a failed check leaves the wizard on this step
            // without calling SetSharedData.
            if (Validate())
            {
                if (SharedData != null && SharedData.Validate())
                {
                    SetSharedData();
                    base.GoNext();
                }
            }
        }

        public override bool Validate()
        {
            // Short-circuits in order: a failing base validation skips SharedData entirely, and a
            // null SharedData fails the step.
            return base.Validate() && SharedData != null && SharedData.Validate();
        }

        private RelayCommand _simultaneousJobsCommand;
        /// <summary>
        /// The command is created lazily on first read and then cached, and CanSimultaneousJobs
        /// supplies its enabled state.
        /// </summary>
        public RelayCommand SimultaneousJobsCommand => _simultaneousJobsCommand ?? (_simultaneousJobsCommand = new RelayCommand(() => OpenSimultaneousJobs(), () => CanSimultaneousJobs()));

        private RelayCommand _removeComponentCommand;
        /// <summary>
        /// Created lazily like the other commands. Its enabled state is re-evaluated when
        /// SelectedComponent changes and triggers RaiseCommandChange.
        /// </summary>
        public RelayCommand RemoveComponentCommand => _removeComponentCommand ?? (_removeComponentCommand = new RelayCommand(() => RemoveComponent(), () => CanRemoveComponent()));

        private RelayCommand _editCommand;
        /// <summary>
        /// Created lazily. Until this property is read, the MapSystemArea setter's null-conditional
        /// call leaves it untouched; afterwards, every MapSystemArea assignment re-raises its
        /// CanExecute.
        /// </summary>
        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(() => Edit(), () => CanEdit()));
    }
}
