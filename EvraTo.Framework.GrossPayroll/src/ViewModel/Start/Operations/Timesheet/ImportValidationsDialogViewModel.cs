using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    /// <summary>
    /// Import Validations dialog viewmodel
    /// </summary>
    public class ImportValidationsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback method to import timesheet once have checked mismatch crews
        /// </summary>
        private Action ImportTimesheet;

        /// <summary>
        /// Pay id
        /// </summary>
        private string _payId;

        /// <summary>
        /// Whether mismatch crews window is visible
        /// </summary>
        private bool _isMismatchVisible;

        /// <summary>
        /// Crew details
        /// </summary>
        private SpecialisedObservableCollection<CrewTimesheetTrackerDetailsViewModel> _crewDetails;

        /// <summary>
        /// Whether all crews are selected
        /// </summary>
        private bool _isAllSelected;

        /// <summary>
        /// Show mismatch command
        /// </summary>
        private RelayCommand _showMismatchCommand;

        /// <summary>
        /// Update command
        /// </summary>
        private RelayCommand _updateCommand;

        /// <summary>
        /// Ignore command
        /// </summary>
        private RelayCommand _ignoreCommand;

        /// <summary>
        /// Property to hold whether timesheet mismatch crews window should be visible or not
        /// </summary>
        public bool IsMismatchVisible 
        {
            get => _isMismatchVisible;
            set => Set(() => IsMismatchVisible, ref _isMismatchVisible, value);
        }

        /// <summary>
        /// Propert to hold holds crew details  
        /// </summary>
        public SpecialisedObservableCollection<CrewTimesheetTrackerDetailsViewModel> CrewDetails 
        {
            get => _crewDetails;
            set => Set(() => CrewDetails, ref _crewDetails, value);
        }

        /// <summary>
        /// Property to hold whther all crews have been selected or not 
        /// </summary>
        public bool IsAllSelected
        {
            get => _isAllSelected;
            set
            {
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    OnIsAllSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportValidationsDialogViewModel() : base("Import Validations", "Import Validations")
        {
        }

        /// <summary>
        /// Command to show mismatch crew window
        /// </summary>
        public RelayCommand ShowMismatchCommand => _showMismatchCommand
                   ?? (_showMismatchCommand = new RelayCommand(ShowMismatch, CanShowMismatch));

        /// <summary>
        /// Command to include or exclude crews
        /// </summary>
        public RelayCommand UpdateCommand => _updateCommand
                    ?? (_updateCommand = new RelayCommand(Update, CanUpdate));

        /// <summary>
        /// Command to proceed with the import and close the dialog
        /// </summary>
        public RelayCommand IgnoreCommand => _ignoreCommand
                    ?? (_ignoreCommand = new RelayCommand(CloseDialog));


        /// <summary>
        /// Intialising collections etc
        /// </summary>
        protected override void Initialise()
        {
            CrewDetails = new SpecialisedObservableCollection<CrewTimesheetTrackerDetailsViewModel>();
        }


        #region Commands

        /// <summary>
        /// Method to refresh the view
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        /// <summary>
        /// Method to extract parameters
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // Only a Dictionary<string, object> parameter is read; any other parameter leaves the
            // crew list empty, the pay id null and no import callback.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dict = parameter as Dictionary<string, object>;

                if (dict != null)
                {
                    // The indexer throws KeyNotFoundException if "CrewList", "PayId" or "Action"
                    // is missing, so the caller must supply all three keys even when a value is
                    // null.
                    if (dict["CrewList"] != null && (dict["CrewList"] is List<CrewTimesheetTrackerDetails>))
                    {
                        List<CrewTimesheetTrackerDetails> crewList = dict["CrewList"] as List<CrewTimesheetTrackerDetails>;

                        if (crewList != null && crewList.Any())
                        {
                            // Rows are appended, not replaced, so a second Refresh on the same
                            // instance would list the same crews twice.
                            CrewDetails.AddRange(crewList.Select(x => new CrewTimesheetTrackerDetailsViewModel(x, NavigationContext)));
                        }
                    }

                    // Pay Id 
                    _payId = Convert.ToString(dict["PayId"]);

                    // Callback method
                    ImportTimesheet = dict["Action"] as Action;
                }
            }
        }

        /// <summary>
        /// Method to include or exclude crews
        /// </summary>
        private void Update()
        {
            // Have cancellation token
            var token = GetCurrentCancellationToken();

            // Call to async method
            var work = UpdateCrewsAsync(token);
        }

        /// <summary>
        /// Method  to perform IsAllSelected Changed
        /// </summary>
        private void OnIsAllSelectedChanged()
        {
            // An empty or null list skips the loop and also skips RaiseCommandChanges, so the
            // Update button state is left as it was.
            if (CrewDetails != null && CrewDetails.Any())
            {
                // Force to update the UI part
                CrewDetails.ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Method to include or exclude crews
        /// </summary>
        private async Task UpdateCrewsAsync(System.Threading.CancellationToken token)
        {
            // Request
            List<MismatchedCrewDetails> request = new List<MismatchedCrewDetails>();
            // Every crew is sent, not only the selected ones; IsSelected becomes IncludeCrew, so
            // unticked rows are sent as excluded.
            request.AddRange(CrewDetails.Select(x => new MismatchedCrewDetails
            {
                IncludeCrew = x.IsSelected,
                ServiceId = x.SetId,
                CrewId = x.CrwId
            }));

            // Mark as busy
            AddIsBusy();
            // A cancelled call is swallowed and execution falls through, so the import callback
            // below still runs after a cancellation.
            try
            {
                await VMService.DataService.GrossPayrollServiceCoreAPI.IncludeAndExcludeTimesheetCrewFromPayroll(request,
                         _payId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Proceed to import timehseet calling perform orchestration
            if (ImportTimesheet != null)
            {
                // The import runs after the include/exclude call, so it sees the updated crew set;
                // unlike CloseDialog, this path does not close the dialog.
                ImportTimesheet();
            }
        }

        /// <summary>
        /// Method to hide or show mismatch crew window
        /// </summary>
        private void ShowMismatch()
        {
            IsMismatchVisible = !IsMismatchVisible;
        }

        /// <summary>
        /// Method to verify whetther can update
        /// </summary>
        /// <returns></returns>
        private bool CanUpdate()
        {
            // Update is enabled only while at least one crew is ticked, so a request that excludes
            // every crew cannot be sent from here.
            return CrewDetails != null && CrewDetails.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Method to check whteher should be able to show mismatch label
        /// </summary>
        /// <returns></returns>
        private bool CanShowMismatch()
        {
            return true;
        }

        /// <summary>
        /// Method to close dialog
        /// </summary>
        private void CloseDialog()
        {
            // Proceed to import timesheet
            if (ImportTimesheet != null)
            {
                // Ignore imports with the crew flags untouched on the server, then closes the
                // dialog.
                ImportTimesheet();
            }

            // Close the dialog
            CloseAfterSave();
        }

        #endregion
               

        /// <summary>
        /// Method to cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Clean collection
            if (CrewDetails != null)
            {
                // Cleanup runs in this order so the child row view models are released before the
                // collection reference is dropped; commands rebuild lazily if accessed again.
                CrewDetails.Cleanup();
                CrewDetails = null;
            }

            _updateCommand = null;
            _showMismatchCommand = null;
            _ignoreCommand = null;
            ImportTimesheet = null;
        }
    }
}
