/*
 * Lists a vessel's deleted hotel jobs and lets the user restore one by reopening it in the
 * add/edit jobs screen. Refresh reads the selected vessel and parent id from a parameter
 * dictionary, then starts loading the deleted jobs without awaiting the load. Loaded jobs are
 * wrapped in view models and the first one is selected, which enables the retrieve command.
 * Retrieving navigates with the selected job's system area and job id, then closes this dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Jobs
{
    public class HdmRetrieveJobsViewModel : BaseNavigationViewModel
    {
        #region Private backing fields

        private string _vesselId;
        private string _parentId;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<RetrieveJobDetailViewModel> _jobDescriptionList;
        /// <summary>
        /// Backs SelectedItem; RetrieveDeletedJob reads it directly.
        /// </summary>
        private RetrieveJobDetailViewModel _seletedItem;

        #endregion
        #region Public properties

        public SpecialisedObservableCollection<RetrieveJobDetailViewModel> JobDescriptionList { get { return _jobDescriptionList; } set { Set(() => JobDescriptionList, ref _jobDescriptionList, value); } }
        /// <summary>
        /// Changing the selection re-evaluates the retrieve command.
        /// </summary>
        public RetrieveJobDetailViewModel SelectedItem { get { return _seletedItem; } set { if (Set(() => SelectedItem, ref _seletedItem, value)) { RaiseCommandChanges(); } } }

        #endregion;

        #region Commands

        private RelayCommand _retrieveJobCommand;
        public RelayCommand RetrieveJobCommand { get { return _retrieveJobCommand ?? (_retrieveJobCommand = new RelayCommand(RetrieveDeletedJob, CanRetrieveDeletedJob)); } }

        #endregion

        #region Constructors

        public HdmRetrieveJobsViewModel() : base("Retrieve Job", "Retrieve Job", new ResourceIcon("DefectManagerGeometry"))
        {
            if (IsInDesignMode)
            {
                // Sample row for the designer only.
                JobDescriptionList = new SpecialisedObservableCollection<RetrieveJobDetailViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                JobDescriptionList.Add(new RetrieveJobDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    JobName = "Check of Alleyways,Doors,Stairs,etc",
                    SystemArea = "Alleyways, Internal Doors",
                    IntervalType = "Calendar or Multiple Counters",
                    DeletedBy = "Chief Engineer",
                    DeletedOn = DateTime.Now
                });
            }
        }

        #endregion

        #region Inherited Methods

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // The discard starts the load without awaiting it. Refresh returns at once and the
            // list is replaced once the call completes.
            _ = GetDeletedJobList(GetCurrentCancellationToken());
        }

        public override void RaiseCommandChanges()
        {
            _retrieveJobCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object> paramDictionary)
            {
                // The as casts give null for a wrong type, but both keys must be present. Without
                // a vessel, _vesselId keeps its previous value.
                _selectedVessel = paramDictionary["SelectedVessel"] as UserMenuItem;
                _parentId = paramDictionary["ParentId"] as string;
                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                }
            }
        }

        private async Task GetDeletedJobList(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<RetrieveJobDetail> jobDeletedList = null;
            try
            {
                // With no vessel id, no service call is made and the empty-list branch below runs.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    jobDeletedList = await VMService.DataService.VesselHDMService.GetDeletedHotelJobs(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result both end with an empty collection, so the view always has a
            // list to bind.
            if (jobDeletedList!=null && jobDeletedList.Any())
            {
                JobDescriptionList = new SpecialisedObservableCollection<RetrieveJobDetailViewModel>(NavigationContext, jobDeletedList.Select(x => 
                new RetrieveJobDetailViewModel(x, NavigationContext)));

                // Selecting the first job enables RetrieveJobCommand through the SelectedItem
                // setter.
                SelectedItem = JobDescriptionList.FirstOrDefault();
            }
            else
            {
                JobDescriptionList = new SpecialisedObservableCollection<RetrieveJobDetailViewModel>(NavigationContext);
            }
        }

        private bool CanRetrieveDeletedJob()
        {
            return SelectedItem != null;
        }

        private void RetrieveDeletedJob()
        {
            // Also checks the vessel, which CanRetrieveDeletedJob does not.
            if (_selectedVessel != null && _seletedItem != null)
            {
                    // A ComponentCategoryTreeResponse is built with only CategoryId set, from the
                    // job's system area id. The job id and the parent id are passed along with it.
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditJobs(_selectedVessel, new ComponentCategoryTreeResponse { CategoryId = SelectedItem.SystemAreaId }, SelectedItem.JobId, _parentId, false);
                CloseAfterSave();
            }
        }

        #endregion

        #region Cleanup Method

        public override void Cleanup()
        {
            
            // The list is cleaned up before the selection, and the selection setter then runs
            // RaiseCommandChanges while clearing it.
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
            if(_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            _retrieveJobCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
