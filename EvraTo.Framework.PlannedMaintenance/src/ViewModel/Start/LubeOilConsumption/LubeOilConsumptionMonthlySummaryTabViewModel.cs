/*
 * Backs a tab that shows one vessel's monthly lube oil consumption summary and drives its workflow
 * actions. Refresh copies the vessel, LOS and status values from the given summary into fields,
 * resets the display to grade-wise data, and starts GetTabDataAsync without awaiting it; that
 * method loads the grade-wise detail and then the equipment summary, and afterwards re-evaluates
 * the commands. The four workflow commands are enabled by the current status plus a security key
 * permission, and their actions navigate to other views, passing callbacks that either reload this
 * tab or raise an update message on the summary. Each of the three display methods sets exactly
 * one of the grade-wise, component-wise and remarks flags to true. Cleanup releases both
 * collections and the summary object.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;



namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilConsumptionMonthlySummaryTabViewModel : TabItemViewModel<LubeOilSummaryDetailViewModel>
    {

        #region Variables
        /// <summary>
        /// Set only by Refresh from a non-null parameter, then used in every service request and
        /// navigation parameter; a Refresh with null keeps the previous values.
        /// </summary>
        private string _vesselId;
        private string _losId;
        /// <summary>
        /// The only status input to all four CanExecute checks, compared with the key value of a
        /// LubeOilConsumptionStatus member.
        /// </summary>
        private string _statusId;
        private LubeOilGradeWiseDetailEntityCollection _lubeOilGrades;
        private LubeOilGradeWiseEquipmentSummaryEntityCollection _lubeOilGradesEquipmentSummary;
        /// <summary>
        /// Has no property setter, so Refresh writes this field directly and raises the change
        /// notification itself.
        /// </summary>
        private bool _showOpeningStockColumn;
        private bool _showGradeWiseData;
        private bool _showComponentWiseData;
        private bool _showRemarks;
        private bool _isSubmitForApprovalPending;
        private bool _isApproved;
        /// <summary>
        /// Same instance that Refresh receives as its parameter; Cleanup calls Cleanup on it, so
        /// that object is cleaned up together with this tab.
        /// </summary>
        private LubeOilSummaryDetailViewModel _monthlSummary;
        private RelayCommand _updateConsumptionAndSupplyCommand;
        private RelayCommand _updateAdjustmentCommand;
        private RelayCommand _submitForApprovalCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _showGradeWiseDataCommand;
        private RelayCommand _showComponentWiseDataCommand;
        private RelayCommand _showRemarksCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Replaced by a new collection on every load instead of being refilled, so bindings follow
        /// the property change notification.
        /// </summary>
        public LubeOilGradeWiseDetailEntityCollection LubeOilGrades
        {
            get { return _lubeOilGrades; }
            set
            {
                Set(() => LubeOilGrades, ref _lubeOilGrades, value);
            }
        }

        public LubeOilGradeWiseEquipmentSummaryEntityCollection LubeOilGradesEquipmentSummary
        {
            get { return _lubeOilGradesEquipmentSummary; }
            set
            {
                Set(() => LubeOilGradesEquipmentSummary, ref _lubeOilGradesEquipmentSummary, value);
            }
        }

        /// <summary>
        /// Read-only for the view; its notification is raised manually in Refresh after the field
        /// is written.
        /// </summary>
        public bool ShowOpeningStockColumn
        {
            get { return _showOpeningStockColumn; }
        }

        public bool ShowGradeWiseData
        {
            get { return _showGradeWiseData; }
            set
            {
                Set(() => ShowGradeWiseData, ref _showGradeWiseData, value);
            }
        }

        public bool ShowComponentWiseData
        {
            get { return _showComponentWiseData; }
            set
            {
                Set(() => ShowComponentWiseData, ref _showComponentWiseData, value);
            }
        }

        public bool ShowRemarks
        {
            get { return _showRemarks; }
            set
            {
                Set(() => ShowRemarks, ref _showRemarks, value);
            }
        }

        /// <summary>
        /// True for every status other than NOTSUBMITTED, so it is also true once the report is
        /// approved.
        /// </summary>
        public bool IsSubmitForApprovalPending
        {
            get { return _isSubmitForApprovalPending; }
            set
            {
                Set(() => IsSubmitForApprovalPending, ref _isSubmitForApprovalPending, value);
            }
        }

        /// <summary>
        /// Also sent as IsReportClosed in both load requests, so an approved report asks for
        /// closed-report data.
        /// </summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set
            {
                Set(() => IsApproved, ref _isApproved, value);
            }
        }

        public LubeOilSummaryDetailViewModel MonthlySummary
        {

            get => _monthlSummary;
            set
            {
                Set(() => MonthlySummary, ref _monthlSummary, value);

            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Defines the  UpdateConsumptionAndSupplyCommand RelayCommand
        /// </summary>
        public RelayCommand UpdateConsumptionAndSupplyCommand
        {
            get
            {
                // Created on first access; CanExecute is re-evaluated only when
                // RaiseCommandChanges runs, not when _statusId changes.
                return _updateConsumptionAndSupplyCommand ??
                       (_updateConsumptionAndSupplyCommand = new RelayCommand(UpdateConsumptionAndSupply, CanUpdateConsumptionAndSupply));
            }
        }
        /// <summary>
        /// Defines the  UpdateAdjustmentCommand RelayCommand
        /// </summary>
        public RelayCommand UpdateAdjustmentCommand
        {
            get
            {
                return _updateAdjustmentCommand ??
                       (_updateAdjustmentCommand = new RelayCommand(UpdateAdjustment, CanUpdateAdjustment));
            }
        }
        /// <summary>
        /// Defines the  SubmitForApprovalCommand RelayCommand
        /// </summary>
        public RelayCommand SubmitForApprovalCommand
        {
            get
            {
                return _submitForApprovalCommand ??
                       (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));
            }
        }

        /// <summary>
        ///  Defines the ApproveCommand RelayCommand
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));
            }
        }

        /// <summary>
        ///  Defines the ShowGradeWiseDataCommand RelayCommand
        /// </summary>
        public RelayCommand ShowGradeWiseDataCommand
        {
            get
            {
                // The three display commands have no CanExecute predicate, so they stay enabled in
                // every status.
                return _showGradeWiseDataCommand ?? (_showGradeWiseDataCommand = new RelayCommand(ShowLubeOilGradesData));
            }
        }

        /// <summary>
        ///  Defines the ShowComponentWiseDataCommand RelayCommand
        /// </summary>
        public RelayCommand ShowComponentWiseDataCommand
        {
            get
            {
                return _showComponentWiseDataCommand ?? (_showComponentWiseDataCommand = new RelayCommand(ShowComponentWiseGradeData));
            }
        }

        /// <summary>
        ///  Defines the ShowRemarksCommand RelayCommand
        /// </summary>
        public RelayCommand ShowRemarksCommand
        {
            get
            {
                return _showRemarksCommand ?? (_showRemarksCommand = new RelayCommand(ShowLubeOilMonthlyReportRemarks));
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Data method implements the parameter less model constructor
        /// The navigation context is provided in the instantiation.
        /// </summary>
        /// <param name="navigationContext"></param>
        public LubeOilConsumptionMonthlySummaryTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "MONTHLY SUMMARY", true, true)
        {
        }

        /// <summary>
        /// Design time
        /// </summary>
        public LubeOilConsumptionMonthlySummaryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MONTHLY SUMMARY", true, true)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Over ridden methods
        /// <summary>
        /// Initialize or refresh the view model. Assures that the view based on this model is visible when the parameter is populated.
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(LubeOilSummaryDetailViewModel parameter)
        {
            // With a null parameter the fields keep their old values, but the display is still
            // reset and the data reloaded with the old ids.
            if (parameter != null)
            {
                MonthlySummary = parameter;

                _vesselId = parameter.VesId;
                _losId = parameter.LosId;
                _statusId = parameter.StatusId;
                _showOpeningStockColumn = parameter.HasOpeningStockEntry;
                RaisePropertyChanged(() => ShowOpeningStockColumn);

                // Worked cases: status SUBMITTED gives pending true and approved false; status
                // APPROVED gives both true; NOTSUBMITTED gives both false.
                IsSubmitForApprovalPending = (parameter.StatusId != EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.NOTSUBMITTED));
                IsApproved = (parameter.StatusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.APPROVED));

            }

            // Every refresh returns the view to the grade-wise data, whichever section was showing
            // before.
            ShowLubeOilGradesData();

            // Not awaited, so Refresh and base.Refresh finish before any data arrives; the task
            // only runs on in the background.
            var summaryTask = GetTabDataAsync();
            base.Refresh(parameter);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets Consumption Detail   
        /// </summary>
        private async Task GetTabDataAsync()
        {
            // The busy marker is also added inside each child load, so the pairs nest and the view
            // stays busy until every RemoveIsBusy has run.
            AddIsBusy();

            // The previous token is released before a new one is created for this load.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // The two loads run one after the other; since each child catches cancellation itself,
            // the equipment summary still loads after a cancelled grade-wise load.
            try
            {
                //Get LubeOil grade wise data
                await GetLubeOilGradeWiseDetail(cancelToken);

                //Get LubeOil grade wise equipment summary
                await GetLubeOilGradeWiseEquipmentSummary(cancelToken);
            }
            finally
            {
                // Runs even if a child load throws, keeping the busy count balanced; in that case
                // RaiseCommandChanges below is skipped.
                RemoveIsBusy();
            }

            // CanExecute reads only _statusId and permissions, both settled in Refresh before the
            // loads, so this refreshes the bound buttons after each refresh cycle.
            RaiseCommandChanges();
        }


        /// <summary>
        /// Gets LubeOil grade wise summary
        /// </summary>
        private async Task GetLubeOilGradeWiseDetail(CancellationToken cancelToken)
        {
            var request = new LubeOilGradeConsumptionRequest()
            {
                VesselId = _vesselId,
                LosId = _losId,
                IsReportClosed = IsApproved
            };

            // Assigned before its fetch starts, so the property points at the new collection while
            // the data is still being retrieved.
            LubeOilGrades = new LubeOilGradeWiseDetailEntityCollection(NavigationContext, request);

            AddIsBusy();

            try
            {
                // Cancellation is swallowed here so that GetTabDataAsync goes on to the next load.
                await LubeOilGrades.GetLubeOilGradeWiseDetail();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets LubeOil grade wise equipment summary
        /// </summary>
        private async Task GetLubeOilGradeWiseEquipmentSummary(CancellationToken cancelToken)
        {
            var request = new LubeOilGradeConsumptionRequest()
            {
                VesselId = _vesselId,
                LosId = _losId,
                IsReportClosed = IsApproved
            };

            // Same pattern as the grade-wise collection: a fresh instance is published first and
            // then filled.
            LubeOilGradesEquipmentSummary = new LubeOilGradeWiseEquipmentSummaryEntityCollection(NavigationContext, request);

            AddIsBusy();

            try
            {
                await LubeOilGradesEquipmentSummary.GetLubeOilGradeWiseEquipmentSummary();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void RaiseCommandChanges()
        {
            // The getters create the commands if needed and never return null, so these calls
            // always reach a command.
            UpdateConsumptionAndSupplyCommand?.RaiseCanExecuteChanged();
            UpdateAdjustmentCommand?.RaiseCanExecuteChanged();
            SubmitForApprovalCommand?.RaiseCanExecuteChanged();
            ApproveCommand?.RaiseCanExecuteChanged();
        }

        private bool CanUpdateConsumptionAndSupply()
        {
            // Both conditions must hold: the report is still NOTSUBMITTED and the current user
            // holds the named security key permission.
            if (_statusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.NOTSUBMITTED) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C1D9F48D-747A-4913-BE8D-466C22B5CEE6").Permission)
                return true;
            return false;
        }

        private void UpdateConsumptionAndSupply()
        {
            // OnSave clears the dirty flags and raises the update message; OnSupplySave instead
            // re-runs Refresh with the same summary.
            LubeOilNavigationParameter navigationParameter = new LubeOilNavigationParameter()
            {
                VesselId = _vesselId,
                OnSave = RefreshList,
                OnSupplySave = OnSupplySave,
                LosId = _losId,
                MonthlySummaryData = Parameter
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdateLubeOilConsumptionAndSupplyView(NavigationContext, navigationParameter);
        }

        private void OnSupplySave(bool refresh)
        {
            if (refresh)
            {
                // Re-runs the whole Refresh, so the flags, the display section and both
                // collections are rebuilt from the current Parameter.
                Refresh(Parameter);
            }

        }

        private bool CanUpdateAdjustment()
        {
            // Same rule as the consumption update but with its own security key, so the two edits
            // can be granted separately.
            if (_statusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.NOTSUBMITTED) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "53D31A6A-65DD-429D-A0D6-FA70B09DFF41").Permission)
                return true;
            return false;
        }

        private void UpdateAdjustment()
        {
            LubeOilNavigationParameter navigationParameter = new LubeOilNavigationParameter()
            {
                VesselId = _vesselId,
                OnSave = RefreshList,
                LosId = _losId,
                MonthlySummaryData = Parameter
            };

            // No OnSupplySave is passed here, so only the RefreshList path can follow an
            // adjustment save.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilUpdateAdjustmentView(NavigationContext, navigationParameter);
        }

        private bool CanSubmitForApproval()
        {
            // Submission is offered only while the report is NOTSUBMITTED; the server check in
            // SubmitForApprovalAsync adds a second condition.
            if (_statusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.NOTSUBMITTED) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "29AC136A-DEEA-4C5B-89E3-CE8E0D5F9255").Permission)
                return true;
            return false;
        }

        private void SubmitForApproval()
        {
            // Fire-and-forget, because RelayCommand actions are synchronous; the task is kept in a
            // local only.
            var submitForApprovalTask = SubmitForApprovalAsync();
        }

        /// <summary>
        /// Submit monthly consumption report for Approval
        /// </summary>
        private async Task SubmitForApprovalAsync()
        {
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();

            // Stays null when either id is blank or the call is cancelled, and only an explicit
            // true from the service leads on to navigation.
            bool? canSubmitForApproval = null;

            try
            {
                //Checks if vessel can proceed for Approval
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_losId))
                {
                    var request = new LubeOilGradeConsumptionRequest()
                    {
                        VesselId = _vesselId,
                        LosId = _losId
                    };

                    canSubmitForApproval = await VMService.DataService.VesselPMSService.CanSubmitMonthlyReportForApproval(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Worked cases: null or false opens nothing and gives no message here; only true opens
            // the submit view.
            if (canSubmitForApproval != null && canSubmitForApproval == true)
            {
                // Only RefreshSideList is passed, so after submission this tab is not reloaded
                // directly; the summary raises an Updated message instead.
                var navigationParameter = new LubeOilNavigationParameter()
                {
                    VesselId = _vesselId,
                    OnSave = RefreshSideList,
                    LosId = _losId
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSubmitLubeOilMonthlyReportView(NavigationContext, navigationParameter);
            }
        }

        private bool CanApprove()
        {
            // Approval needs SUBMITTED status, so Approve and the three edit commands are never
            // enabled at the same time.
            if (_statusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.SUBMITTED) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FDDD2452-BDFD-4364-89B4-6CD00D9FC945").Permission)
                return true;
            return false;
        }
        private void Approve()
        {
            // A null Parameter makes the command do nothing, as ApprovalConfirmation reads its
            // ReadingDate directly.
            if (Parameter != null)
            {
                ApprovalConfirmation();
            }


        }

        private void ApprovalConfirmation()
        {
            var readingDate = Parameter.ReadingDate;
            var currentDate = System.DateTime.Today;
            // Last day of the reading month at midnight; for example a reading dated the 10th of a
            // 30-day month gives day 30 of that month.
            var monthEndDate = new System.DateTime(Parameter.ReadingDate.Year, Parameter.ReadingDate.Month, System.DateTime.DaysInMonth(Parameter.ReadingDate.Year, Parameter.ReadingDate.Month));

            // Today strictly before month end shows the confirmation dialog; on the last day of
            // the month or later the approval view opens at once.
            if (currentDate < monthEndDate)
            {
                // The dialog gets only the flag and the callback; the ids and summary are read
                // from the fields when OnConfiration runs.
                VMService.ModuleNavigationService.PlannedMaintenance.ConsumptionApprovalConfirmationDialog(NavigationContext, new LubeOilNavigationParameter()
                {
                    IsApprovalBeforeMonthEnd = true,
                    OnSave = OnConfiration
                });

            }
            else
            {
                LubeOilNavigationParameter navigationParameter = new LubeOilNavigationParameter()
                {
                    VesselId = _vesselId,
                    LosId = _losId,
                    MonthlySummaryData = Parameter,
                    OnSave = RefreshSideList,
                    OnSupplySave = OnSupplySave
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToApproveLubeOilMonthlyReportView(NavigationContext, navigationParameter);
            }
        }

        private void OnConfiration(bool response)
        {
            // Declining the dialog leaves everything unchanged; accepting opens the same approval
            // view as the month-end branch.
            if (response)
            {
                LubeOilNavigationParameter navigationParameter = new LubeOilNavigationParameter()
                {
                    VesselId = _vesselId,
                    LosId = _losId,
                    MonthlySummaryData = Parameter,
                    OnSave = RefreshSideList,
                    OnSupplySave = OnSupplySave
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToApproveLubeOilMonthlyReportView(NavigationContext, navigationParameter);
            }
        }

        private void RefreshList(bool refresh)
        {
            // With false nothing happens; with true the dirty state is cleared on this tab, its
            // navigation context and the parent context before the update message.
            if (refresh)
            {
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                    if (NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }
                RefreshSideList(refresh);
            }
        }
        /// <summary>
        /// The argument is not used; the Updated message on Parameter lets other listeners of that
        /// summary refresh.
        /// </summary>
        private void RefreshSideList(bool refresh)
        {
            if (Parameter != null)
            {
                Parameter.RaiseEntityChangeMessage(ChangeTypes.Updated);
            }
        }

        private void ShowLubeOilGradesData()
        {
            // Grade-wise is the default section that Refresh restores.
            ShowGradeWiseData = true;
            ShowComponentWiseData = false;
            ShowRemarks = false;
        }

        private void ShowComponentWiseGradeData()
        {
            ShowGradeWiseData = false;
            ShowComponentWiseData = true;
            ShowRemarks = false;
        }

        private void ShowLubeOilMonthlyReportRemarks()
        {
            ShowGradeWiseData = false;
            ShowComponentWiseData = false;
            ShowRemarks = true;
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Implements the IDisposable interface and will clean up any lingering resources.
        /// Call base.Dispose after your own Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and then detached, so a second Cleanup skips it.
            if (_lubeOilGrades != null)
            {
                _lubeOilGrades.Cleanup();
                _lubeOilGrades = null;
            }

            if (_lubeOilGradesEquipmentSummary != null)
            {
                _lubeOilGradesEquipmentSummary.Cleanup();
                _lubeOilGradesEquipmentSummary = null;
            }



            // Cleans up the summary object that was passed in through Refresh, not a copy of it.
            if (_monthlSummary != null)
            {
                _monthlSummary.Cleanup();
                _monthlSummary = null;
            }
            // Dropping the cached commands means a later getter access would create fresh ones.
            _updateConsumptionAndSupplyCommand = null;
            _updateAdjustmentCommand = null;
            _submitForApprovalCommand = null;
            _approveCommand = null;
            _showGradeWiseDataCommand = null;
            _showComponentWiseDataCommand = null;
            _showRemarksCommand = null;

            // Runs last, after this class has released its own objects.
            base.Cleanup();
        }
        #endregion
    }
}
