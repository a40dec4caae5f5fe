/*
 * Lists the deleted jobs of a vessel and lets the user pick one to bring back. Refresh reads the
 * selected vessel and a parent id from a dictionary parameter, then starts the deleted-job load
 * without awaiting it. Loading selects the first job, and the selection setter re-evaluates the
 * retrieve command, so the command is enabled only while a job is selected. Running the command
 * opens the add/edit job screen for the selected job and closes this dialog. RetriveJob instead
 * posts a retrieve request and, on success, alerts the user and messages listeners registered
 * under the parent id.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

    public class RetrieveJobsViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Taken from the selected vessel's Identifier; while blank, GetDeletedJobList makes no
        /// service call and shows an empty list.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Used as the Messenger token in RetriveJob, so only recipients registered with this id
        /// receive the success flag.
        /// </summary>
        private string _parentId;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<RetrieveJobDetailViewModel> _jobDescriptionList;
        private RetrieveJobDetailViewModel _seletedItem;
        private RelayCommand _retrieveJobCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the detail list.
        /// </summary>
        public SpecialisedObservableCollection<RetrieveJobDetailViewModel> JobDescriptionList
        {
            get
            {
                return _jobDescriptionList;
            }
            set
            {
                Set(() => JobDescriptionList, ref _jobDescriptionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected deleted job.
        /// </summary>
        public RetrieveJobDetailViewModel SelectedItem
        {
            get
            {
                return _seletedItem;
            }
            set
            {
                // Set returns true only when the value actually changed, so command state is
                // re-evaluated only on a real selection change.
                if (Set(() => SelectedItem, ref _seletedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets the retrieve job command.
        /// </summary>
        public RelayCommand RetrieveJobCommand
        {
            get
            {
                // Created lazily on first access; Cleanup sets the field to null, so a later
                // access builds a new command.
                return this._retrieveJobCommand
                    ??
                    (this._retrieveJobCommand = new RelayCommand(
                        this.RetrieveDeletedJob,
                        this.CanRetrieveDeletedJob));
            }
        }



        #endregion Properties

        #region BaseViewModel

        /// <summary>
        /// Initializes a new instance of RetrieveJobsViewModel.
        /// </summary>
        public RetrieveJobsViewModel()
       : base("Retrieve Job", "Retrieve Job", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // Sample data for the designer only; at run time the list stays null until the first
            // load finishes.
            if (IsInDesignMode)
            {
                JobDescriptionList = new SpecialisedObservableCollection<RetrieveJobDetailViewModel>(Common.Services.Default.NavigationContext.DesignContext());

                JobDescriptionList.Add(new RetrieveJobDetailViewModel(Common.Services.Default.NavigationContext.DesignContext())
                {
                    JobName = "Check of Alleyways,Doors,Stairs,etc",
                    SystemArea = "Alleyways, Internal Doors",
                    IntervalType = "Calendar or Multiple Counters",
                    DeletedBy = "Chief Engineer",
                    DeletedOn = DateTime.Now
                });
            }
        }

        /// <summary>
        /// Loads the deleted job list.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The task is kept in a local and never awaited, so Refresh returns before the list is
            // loaded.
            ExtractParameters(parameter);
            Task task = GetDeletedJobList(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Raises the can execute changes of the commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The null check is needed because the command exists only after RetrieveJobCommand
            // has been read once.
            if (this._retrieveJobCommand != null)
            {
                this._retrieveJobCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion BaseViewModel

        #region Private Methods

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // The dictionary indexer throws KeyNotFoundException if either key is missing; if
            // SelectedVessel is not a UserMenuItem, _vesselId keeps its earlier value.
            Dictionary<string, object> dicParamerter = parameter as Dictionary<string, object>;
            if (dicParamerter != null)
            {
                _selectedVessel = dicParamerter["SelectedVessel"] as UserMenuItem;
                _parentId = dicParamerter["ParentId"] as string;

                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                }
            }
        }

        /// <summary>
        /// Gets the deleted job list.
        /// </summary>
        private async Task GetDeletedJobList(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<RetrieveJobDetail> jobDeletedList = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {

                    jobDeletedList = await VMService.DataService.VesselServiceCoreAPI.GetDeletedJobs(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or null result, including after cancellation, produces an empty collection
            // rather than null.
            if (jobDeletedList != null && jobDeletedList.Any())
            {
                JobDescriptionList = new SpecialisedObservableCollection<RetrieveJobDetailViewModel>(NavigationContext, jobDeletedList.Select(x => new RetrieveJobDetailViewModel(x, NavigationContext)));
                // Assigning through the property triggers RaiseCommandChanges, which enables the
                // retrieve command when a job exists.
                SelectedItem = JobDescriptionList.FirstOrDefault();
            }
            else
            {
                JobDescriptionList = new SpecialisedObservableCollection<RetrieveJobDetailViewModel>(NavigationContext);
                // Clearing the selection disables the retrieve command through the same setter
                // path.
                SelectedItem = null;
            }
        }

        private bool CanRetrieveDeletedJob()
        {
            return SelectedItem != null;
        }


        /// <summary>
        /// Retrieves the deleted job.
        /// </summary>       
        private void RetrieveDeletedJob()
        {
            // Checks the backing field, which always holds the same reference as SelectedItem; no
            // request is sent here, because the job id and system area id are handed to the
            // add/edit job navigation before the dialog closes.
            if (_selectedVessel != null && _seletedItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_selectedVessel.DisplayText, _selectedVessel.Identifier, SelectedItem.JobId, SelectedItem.SystemAreaId, ID, false, false, NavigationContext, true, false, false, false);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Retrive the deleted job.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        private async Task RetriveJob(CancellationToken cancellationToken)
        {
            // Only a successful response leads to the alert, the message and the close; a failed,
            // skipped or cancelled call leaves the dialog open with no message.
            AddIsBusy();
            UpdateResponse<bool> result = null;
            try
            {
                if (SelectedItem != null && !String.IsNullOrWhiteSpace(SelectedItem.JobId) && !String.IsNullOrWhiteSpace(_vesselId))
                {
                    RetrieveJobRequest request = new RetrieveJobRequest
                    {
                        JobId = SelectedItem.JobId,
                        VesselId = _vesselId,
                    };

                    result = await VMService.DataService.VesselServiceCoreAPI.RetrieveJob(request, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {

                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Job retrieved successfully.");
                // Sends the boolean success flag with _parentId as the token, reaching only
                // recipients registered for that token.
                Messenger.Default.Send(result.OperationSuccess, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Clears unused resources
        /// </summary>
        public override void Cleanup()
        {
            // The list is released before the selection; setting SelectedItem to null raises
            // RaiseCommandChanges while the command still exists, which is why the command field
            // is cleared last.
            if (JobDescriptionList != null)
            {
                JobDescriptionList.Cleanup();
                JobDescriptionList = null;
            }
            if (SelectedItem != null)
            {
                SelectedItem.Cleanup();
                SelectedItem = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            // Cleared only after SelectedItem is reset, so the setter's command refresh above
            // still reaches the existing command.
            _retrieveJobCommand = null;
            base.Cleanup();
        }

        #endregion Private Methods
    }
}
