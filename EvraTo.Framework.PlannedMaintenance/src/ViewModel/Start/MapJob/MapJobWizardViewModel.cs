/*
 * Runs a three-step job-mapping wizard made of a listing step, a resource-detail step and a spares
 * step, which all share one ComponentScheduleTaskViewModel. Refresh reads the navigation
 * parameters, keeps the parent id and the counter flags, and passes them into each step's
 * SetUpData. Refresh uses the step fields that CreateItems assigns, so CreateItems must already
 * have run. Finish sends the shared model through the messenger with the parent id as token and
 * then closes. Cancel closes only after the user confirms.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MapJob
{
    public class MapJobWizardViewModel : WizardViewModel
    {
        private MapJobListingViewModel _mabJobListingViewModel;
        private MapJobResourceDetailViewModel _mabJobResourceDetailViewModel;
        private MapJobSparesViewModel _mapJobSparesViewModel;
        /// <summary>
        /// Set by Refresh and used as the messenger token in Finish, so Finish sends with a null
        /// token if Refresh never supplied parameters.
        /// </summary>
        private string _parentId;
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private bool _noCounters;

        #region Commands

        /// <summary>
        /// Created on first access and then reused, so bindings always see the same command
        /// instance.
        /// </summary>
        private RelayCommand _cancelWizardCommand;
        public RelayCommand CancelWizardCommand
        {
            get
            {
                return _cancelWizardCommand
                       ?? (_cancelWizardCommand = new RelayCommand(CancelWizard, CanCancelWizard));
            }
        }
        #endregion

        #region Constructors

        public MapJobWizardViewModel()
            : base("Map Job", "Map Job", null)
        {
            if (IsInDesignMode) { }
        }

        #endregion

        #region Private Methods
        private void CancelWizard()
        {
            VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", CancelConfirmed);
        }

        protected bool CanCancelWizard()
        {
            // Cancel stays disabled until the wizard has a navigation context.
            return NavigationContext != null;
        }

        private void CancelConfirmed(bool? isConfirm)
        {
            // The nullable result means a dismissed dialog (null) leaves the wizard open, just as
            // an explicit No does.
            if (isConfirm == true)
            {
                // CanClose can still block the close after the user has confirmed.
                if (CanClose())
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Initialise the view.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            // The property change lets bound views pick up the steps built during initialisation;
            // FirstOrDefault selects no step if the list is empty.
            RaisePropertyChanged(() => Steps);
            CurrentStep = Steps.FirstOrDefault();
        }

        /// <summary>
        /// Create items for the wizard.
        /// </summary>
        /// <param name="navigationContext">The navigatio context containing any user info.</param>
        protected override IEnumerable<WizardStepViewModel> CreateItems(INavigationContext navigationContext)
        {
            // A single instance is handed to every step, so changes made in one step are seen by
            // the others and by Finish.
            SharedData = new ComponentScheduleTaskViewModel(navigationContext);

            // RaiseCommandChanges lets each step make the wizard re-evaluate its commands when the
            // step's state changes.
            _mabJobListingViewModel = new MapJobListingViewModel(navigationContext, RaiseCommandChanges, (ComponentScheduleTaskViewModel)SharedData);
            _mabJobResourceDetailViewModel = new MapJobResourceDetailViewModel(navigationContext, RaiseCommandChanges, (ComponentScheduleTaskViewModel)SharedData);
            _mapJobSparesViewModel = new MapJobSparesViewModel(navigationContext, RaiseCommandChanges, (ComponentScheduleTaskViewModel)SharedData);

            return new List<WizardStepViewModel>()
            {
                _mabJobListingViewModel,
                _mabJobResourceDetailViewModel,
                _mapJobSparesViewModel,
            };
        }

        
        protected override Task Finish()
        {
            // Only recipients registered with the same parent-id token receive the scheduled task.
            Messenger.Default.Send((ComponentScheduleTaskViewModel)SharedData, _parentId);
            Close();
            return Task.FromResult<object>(null);
        }

        protected override void Refresh(object parameter)
        {
            AddIsBusy();

            var parameters = parameter as Dictionary<string, object>;
            List<string> jobIds = new List<string>();
            if (parameters != null)
            {
                // Every key read below must be present, and each flag value must be a boxed bool,
                // or the indexer or the unboxing cast throws.
                string vesselId = Convert.ToString(parameters["VesselId"]);
                _parentId = Convert.ToString(parameters["ParentId"]);
                // A null job list becomes an empty list, so the listing step never receives null.
                jobIds = (List<string>)parameters["JobIdListKey"] ?? new List<string>();
                _isEvents = (bool)parameters["IsEventsKey"];
                _isRunningHours = (bool)parameters["IsRunningHoursKey"];
                _isRevolution = (bool)parameters["IsRevolutionsKey"];
                _noCounters = (bool)parameters["IsNoCounterKey"];
                // With a blank vessel id, the parent id and flags are still stored but no step
                // loads data.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Load the Listing data for Grid/Jobs to Map
                    _mabJobListingViewModel.SetUpData(vesselId, jobIds, _isRunningHours, _isRevolution, _isEvents, _noCounters);
                    _mabJobResourceDetailViewModel.SetUpData(_isRunningHours, _isRevolution, _isEvents);
                    _mapJobSparesViewModel.SetUpData(vesselId);
                }
            }

            RemoveIsBusy();
        }
        #endregion
    }
}
