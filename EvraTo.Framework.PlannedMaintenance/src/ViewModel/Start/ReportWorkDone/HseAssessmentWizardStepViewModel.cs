/*
 * Runs the "Risk and Safety" step of the report-work-done wizard, where the user lists the HSE
 * risks for one scheduled task. The first time the step is selected it loads the current user and
 * the task's saved risks, keyed by the task id taken from the shared wizard data. Add and Edit
 * open a separate HSE assessment screen; that screen's result comes back as a Messenger message
 * under the same task id and is merged into the list by SetHSEAssessment. Add or Edit sets _isEdit
 * before navigating, and that flag decides how a returned risk without an HsvId is handled.
 * Validation, CanGoNext and GoNext gate the wizard on the list and copy it back into the shared
 * data.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class HseAssessmentWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        /// <summary>
        /// Task id copied from SharedData in the constructor; it is the Messenger token, the key
        /// for loading risks and the ScheduleTaskId passed to the assessment screen.
        /// </summary>
        private string _pstId;
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// True after Edit and false after Add; it stays set until the next Add or Edit, so it
        /// tells SetHSEAssessment what the returned message is for.
        /// </summary>
        private bool _isEdit;

        /// <summary>
        /// Highest risk number seen so far. It is seeded from the loaded risks and incremented for
        /// each newly added risk: with saved numbers 1, 2 and 5 the next added risk gets 6.
        /// </summary>
        private int _lastSeqNo;

        private SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> _hseAssessmentList;
        public SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> HseAssessmentList
        {
            get { return _hseAssessmentList; }
            set { Set(() => HseAssessmentList, ref _hseAssessmentList, value); }
        }

        private ScheduleTaskHSERiskViewModel _selectedHseAssessment;
        public ScheduleTaskHSERiskViewModel SelectedHseAssessment
        {
            get { return _selectedHseAssessment; }
            set
            {
                // Set returns true only when the value actually changed, so Edit's enabled state
                // is refreshed only on a real selection change.
                if (Set(() => SelectedHseAssessment, ref _selectedHseAssessment, value))
                {
                    OnSelectedHseAssessmentChanged();
                }
            }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private ComponentSearchResponseViewModel _componentDetail;
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private double _averageRiskLevel;
        public double AverageRiskLevel
        {
            get { return _averageRiskLevel; }
            set { Set(() => AverageRiskLevel, ref _averageRiskLevel, value); }
        }

        private User _loggedInUser;
        public User LoggedInUser
        {
            get { return _loggedInUser; }
            set { Set(() => LoggedInUser, ref _loggedInUser, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// Created lazily and set back to null in Cleanup, so a later access builds a new command.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddHSECommand)); }
        }

        private RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            // CanEdit keeps Edit disabled until a row is selected; OnSelectedHseAssessmentChanged
            // raises CanExecuteChanged so the button follows the selection.
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditHSECommand, CanEdit)); }
        }

        /// <summary>
        /// _pstId stays null when no shared data is passed, and registration then uses that null
        /// token.
        /// </summary>
        public HseAssessmentWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, ReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel)
            : base(context, "Risk and Safety", raiseCommandChangesAction, sharedData)
        {
            this.SelectedVessel = selectedVessel;
            if (SharedData != null)
            {
                this._pstId = SharedData.PstId;
            }

            // Only messages sent with this task id as the token reach SetHSEAssessment, so results
            // for other tasks are not merged into this list.
            Messenger.Default.Register<ScheduleTaskHSERiskViewModel>(this, _pstId, SetHSEAssessment);
        }

        /// <summary>
        /// Parameterless constructor for the designer; outside design mode it only runs the base
        /// constructor and leaves every collection null.
        /// </summary>
        public HseAssessmentWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "HSE Assessment")
        {
            if (IsInDesignMode)
            {
                this.SelectedVessel = new UserMenuItem
                {
                    DisplayText = "ATHENIAN PHOENIX - 3486",
                    Identifier = "GLAS000001",
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                var navigation = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "MAIN PROPULSION & MANVOURING SYSTEM" }, navigation),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Propulsion Engine (Slow Speed)" }, navigation),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Engine" }, navigation),
                };

                ComponentDetail =  new ComponentSearchResponseViewModel(navigation)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition ="ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8",
                };

                SharedData = new ReportWorkOrderViewModel(new ReportWorkOrder { JobName = "Check Length and Remarks", ComponentName = "Main Engine", DueDate = DateTime.Now, DueInterval = 6, DueDateIntervalType = "Months", JobType = "Adjust", ApproverRank = "Chief Engineer", OfficeApprovalRequired = true}
                    , EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                var hse = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(navigation);
                hse.Add(new ScheduleTaskHSERiskViewModel(new ScheduleTaskHSERisk() { RiskDate = DateTime.Now, VesselTaskRiskHazard = "Accidental start of main engine.", ImpactId = "HSETYPE00001", Impact = "Low", LikelehoodId = "HSETYPE00001", Likelihood = "Low", VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.", RnkId = "", Rank = "2ND ENG" }, navigation));
                HseAssessmentList = hse;
            }
        }

        #region Overridden Methods

        /// <summary>
        /// The returned task is not awaited, so selection returns at once and the list fills in
        /// when the load completes.
        /// </summary>
        protected override void OnSelected()
        {
            var task = GetStepDataAsync();
        }

        /// <summary>
        /// Only one alert is shown per call: the missing-risk message takes priority over the
        /// acknowledgement message. The result is false unless the base check passes, at least one
        /// risk exists and SharedData records the acknowledgement.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = HseAssessmentList != null && HseAssessmentList.Any();
            bool isSafetyPrecautionsAcknowledged = SharedData != null && SharedData.IsHseAndSafetyPrecautionsAcknowledged;

            if(!isValid)
            {
                VMService.DialogService.Alert("HSE is mandatory before proceeding to the next step.");
            }
            else if(!isSafetyPrecautionsAcknowledged)
            {
                VMService.DialogService.Alert("Review and Acknowledge HSE.");
            }

            return base.Validate() && isValid && isSafetyPrecautionsAcknowledged;
        }

        /// <summary>
        /// When the shared data marks the HSE assessment as required, moving on depends only on the
        /// list holding at least one risk and the base rule is not consulted; otherwise the base
        /// rule decides.
        /// </summary>
        public override bool CanGoNext()
        {
            if (SharedData != null && SharedData.HSEAssessmentRequired.HasValue && SharedData.HSEAssessmentRequired.Value)
            {
                return HseAssessmentList != null && HseAssessmentList.Any();
            }

            return base.CanGoNext();
        }

        /// <summary>
        /// Writes the risks back only when there is at least one, so an empty list leaves any
        /// earlier Risks and HseRisks on the shared data unchanged.
        /// </summary>
        public override void GoNext()
        {
            if(SharedData != null && SharedData.Entity != null )
            {
                if (HseAssessmentList != null && HseAssessmentList.Any())
                {
                    // Entity.Risks receives the underlying entities, while HseRisks receives a new
                    // collection that holds the same view-model instances as this list.
                    SharedData.Entity.Risks = HseAssessmentList.Select(x => x.Entity).ToList();

                    SharedData.HseRisks = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext,
                        HseAssessmentList.Select(x => x));
                }
            }
        }

        #endregion

        #region Private Methods

        private void NavigateComponentDetail()
        {
            if(ComponentDetail != null && SharedData != null)
            {
                // Opens the component add/edit screen for the loaded component's system area and
                // the shared data's PtrId; nothing happens until ComponentDetail has been set.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, SharedData.PtrId, null, _selectedVessel, null, true, false, false, null, false);
            }
        }

        /// <summary>
        /// Starts a new risk; the result arrives through SetHSEAssessment with no HsvId and _isEdit
        /// false, which appends it.
        /// </summary>
        private void AddHSECommand()
        {
            _isEdit = false;

            var navParam = new PMSNavigationParameter()
            {
                VesselId = SelectedVessel != null ? this.SelectedVessel.Identifier : null,
                ScheduleTaskId = _pstId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, navParam);
        }

        /// <summary>
        /// Passes the selected row to the assessment screen as SharedObject so it can be edited
        /// there.
        /// </summary>
        private void EditHSECommand()
        {
            _isEdit = true;

            var navParam = new PMSNavigationParameter()
            {
                VesselId = SelectedVessel != null ? this.SelectedVessel.Identifier : null,
                ScheduleTaskId = _pstId,
                SharedObject = SelectedHseAssessment,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, navParam);
        }

        private void OnSelectedHseAssessmentChanged()
        {
            if (EditCommand != null)
            { 
                EditCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The busy indicator is added before the call and removed in finally, so it is cleared
        /// even when the request is cancelled or fails. Any earlier token is released before a new
        /// one is created for this request.
        /// </summary>
        private async Task GetHseAssessmentDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<ScheduleTaskHSERisk> hseAssessmentResult = null;

            try
            {
                // A blank task id skips the service call, which leaves the result null and gives
                // an empty list below.
                if (!string.IsNullOrWhiteSpace(_pstId))
                {
                    hseAssessmentResult = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskHSERisks(_pstId, cancelToken);

                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if(hseAssessmentResult != null && hseAssessmentResult.Any())
            {
                // The risk number is converted to int before being stored as the sequence seed.
                // Example: saved risk levels 4 and 8 below give an AverageRiskLevel of 6.
                _lastSeqNo = Convert.ToInt32(hseAssessmentResult.Max(x => x.VesselTaskRiskNumber));
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext, hseAssessmentResult.Select(x => new ScheduleTaskHSERiskViewModel(x, NavigationContext)));
                AverageRiskLevel = HseAssessmentList.Average(x=>x.RiskLevel);
                RaiseCommandChanges();
            }
            else
            {
                // An empty list, rather than null, marks the data as loaded so GetStepDataAsync
                // does not fetch again on the next selection.
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext);
            }


            // Adding or removing rows re-evaluates the wizard commands, so CanGoNext reacts as
            // soon as the first risk is added.
            HseAssessmentList.CollectionChanged += (sender, e) =>
            {
                RaiseCommandChanges();
            };

        }

        private bool CanEdit()
        {
            return (SelectedHseAssessment != null );
        }

        /// <summary>
        /// Merges a risk returned by the assessment screen. With an HsvId it updates the listed
        /// risk that has the same HsvId, and does nothing if none matches. Without an HsvId it
        /// overwrites the selected row when the last action was Edit, or otherwise numbers the risk
        /// and appends a clone of it.
        /// </summary>
        private void SetHSEAssessment(ScheduleTaskHSERiskViewModel hseRisk)
        {
            if(HseAssessmentList != null && hseRisk != null)
            {
                if(!string.IsNullOrWhiteSpace(hseRisk.HsvId))
                {
                    var hseAssessment = HseAssessmentList.FirstOrDefault(x => x.HsvId == hseRisk.HsvId);

                    if(hseAssessment != null)
                    {
                        hseAssessment.VesselTaskRiskNumber = hseRisk.VesselTaskRiskNumber;
                        hseAssessment.VesselTaskRiskHazard = hseRisk.VesselTaskRiskHazard;
                        hseAssessment.VesselTaskRiskControlsRequired = hseRisk.VesselTaskRiskControlsRequired;
                        hseAssessment.Impact = hseRisk.Impact;
                        hseAssessment.ImpactId = hseRisk.ImpactId;
                        hseAssessment.LikelehoodId = hseRisk.LikelehoodId;
                        hseAssessment.Likelihood = hseRisk.Likelihood;
                        hseAssessment.Rank = hseRisk.Rank;
                        hseAssessment.RnkId = hseRisk.RnkId;
                        hseAssessment.IsDeleted = hseRisk.IsDeleted;
                        hseAssessment.RiskDate = hseRisk.RiskDate;
                        hseAssessment.SelectedRank = hseRisk.SelectedRank;
                        hseAssessment.RiskLevelDescription = hseRisk.RiskLevelDescription;
                        hseAssessment.RiskLevel = hseRisk.RiskLevel;
                        hseAssessment.RiskColor = hseRisk.RiskColor;
                        hseAssessment.VesselTaskRiskNumber = hseRisk.VesselTaskRiskNumber;
                        hseAssessment.VesId = hseRisk.VesId;
                        hseAssessment.PstId = hseRisk.PstId;
                    }
                }
                else
                {
                    if(_isEdit)
                    {
                        SelectedHseAssessment.VesselTaskRiskNumber = hseRisk.VesselTaskRiskNumber;
                        SelectedHseAssessment.VesselTaskRiskHazard = hseRisk.VesselTaskRiskHazard;
                        SelectedHseAssessment.VesselTaskRiskControlsRequired = hseRisk.VesselTaskRiskControlsRequired;
                        SelectedHseAssessment.Impact = hseRisk.Impact;
                        SelectedHseAssessment.ImpactId = hseRisk.ImpactId;
                        SelectedHseAssessment.LikelehoodId = hseRisk.LikelehoodId;
                        SelectedHseAssessment.Likelihood = hseRisk.Likelihood;
                        SelectedHseAssessment.Rank = hseRisk.Rank;
                        SelectedHseAssessment.RnkId = hseRisk.RnkId;
                        SelectedHseAssessment.IsDeleted = hseRisk.IsDeleted;
                        SelectedHseAssessment.RiskDate = hseRisk.RiskDate;
                        SelectedHseAssessment.SelectedRank = hseRisk.SelectedRank;
                        SelectedHseAssessment.RiskLevelDescription = hseRisk.RiskLevelDescription;
                        SelectedHseAssessment.RiskLevel = hseRisk.RiskLevel;
                        SelectedHseAssessment.RiskColor = hseRisk.RiskColor;
                        SelectedHseAssessment.VesselTaskRiskNumber = hseRisk.VesselTaskRiskNumber;
                        SelectedHseAssessment.VesId = hseRisk.VesId;
                        SelectedHseAssessment.PstId = hseRisk.PstId;
                    }
                    else
                    {
                        // The number is written onto the incoming object before cloning, so the
                        // clone that is added carries the new number.
                        hseRisk.VesselTaskRiskNumber = ++_lastSeqNo;
                        var clone = hseRisk.Clone(hseRisk);
                        HseAssessmentList.Add(clone);
                    }
                }
            }

            // The average is recomputed only for a non-empty list, so an empty list keeps the
            // previous AverageRiskLevel.
            if (HseAssessmentList != null && HseAssessmentList.Any())
            {
                AverageRiskLevel = HseAssessmentList.Average(x => x.RiskLevel);
            }

            // Called for every message, including ones that changed nothing, so command states are
            // always re-evaluated.
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Each part loads only once: the user while it is null and the risks while the list is
        /// null. Reselecting the step therefore keeps unsaved in-memory changes, and only Cleanup,
        /// which nulls the list, leads to a fresh load.
        /// </summary>
        private async Task GetStepDataAsync()
        {
            if (_loggedInUser == null)
            {
                try
                {
                    LoggedInUser = await VMService.UserSessionData.GetCurrentUser();

                }
                catch (OperationCanceledException)
                {
                }
            }

            if (HseAssessmentList == null)
            {
                try
                {
                    await GetHseAssessmentDetails();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }


        /// <summary>
        /// Items are cleaned up before the list is cleared so each row view model is released
        /// before the collection drops its references. The lazy commands are nulled so a later
        /// access would rebuild them.
        /// </summary>
        public override void Cleanup()
        {
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (SelectedHseAssessment != null)
            {
                SelectedHseAssessment.Cleanup();
                SelectedHseAssessment = null;
            }

            if (HseAssessmentList != null)
            {
                HseAssessmentList.CleanupItems();
                HseAssessmentList.Clear();
                HseAssessmentList.Cleanup();
                HseAssessmentList = null;
            }

            if(SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (_addCommand != null)
            {
                _addCommand = null;
            }

            if (_editCommand != null)
            {
                _editCommand = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }

            if (_loggedInUser != null)
            {
                _loggedInUser = null;
            }

            base.Cleanup();
        }
    }
}
