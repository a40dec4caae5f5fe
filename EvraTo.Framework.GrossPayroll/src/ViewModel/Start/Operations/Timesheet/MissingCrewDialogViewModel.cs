using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    /// <summary>
    /// Missing Crew dialog viewmodel
    /// </summary>
    public class MissingCrewDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback method to refresh grid when a crew has been added from change dates dialog
        /// </summary>
        private Action RefreshGrid;

        /// <summary>
        /// Missing crew list
        /// </summary>
        private SpecialisedObservableCollection<TimesheetTrackerMissingCrewDetailsViewModel> _missingCrewList;

        /// <summary>
        /// Whether all crew are selected
        /// </summary>
        private bool _isAllSelected;

        /// <summary>
        /// Tracker details
        /// </summary>
        private TimesheetTrackerSearchResponseViewModel _trackerDetails;

        /// <summary>
        /// Add crew command
        /// </summary>
        private RelayCommand _addCrewCommand;

        /// <summary>
        /// Constructor
        /// </summary>
        public MissingCrewDialogViewModel() : base("Missing Crew", "Missing Crew")
        {
        }
       
        /// <summary>
        /// Property to hold tracker missing crew details
        /// </summary>
        public SpecialisedObservableCollection<TimesheetTrackerMissingCrewDetailsViewModel> MissingCrewList
        {
            get => _missingCrewList;
            set => Set(() => MissingCrewList, ref _missingCrewList, value);
        }

        /// <summary>
        /// Property to hold whether all crew has been selected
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
        /// Property to hold tracker detail
        /// </summary>
        public TimesheetTrackerSearchResponseViewModel TrackerDetails
        {
            get => _trackerDetails;
            set => Set(() => TrackerDetails, ref _trackerDetails, value);
        }

        /// <summary>
        /// Add crew comand
        /// </summary>
        public RelayCommand AddCrewCommand => _addCrewCommand 
            ??( _addCrewCommand = new RelayCommand(AddCrew, CanAddCrew));
        
        /// <summary>
        /// Method to raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCrewCommand != null)
            {
                _addCrewCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Refresh async 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Token
            var token = GetCurrentCancellationToken();

            // Parameters must be extracted first, because GetMissingCrewsAsync reads
            // TrackerDetails.PtkId and would throw on a null TrackerDetails.
            ExtractParameters(parameter);

            // Call to async method
            await GetMissingCrewsAsync(token);
        }


        #region Commands

        /// <summary>
        /// Method to add crew
        /// </summary>
        private async void AddCrew()
        {
            // Same test as CanAddCrew, repeated here because the command can be executed even when
            // CanExecute was not re-queried.
            if (MissingCrewList != null && MissingCrewList.Any() && MissingCrewList.SelectedItems != null && 
                MissingCrewList.SelectedItems.Any())
            {
                // AddCrew is async void, so an exception thrown by the save call is not observed
                // by any caller.
                var token = GetCurrentCancellationToken();

                // Selected Items
                var crewDetails = MissingCrewList.SelectedItems.Select(x => new TimesheetTrackerMissingCrewDetails
                {
                    CrewForeName = x.CrewForeName,
                    CrewMiddleName = x.CrewMiddleName,
                    CrewSurName = x.CrewSurName,
                    CrwId = x.CrwId,
                    DepartmentId = x.DepartmentId,
                    DepartmentName = x.DepartmentName,
                    DepartmentShortCode = x.DepartmentShortCode,
                    PpcId = x.PpcId,
                    RankDescription = x.RankDescription,
                    RankShortCode = x.RankShortCode,
                    RnkId = x.RnkId,
                    SetId = x.SetId,
                    SignOffDate = x.SignOffDate,
                    SignOnDate = x.SignOnDate,
                    Station = x.Station
                }).ToList();

                // Call to backend 
                await AddCrewAsync(crewDetails, token);

                // Close dialog
                CloseAfterSave();

                // Refresh grid
                if (RefreshGrid != null) RefreshGrid();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select a crew.");
            }
        }
        #endregion


        /// <summary>
        /// Method to add crew async
        /// </summary>
        /// <param name="crewDetails"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task AddCrewAsync(List<TimesheetTrackerMissingCrewDetails> crewDetails, 
            System.Threading.CancellationToken token)
        {
            // Mark as busy
            AddIsBusy();
            try
            { 
                // If the save is cancelled the exception is swallowed, and the dialog still closes
                // and the grid still refreshes afterwards.
                await VMService.DataService.GrossPayrollServiceCoreAPI.SaveTimesheetTrackerMissingCrew(TrackerDetails.PtkId, 
                    crewDetails, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary> 
        /// Method to check whther should be able to execute add crew
        /// </summary>
        /// <returns></returns>
        private bool CanAddCrew()
        {
            return MissingCrewList != null && MissingCrewList.Any() && MissingCrewList.SelectedItems != null && 
                    MissingCrewList.SelectedItems.Any();
        }

        /// <summary>
        /// Method to get missing crews
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetMissingCrewsAsync(System.Threading.CancellationToken token)
        {
            // Initialise missig crew list
            MissingCrewList = new SpecialisedObservableCollection<TimesheetTrackerMissingCrewDetailsViewModel>();

            // Missing crew details
            List<TimesheetTrackerMissingCrewDetails> missingCrew = null;

            // Mark as busy
            AddIsBusy();
            try
            {
                // On cancellation list stays null, leaving the dialog with an empty, but non-null,
                // crew list.
                missingCrew = await VMService.DataService.GrossPayrollServiceCoreAPI.GetTimesheetTrackerMissingCrew(TrackerDetails.PtkId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (missingCrew != null)
            {
                MissingCrewList.AddRange(missingCrew.Select(x => CreateVM(x)));
            }

            // Attach items selected
            MissingCrewList.OnSelectedItemsChanged += MissingCrewSelectedItemsChanged;
        }

        /// <summary>
        /// Mthod to monitor missing crew selected items changed
        /// </summary>
        private void MissingCrewSelectedItemsChanged()
        {
            RaiseCommandChanges();
        }


        #region Tree Related

        /// <summary>
        /// Method to create view model 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private TimesheetTrackerMissingCrewDetailsViewModel CreateVM(TimesheetTrackerMissingCrewDetails entity)
        {
            // Create
            var itemVm = new TimesheetTrackerMissingCrewDetailsViewModel(entity, NavigationContext);
            // Each row reports its own checkbox changes so the Add button re-evaluates per row,
            // not only on grid selection changes.
            itemVm.OnIsSelectedChanged += OnIsSelectedChanged;

            return itemVm;
        }

        /// <summary>
        /// Method to perform is selected changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIsSelectedChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to perform OnSelectAll Changed
        /// </summary>
        private void OnIsAllSelectedChanged()
        {
            // No null check: this relies on RefreshAsync having built MissingCrewList before the
            // select-all box can be toggled.
            MissingCrewList.ToList().ForEach(x => x.UpdateSelection(IsAllSelected));
        }


        /// <summary>
        /// Method to extract parameters
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dict = parameter as Dictionary<string, object>;

                if (dict != null)
                {
                    // Both keys must be present or the indexer throws; a value of the wrong type
                    // becomes null through "as".
                    RefreshGrid = dict["SelectedAction"] as Action;
                    TrackerDetails = dict["Details"] as TimesheetTrackerSearchResponseViewModel;
                }
            }
        }

        #endregion

        /// <summary>
        /// Method to cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Action
            RefreshGrid = null;

            if (TrackerDetails != null)
            {
                // TrackerDetails is passed in by the caller, yet it is cleaned up here, so the
                // caller should not keep using that instance after the dialog closes.
                TrackerDetails.Cleanup();
                TrackerDetails = null;
            }

            if (MissingCrewList != null)
            {
                // Unhook before Cleanup so the collection no longer holds a reference back to this
                // view model.
                MissingCrewList.OnSelectedItemsChanged -= MissingCrewSelectedItemsChanged;
                MissingCrewList.Cleanup();
                MissingCrewList = null;
            }

            _addCrewCommand = null;
        }
    }
}
