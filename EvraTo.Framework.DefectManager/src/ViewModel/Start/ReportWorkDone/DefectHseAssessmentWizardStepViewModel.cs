/*
 * Drives the wizard step that reviews risk and safety for a defect work order held in the shared
 * DefectReportWorkOrderViewModel. When the step is selected it loads the current user once, builds
 * a tab collection of an HSE assessment tab and a safety precautions tab on first use, and
 * refreshes both with one parameter built from the vessel id, the step ID and the work order's
 * DwoId. Validate enforces the accept-or-reject rule and the rejection reason. GoNext copies the
 * risk summary and selected precautions from the tabs back into the shared object before the base
 * moves on.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectHseAssessmentWizardStepViewModel : WizardStepViewModel<DefectReportWorkOrderViewModel>
    {
        #region Variables

        /// <summary>
        /// Copied from SharedData in the constructor; it is the vessel id used both for component
        /// navigation and for the tab refresh parameter.
        /// </summary>
        private string _vesselId;
        private UserMenuItem _selectedVessel;
        private LinkHseAssessmentTabViewModel _hseTab;
        private SafetyPrecautionsTabViewModel _safetyPrecautionsTab;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private DefectDetail _defectAttribute;
        private string _systemAreaPath;
        private ComponentSearchResponseViewModel _componentDetails;
        private User _loggedInUser;
        private TabCollectionViewModel _tabItems;

        #endregion Variables

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }             

        public DefectDetail DefectAttribute
        {
            get => _defectAttribute;
            set => Set(() => DefectAttribute, ref _defectAttribute, value);
        }             

        public string SystemAreaPath
        {
            get => _systemAreaPath;
            set => Set(() => SystemAreaPath, ref _systemAreaPath, value);
        }            

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }             

        public User LoggedInUser
        {
            get => _loggedInUser;
            set => Set(() => LoggedInUser, ref _loggedInUser, value);
        }
                     
        public TabCollectionViewModel TabItems
        {
            get => _tabItems;
            set => Set(() => TabItems, ref _tabItems, value);
        }

        private bool _defectRiskAndSafetyMandatory;
        /// <summary>
        /// When true, Validate requires the shared work order to be either accepted or rejected for
        /// risk and safety.
        /// </summary>
        public bool DefectRiskAndSafetyMandatory
        {
            get => _defectRiskAndSafetyMandatory;
            set => Set(() => DefectRiskAndSafetyMandatory, ref _defectRiskAndSafetyMandatory, value);
        }
        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        #endregion Properties

        #region Constructors

        public DefectHseAssessmentWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, DefectReportWorkOrderViewModel sharedObject) : base(context, "Risk And Safety", raiseCommandChangesAction, sharedObject, 2)
        {
            // With no shared work order there is no vessel id, so later navigation and refresh run
            // with a null _vesselId.
            if (SharedData != null)
            {
                _vesselId = SharedData.VesselId;
                if (DefectRiskAndSafetyMandatory)
                {
                    SharedData.CreateRiskAndSafetyValidations();
                }
            }
        }

        public DefectHseAssessmentWizardStepViewModel() : base(NavigationContext.DesignContext(), "Risk And Safety", null, null, 2)
        {
            // Sample data for the designer only; at runtime this constructor leaves SharedData
            // untouched.
            if (IsInDesignMode)
            {
                SharedData = new DefectReportWorkOrderViewModel(new DefectReportWorkOrder(), NavigationContext)
                {
                    HSEAssessmentList = new DefectHSECollectionViewModel(NavigationContext, null)
                    {
                        new DefectReportWorkOrderHSEViewModel(new DefectReportWorkOrderHSE(),NavigationContext)
                        {
                            AssessmentDate = new DateTime(2018, 5, 26),
                            ControlRequired = "Test controls",
                            DhrId = null,
                            DrwId = null,
                            HSEHazard = "Test hazards",
                            HSEImpact = "Test",
                            HSEImpactId = null,
                            HSELikelihood = "Test",
                            HSELikelihoodId = null,
                            HSENumber = 1,
                            Responsibility = "Test",
                            RnkId = null,
                            VesId = null
                        }
                    }
                };
            }
        }

        #endregion Constructors

        #region Overridden Methods

        protected override void OnSelected()
        {
            // The task is not awaited, so base.OnSelected runs at once while the user lookup and
            // tab refresh finish later on the same flow.
            var t = GetStepDataAsync();
            base.OnSelected();
        }

        public override bool Validate()
        {
            // A non-mandatory step starts as valid; a mandatory one needs SharedData with either
            // flag set, e.g. mandatory with both flags false gives false and the first alert.
            bool isValidated = DefectRiskAndSafetyMandatory ? (SharedData != null && (SharedData.IsRiskAndSafetyAccepted || SharedData.IsRiskAndSafetyRejected)) : true;
            if (DefectRiskAndSafetyMandatory && !isValidated)
            {
                VMService.DialogService.Alert("Review and Acknowledge HSE.");
            }
            else if (SharedData != null && SharedData.IsRiskAndSafetyRejected && string.IsNullOrWhiteSpace(SharedData.RiskAndSafetyAcknowledgementReason))
            {
                isValidated = false;
                VMService.DialogService.Alert("Reason is mandatory.");
            }
            // All three checks must pass; because of short-circuiting SharedData.Validate runs
            // only after base.Validate and the local result are both true.
            return base.Validate() && isValidated && SharedData.Validate();
        }

        public override void GoNext()
        {
            if (SharedData != null)
            {
                // Risk values are copied only when at least one hazard is mapped, so with zero
                // hazards the shared object keeps whatever it held before.
                if (_hseTab != null && _hseTab.RiskAssessment != null && _hseTab.RiskAssessment.HazardCount > 0)
                {
                    SharedData.MaxRiskFactorDesc = _hseTab.RiskAssessment.RiskDesription;
                    SharedData.MaxRiskColor = _hseTab.RiskAssessment.RiskColor;
                    SharedData.MappedHseCount = _hseTab.RiskAssessment.HazardCount;
                    SharedData.RiskAssessmentForNavigation = _hseTab.RiskAssessment.GetSaveRequest();
                }
                if (_safetyPrecautionsTab != null && _safetyPrecautionsTab.SafetyPrecaution != null && _safetyPrecautionsTab.SafetyPrecaution.SelectedSafetyPrecautionsCount > 0)
                {
                    // Only the precautions marked IsSelected are copied into a new collection; the
                    // "other" precaution text and flag travel with them.
                    SharedData.SelectedSafetyPrecautions = new SpecialisedObservableCollection<SafetyPrecautionWrapper>
                    (
                       _safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList.Where
                       (
                           x => x.IsSelected
                       )
                    );
                    SharedData.IsOtherSafetyPrecautionEnabled = _safetyPrecautionsTab.SafetyPrecaution.IsOtherSafetyPrecautionEnabled;
                    SharedData.OtherSafetyPrecaution = _safetyPrecautionsTab.SafetyPrecaution.OtherSafetyPrecaution;
                }
            }
            base.GoNext();
        }

        private void NavigateComponentDetail()
        {
            // A fresh menu item carrying just the vessel id stands in for the selected vessel;
            // DefectAttribute and its HeaderDetail must be set, since their component ids are read
            // directly.
            UserMenuItem selectedVessel = new UserMenuItem();
            selectedVessel.Identifier = _vesselId;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, DefectAttribute.HeaderDetail.PtrId, DefectAttribute.HeaderDetail.PgrId, DefectAttribute.HeaderDetail.ParentComponentId, selectedVessel, null, true, false, false, null, false);
        }

        #endregion Overridden Methods

        #region Methods        
        private async Task GetStepDataAsync()
        {
            // The user is fetched only on the first selection; a cancelled fetch is swallowed and
            // the tabs are still built and refreshed.
            if (_loggedInUser == null)
            {
                try
                {
                    LoggedInUser = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (System.OperationCanceledException)
                {
                    //Task Canceled, Do not need to do anything here.
                }
            }

            // Initialisation is guarded and runs once, while the refresh runs on every selection
            // so tab data is reloaded each time.
            InitialiseTabs();
            RefreshTabs();

        }

        private void InitialiseTabs()
        {
            // The tabs are created only once per step instance, and _hseTab and
            // _safetyPrecautionsTab keep direct references for GoNext and RefreshTabs.
            if (_tabItems == null)
            {
                // First Create the Tab Collection
                TabItems = new TabCollectionViewModel(NavigationContext, true);
                _hseTab = new LinkHseAssessmentTabViewModel(NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
                TabItems.Add(_hseTab);
                _safetyPrecautionsTab = new SafetyPrecautionsTabViewModel(NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
                TabItems.Add(_safetyPrecautionsTab);
                // The HSE tab, added first, becomes the selected tab.
                TabItems.SelectedItem = TabItems.FirstOrDefault();
            }
        }

        private void RefreshTabs()
        {
            // One parameter object is shared by both tabs; it reads SharedData.DwoId, so
            // SharedData must be set, and opens the tabs in view mode with the defect detail as
            // shared object.
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                SourceId = SharedData.DwoId,
                SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.DefectReport),
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.Defect),
                IsInViewMode = true,
                SharedObject = _defectAttribute
            };
            if (_hseTab != null)
            {
                _hseTab.Refresh(parameter);
            }
            if (_safetyPrecautionsTab != null)
            {
                _safetyPrecautionsTab.Refresh(parameter);
            }
        }

        #endregion Methods

        #region Cleanup

        public override void Cleanup()
        {
            // Child view models owned by this step are cleaned up and their backing fields cleared
            // directly, so no property change notifications are raised.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_defectAttribute != null)
            {
                _defectAttribute = null;
            }
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }
            if (_loggedInUser != null)
            {
                _loggedInUser = null;
            }
            
            // Clearing the cached command means the lazy getter would build a new one if accessed
            // after cleanup.
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
