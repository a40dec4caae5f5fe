/*
 * Runs the dialog that lists a vessel's standing work orders so the user can pick some and add
 * them to the work basket. Refresh reads the vessel from the navigation parameter, creates an
 * empty task list and a disabled side-details panel, then starts loading that vessel's standing
 * work orders without awaiting them. Each loaded task calls OnWorkOrderSelected when its selection
 * changes, which re-evaluates the report command, shows or hides side details and syncs the
 * select-all check box. ReportWorkDoneCommand validates and saves the selected tasks; on success
 * it broadcasts on "ReportWorkDoneToken" and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class StandingWorkOrdersDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Vessel identifier passed to the load call; empty when the parameter carried a null
        /// vessel.
        /// </summary>
        private string _vesselId;
        private UserMenuItem _selectedVessel = null;
        private SpecialisedObservableCollection<TriggerStandingWorkOrderViewModel> _scheduleTasks = null;
        private StandingWOSideDetailsViewModel _sideDetails = null;

        private bool _isSelectAllTask = false;

        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<TriggerStandingWorkOrderViewModel> ScheduleTasks
        {
            get
            {
                return _scheduleTasks;
            }
            set
            {
                Set(() => ScheduleTasks, ref _scheduleTasks, value);
            }
        }

        public StandingWOSideDetailsViewModel SideDetails
        {
            get
            {
                return _sideDetails;
            }
            set
            {
                Set(() => SideDetails, ref _sideDetails, value);
            }
        }

        /// <summary>
        /// Set returns true only when the value changes, so setting the same value does not touch
        /// the tasks. Code that merely mirrors the tasks' state writes the backing field directly
        /// instead.
        /// </summary>
        public bool IsSelectAllTask
        {
            get
            {
                return _isSelectAllTask;
            }
            set
            {
                if (Set(() => IsSelectAllTask, ref _isSelectAllTask, value))
                {
                    OnIsSelectAllTaskChanged();
                }
            }
        }
        #endregion

        #region Commands

        private RelayCommand _reportWorkDoneCommand = null;

        public RelayCommand ReportWorkDoneCommand
        {
            get
            {
                // CanReportWorkDone gates the command; it is re-queried through
                // RaiseCommandChanges whenever a task's selection changes.
                if (_reportWorkDoneCommand == null) _reportWorkDoneCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone);

                return _reportWorkDoneCommand;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public StandingWorkOrdersDialogViewModel() : base("Standing Work Orders", "Standing work order dialog box.", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// validate the view model
        /// </summary>
        public override bool Validate()
        {
            // task.Validate() is evaluated before isValid in the && so every selected task is
            // validated even after one has failed; with three selected tasks and the second
            // invalid, all three still validate and isValid ends false. Unselected tasks are
            // skipped.
            bool isValid = true;
            if (_scheduleTasks != null && _scheduleTasks.Any(task => task.IsSelected))
            {
                _scheduleTasks.Where(task => task.IsSelected).ToList().ForEach(task => isValid = task.Validate() && isValid);
            }
            return base.Validate() && isValid;
        }

        /// <summary>
        /// refresh the view model
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Order matters: the vessel must be extracted before SideDetails is built with it and
            // before the load reads _vesselId, and ScheduleTasks must exist first because results
            // are only added to a non-null collection.
            ExtractParameters(parameter);
            ScheduleTasks = new SpecialisedObservableCollection<TriggerStandingWorkOrderViewModel>(NavigationContext);
            SideDetails = new StandingWOSideDetailsViewModel(NavigationContext, false) { SelectedVessel = _selectedVessel, IsEnabled = false };
            // The load task is not awaited, so Refresh returns while the request is still running.
            var t = GetStandingWorkOrderDetails();
        }

        /// <summary>
        /// raise command change
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ReportWorkDoneCommand != null)
            {
                ReportWorkDoneCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// select all task change
        /// </summary>
        private void OnIsSelectAllTaskChanged()
        {
            // Only enabled tasks follow the select-all check box; disabled tasks keep their
            // current selection.
            if (_scheduleTasks != null && _scheduleTasks.Any(task => task.IsEnabled))
            {
                _scheduleTasks.Where(task => task.IsEnabled).ToList().ForEach(task => task.ChangeSelection(_isSelectAllTask));
            }
        }

        /// <summary>
        /// Extract the selected vessel from the parameters
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // A non-dictionary parameter leaves the previous vessel in place. A dictionary without
            // a "SelectedVessel" key makes the indexer throw, and a value of another type makes
            // the cast throw.
            Dictionary<string, object> vesselInfoDictionary = parameter as Dictionary<string, object>;
            if (vesselInfoDictionary != null)
            {
                _selectedVessel = (UserMenuItem)vesselInfoDictionary["SelectedVessel"];
                _vesselId = _selectedVessel != null ? _selectedVessel.Identifier : string.Empty;
            }
        }

        /// <summary>
        /// Report work done on selected standing work orders
        /// </summary>
        private void ReportWorkDone()
        {
            if (Validate())
            {
                var t = CreateWorkOrder();
            }
        }

        /// <summary>
        /// Create standing work orders
        /// </summary>
        private async Task CreateWorkOrder()
        {
            // The current token is released and a fresh one created before the save request is
            // sent with it.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            try
            {
                // GetSelectedStandingWO returns null when nothing is selected, in which case no
                // request is sent and result stays null.
                if (GetSelectedStandingWO() != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveStandingWorkOrder(GetSelectedStandingWO(),true, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A null result, from no selection or a cancelled request, gets the same failure alert
            // as OperationSuccess false.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Standing work orders added to work basket successfully.");
                Messenger.Default.Send(true, "ReportWorkDoneToken");
                CloseAfterSave();                
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Adding standing work orders to work basket failed.");
            }
        }

        /// <summary>
        /// Get the selected standing work order
        /// </summary>
        private List<TriggerStandingWorkOrder> GetSelectedStandingWO()
        {
            // Maps each selected task view model back to its TriggerStandingWorkOrder entity;
            // returns null rather than an empty list when none are selected.
            return _scheduleTasks != null && _scheduleTasks.Any(task => task.IsSelected) ? ScheduleTasks.Where(task => task.IsSelected).Select(task => task.Entity).ToList() : null;
        }

        /// <summary>
        /// Work done can be reported when a task is selected
        /// </summary>
        private bool CanReportWorkDone()
        {
            return _scheduleTasks != null && _scheduleTasks.Any(task => task.IsSelected);
        }

        /// <summary>
        /// to get the standing work order details
        /// </summary>
        private async Task GetStandingWorkOrderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            List<TriggerStandingWorkOrder> jobDetails = null;
            try
            {
                jobDetails = await VMService.DataService.VesselServiceCoreAPI.GetStandingWorkOrder(_vesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Results are appended to the collection created in Refresh, each with
            // OnWorkOrderSelected as its selection callback; a cancelled, null or empty reply
            // leaves the list empty.
            if (jobDetails != null && jobDetails.Any())
            {
                if (ScheduleTasks != null)
                {
                    ScheduleTasks.AddRange(jobDetails.Select(workOrder => new TriggerStandingWorkOrderViewModel(workOrder, NavigationContext) { OnSelected = OnWorkOrderSelected }));
                }
            }
        }
        /// <summary>
        /// Update commands, side details and select all check box on selection of a work order
        /// </summary>
        private void OnWorkOrderSelected()
        {
            RaiseCommandChanges();
            SetSideDetails();
            UpdateIsAllTaskSelectedCheckBox();
        }

        /// <summary>
        /// Update select all check box on selection or deselection of an item
        /// </summary>
        private void UpdateIsAllTaskSelectedCheckBox()
        {
            // Writing the field instead of the property keeps OnIsSelectAllTaskChanged from
            // pushing the value back onto every enabled task, so the change notification is raised
            // by hand. All returns true on an empty sequence, so with no enabled tasks the box
            // shows checked.
            _isSelectAllTask = _scheduleTasks.Where(task => task.IsEnabled).All(task => task.IsSelected);
            RaisePropertyChanged(() => IsSelectAllTask);
        }

        /// <summary>
        /// Set Standing work order details
        /// </summary>
        private void SetSideDetails()
        {
            // With exactly one selected task, its view model is broadcast in a SelectionMessage
            // tagged with this dialog's navigation context ID, or empty when there is no context,
            // and the panel is enabled. Zero or several selected tasks hide and disable the panel.
            if (_scheduleTasks != null && _scheduleTasks.Count(task => task.IsSelected) == 1)
            {
                Messenger.Default.Send(new SelectionMessage<TriggerStandingWorkOrderViewModel>(_scheduleTasks.FirstOrDefault(task => task.IsSelected), (NavigationContext != null ? NavigationContext.ID : string.Empty))
                );
                if (SideDetails != null)
                {
                    SideDetails.IsEnabled = true;
                }
            }
            else if (SideDetails != null)
            {
                SideDetails.IsVisible = false;
                SideDetails.IsEnabled = false;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the task list and side panel, then drops them and the command before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_scheduleTasks != null)
            {
                _scheduleTasks.Cleanup();
                _scheduleTasks = null;
            }
            if (_sideDetails != null)
            {
                _sideDetails.Cleanup();
                _sideDetails = null;
            }
            _reportWorkDoneCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
