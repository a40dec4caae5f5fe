/*
 * Keeps an editable list of HSE risk assessments for a related job while work done is being
 * reported. Refresh reads a parameter dictionary, loads any assessments it supplies into
 * HseAssessmentList and records the highest risk number. Add and Edit open the assessment editor
 * through navigation and set _isEdit to say which one did. Results come back through the default
 * Messenger under the token "RelatedJobHse" into SetHSEAssessment, which either updates a row or
 * appends a new one. Save sends the entities of every row as a list under the same token and then
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// HSE Assessment View Model to Related Job in Report work done
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class RelatedJobHseAssessmentViewModel : BaseNavigationViewModel
    {
        #region variable
        /// <summary>
        /// Filled from the Refresh parameter dictionary, and the vessel and schedule task ids are
        /// passed to the editor on Add and Edit. If Refresh gets no dictionary, these keep their
        /// earlier values.
        /// </summary>
        private string _vesselId;
        private string _scheduleTaskId;
        private string _workOrderId;
        /// <summary>
        /// Assessments supplied by the caller under "HseAssessmentKey". A null or non-matching
        /// value leaves the list empty.
        /// </summary>
        private List<ScheduleTaskHSERiskViewModel> _hseAssessments;

        /// <summary>
        /// Set true by EditHSECommand and false by AddHSECommand. SetHSEAssessment reads it only
        /// for incoming items whose HsvId is blank, to choose between overwriting the selected row
        /// and adding a new row.
        /// </summary>
        private bool _isEdit;
        /// <summary>
        /// While true, Add and Edit are disabled. Save is not affected by this flag.
        /// </summary>
        private bool _isRWDInEditMode;
        /// <summary>
        /// Highest VesselTaskRiskNumber loaded so far, and each added assessment takes the next
        /// value. Example: loaded numbers 1, 2 and 5 give 5, so the next two additions get 6 and 7.
        /// </summary>
        private int _lastSeqNo;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the hse assessment list.
        /// </summary>
        public SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> HseAssessmentList
        {
            get => _hseAssessmentList;
            set => Set(() => HseAssessmentList, ref _hseAssessmentList, value);
        }
        private SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> _hseAssessmentList;

        /// <summary>
        /// Gets or sets the selected hse assessment.
        /// </summary>
        public ScheduleTaskHSERiskViewModel SelectedHseAssessment
        {
            get => _selectedHseAssessment;
            set
            {
                // Set returns true only when the value actually changes, so command states are
                // refreshed only on a real selection change.
                if (Set(() => SelectedHseAssessment, ref _selectedHseAssessment, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        private ScheduleTaskHSERiskViewModel _selectedHseAssessment;

        /// <summary>
        /// Gets the add command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand AddCommand
        {
            // Created once on first access, and CanAdd is evaluated by the command.
            get { return _addCommand ?? (_addCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AddHSECommand, CanAdd)); }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _addCommand;

        /// <summary>
        /// Gets the edit command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditHSECommand, CanEdit)); }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _editCommand;

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand CancelCommand
        {
            // Closes without sending any message, so changes made to rows here are not published.
            get { return _cancelCommand ?? (_cancelCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Close)); }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            // Enabled only while the list holds at least one row.
            get { return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveHseAssessment, CanSave)); }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedJobHseAssessmentViewModel"/> class.
        /// </summary>
        public RelatedJobHseAssessmentViewModel() : base("HSE Assessment", "HSE Assessment", null)
        {
            // Messages of type ScheduleTaskHSERiskViewModel sent with this token are handled by
            // SetHSEAssessment for as long as this instance stays registered.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<ScheduleTaskHSERiskViewModel>(this, "RelatedJobHse", SetHSEAssessment);
            // Designer only: builds one sample row so the view has data at design time.
            if (this.IsInDesignMode)
            {
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                HseAssessmentList.Add(new ScheduleTaskHSERiskViewModel(new Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk()
                {
                    RiskDate = DateTime.Now,
                    VesselTaskRiskHazard = "Accidental start of main engine.",
                    ImpactId = "HSETYPE00001",
                    Impact = "Low",
                    LikelehoodId = "HSETYPE00001",
                    Likelihood = "Low",
                    VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                    RnkId = "",
                    Rank = "2ND ENG",
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion
        #region Override Methods

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // Each key is read by indexer, so a dictionary missing any of these keys throws
            // KeyNotFoundException.
            Dictionary<string, object> selectedParameters = parameter as Dictionary<string, object>;
            if (selectedParameters != null)
            {
                _vesselId = Convert.ToString(selectedParameters["VesselId"]);
                _scheduleTaskId = Convert.ToString(selectedParameters["ScheduleTaskId"]);
                _workOrderId = Convert.ToString(selectedParameters["WorkOrderId"]);
                _hseAssessments = selectedParameters["HseAssessmentKey"] as List<ScheduleTaskHSERiskViewModel>;
                // Convert.ToBoolean turns null into false, so a missing value leaves Add and Edit
                // enabled.
                _isRWDInEditMode = Convert.ToBoolean(selectedParameters["IsEditMode"]);
            }
            // A new collection is made on every refresh. The handler re-checks Edit and Save
            // whenever rows are added or removed, which enables Save after the first row is added.
            HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext);
            HseAssessmentList.CollectionChanged += (sender, e) => { RaiseCommandChanges(); };
            if (_hseAssessments != null && _hseAssessments.Any())
            {
                HseAssessmentList.AddRange(_hseAssessments);
                // Takes the largest risk number among the supplied items. When no items are
                // supplied, _lastSeqNo is not reset and keeps any earlier value.
                _lastSeqNo = Convert.ToInt32(_hseAssessments.Max(x => x.VesselTaskRiskNumber));
            }
        }

        /// <summary>
        /// Raises the command changes when gridview selection changed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Add is not refreshed here because CanAdd does not depend on the selection or the
            // list.
            if (EditCommand != null) EditCommand.RaiseCanExecuteChanged();
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
        }

        #endregion
        #region Command

        /// <summary>
        /// Adds the hse.
        /// </summary>
        private void AddHSECommand()
        {
            _isEdit = false;
            // No SharedObject is given, so the editor gets nothing to prefill.
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter { VesselId = _vesselId, ScheduleTaskId = _scheduleTaskId};
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Edits the hse.
        /// </summary>
        private void EditHSECommand()
        {
            _isEdit = true;
            // The selected row is passed as SharedObject for the editor to work from.
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter { VesselId  = _vesselId, ScheduleTaskId = _scheduleTaskId, SharedObject = SelectedHseAssessment };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Determines whether this instance can edit.
        /// </summary>
        /// <returns></returns>
        private bool CanEdit()
        {
            // Needs a selection, which SetHSEAssessment relies on when it writes into
            // SelectedHseAssessment for edits.
            return !_isRWDInEditMode && SelectedHseAssessment !=null;
        }

        private bool CanAdd()
        {
            return !_isRWDInEditMode;
        }

        private bool CanSave()
        {
            return HseAssessmentList != null && HseAssessmentList.Any();
        }

        private void SaveHseAssessment()
        {
            // Repeats the CanSave check so a direct call with an empty list sends nothing and does
            // not close.
            if (HseAssessmentList != null && HseAssessmentList.Any())
            {
                List<Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk> riskHse = new List<Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk>();
                // Every row's Entity is included, and rows whose IsDeleted is set are not filtered
                // out.
                riskHse = HseAssessmentList.Select(x => x.Entity).ToList();

                // Sent as a list of entities, which is a different message type from the one
                // registered in the constructor, and then the view closes.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(riskHse, "RelatedJobHse");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Sets the HSE assessment.
        /// </summary>
        /// <param name="hseRisk">The hse risk.</param>
        private void SetHSEAssessment(ScheduleTaskHSERiskViewModel hseRisk)
        {
            // Items that arrive before Refresh has created the list, or null items, are ignored.
            if (HseAssessmentList != null && hseRisk != null)
            {
                // With an HsvId, the target row is found by matching HsvId rather than by
                // selection. If no row matches, the item is dropped.
                if (!string.IsNullOrWhiteSpace(hseRisk.HsvId))
                {
                    // The fields below are copied one by one into the existing row instead of
                    // replacing the object, so the row keeps its place in the list.
                    ScheduleTaskHSERiskViewModel hseEdit = HseAssessmentList.FirstOrDefault(x => x.HsvId == hseRisk.HsvId);
                    if (hseEdit != null)
                    {
                        hseEdit.VesselTaskRiskNumber = hseRisk.VesselTaskRiskNumber;
                        hseEdit.VesselTaskRiskHazard = hseRisk.VesselTaskRiskHazard;
                        hseEdit.VesselTaskRiskControlsRequired = hseRisk.VesselTaskRiskControlsRequired;
                        hseEdit.Impact = hseRisk.Impact;
                        hseEdit.ImpactId = hseRisk.ImpactId;
                        hseEdit.LikelehoodId = hseRisk.LikelehoodId;
                        hseEdit.Likelihood = hseRisk.Likelihood;
                        hseEdit.Rank = hseRisk.Rank;
                        hseEdit.RnkId = hseRisk.RnkId;
                        hseEdit.IsDeleted = hseRisk.IsDeleted;
                        hseEdit.RiskDate = hseRisk.RiskDate;
                        hseEdit.SelectedRank = hseRisk.SelectedRank;
                        hseEdit.RiskLevelDescription = hseRisk.RiskLevelDescription;
                        hseEdit.RiskLevel = hseRisk.RiskLevel;
                        hseEdit.RiskColor = hseRisk.RiskColor;
                        hseEdit.VesselTaskRiskNumber = hseRisk.VesselTaskRiskNumber;
                        hseEdit.VesId = hseRisk.VesId;
                        hseEdit.PstId =hseRisk.PstId;
                    }
                }
                else
                {
                    // With no HsvId, the row is identified by which command last opened the
                    // editor.
                    if (_isEdit)
                    {
                        // Overwrites the row that was selected when Edit ran. If the selection has
                        // since been cleared, this dereference of null throws.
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
                        // added clone carries it. Example: with _lastSeqNo at 7, the item gets 8
                        // and _lastSeqNo becomes 8.
                        hseRisk.VesselTaskRiskNumber = ++_lastSeqNo;
                        ScheduleTaskHSERiskViewModel hseCloned = hseRisk.Clone(hseRisk);
                        // Adding raises CollectionChanged, which re-evaluates Edit and Save.
                        HseAssessmentList.Add(hseCloned);
                    }
                }
            }
        }
        #endregion Command

        /// <summary>
        /// Cleans the selected row before the list items, clears the collection, then drops both
        /// references so the bindings see null before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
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
            base.Cleanup();
        }
    }
}
