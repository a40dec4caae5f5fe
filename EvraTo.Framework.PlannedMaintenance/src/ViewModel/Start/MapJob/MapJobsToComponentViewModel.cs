/*
 * A navigable view for choosing several jobs to map onto a component. Refresh reads filters and
 * IDs from the navigation parameter dictionary and builds a new job list from them. Search and
 * Clear pass straight through to that list. MapJobs collects the IDs of the ticked jobs,
 * broadcasts them through the MVVM Light Messenger using the parent ID as the token, and closes
 * the view. Cleanup detaches the list's handlers and drops the list, the commands and the
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MapJob
{
    public class MapJobsToComponentViewModel : BaseNavigationViewModel
    {
        #region Members

        public Action ValuesChanged;
        public Action ExternalChanges;
        private string _vesselId;
        private string _parentId;
        private List<string> _jobIds;
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private bool _isNoCounters;
        private List<string> _selectedJobIds;

        #endregion

        #region Properties

        private JobDetailsDescriptionScrollCollectionViewModel _jobDescriptionList;

        public JobDetailsDescriptionScrollCollectionViewModel JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set { Set(() => JobDescriptionList, ref _jobDescriptionList, value); }
        }

        #endregion

        #region Binding Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        private RelayCommand _mapJobsCommand;
        public RelayCommand MapJobsCommand
        {
            get { return _mapJobsCommand ?? (_mapJobsCommand = new RelayCommand(MapJobs, CanMapJobs)); }
        }


        #endregion

        #region Constructor

        public MapJobsToComponentViewModel()
            : base("Search Jobs", "Searches jobs that are to be mapped to the component.")
        {
            if (IsInDesignMode)
            {
                // do nothing at the moment
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// The parameter must be extracted first, because building the list reads the fields it
        /// fills. Each refresh creates a new list.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameter(parameter);
            InitialiseJobDescriptionList();
            base.Refresh(parameter);
        }

        #endregion

        #region Methods

        private void ExtractParameter(object parameter)
        {
            // If the parameter is not this dictionary, the fields keep their values from the
            // previous refresh. If it is, every key must be present, or the indexer throws
            // KeyNotFoundException. A null value gives an empty string for the IDs and false for
            // the flags. The job ID list becomes null if the stored value is not a List<string>.
            Dictionary<string, object> dict = parameter as Dictionary<string, object>;
            if (dict != null)
            {
                _vesselId = Convert.ToString(dict["VesselId"]);
                _parentId = Convert.ToString(dict["ParentId"]);
                _jobIds = dict["JobIdListKey"] as List<string>;
                _isRunningHours = Convert.ToBoolean(dict["IsRunningHoursKey"]);
                _isRevolution = Convert.ToBoolean(dict["IsRevolutionsKey"]);
                _isEvents = Convert.ToBoolean(dict["IsEventsKey"]);
                _isNoCounters = Convert.ToBoolean(dict["IsNoCounterKey"]);
            }
        }

        private void InitialiseJobDescriptionList()
        {
            JobDescriptionList = new JobDetailsDescriptionScrollCollectionViewModel(NavigationContext, _vesselId, string.Empty, _jobIds);
            JobDescriptionList.SetDataForMapJob(_isRunningHours,_isRevolution,_isEvents, _isNoCounters);
            JobDescriptionList.IsMapJob = true;
            JobDescriptionList.SelectedItemChanged += RaiseSearchCommandChanges;
            // The list raises ExternalChanges when something outside the selection changes, such
            // as a job being ticked, so that MapJobs can be re-enabled or disabled.
            JobDescriptionList.ExternalChanges += RaiseExternalChanges;
        }

        /// <summary>
        /// To track changes in input fields of dialog
        /// </summary>
        private void RaiseSearchCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged(); 
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Only MapJobsCommand is re-queried here, unlike the selection handler, which re-queries
        /// Search and the base commands.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (MapJobsCommand != null)
            {
                MapJobsCommand.RaiseCanExecuteChanged();
            }
        }
        

        protected void Search()
        {
            if (JobDescriptionList != null)
            {
                JobDescriptionList.SearchJob(); 
            }
        }

        private void Clear()
        {
            if (JobDescriptionList != null)
            {
                JobDescriptionList.ResetSearchParameters();
            }
        }

        protected bool CanSearch()
        {
            return JobDescriptionList != null && !string.IsNullOrWhiteSpace(JobDescriptionList.JobName);
        }
        private void MapJobs()
        {
            // Takes JobId from the entity of every ticked job, in list order. If no job is ticked,
            // the result is an empty list.
            _selectedJobIds = JobDescriptionList.Where(job => job.IsSelectedToAdd).Select(job => job.Entity.JobId).ToList();
            // Send with a token reaches only the recipients registered for List<string> under the
            // same parent ID, so other open views ignore it.
            Messenger.Default.Send(_selectedJobIds, _parentId);
            // The view closes right after broadcasting, once the selection has been sent.
            CloseAfterSave();
        }

        private bool CanMapJobs()
        {
            // Mapping is enabled only while at least one job in the list is ticked.
            return JobDescriptionList != null && JobDescriptionList.Any(job => job.IsSelectedToAdd);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Handlers are detached before the list is cleaned up. Commands and callbacks are cleared
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ClenaupObjects();
            CleanupCommands();
            CleanupActions();
            base.Cleanup();
        }

        private void ClenaupObjects()
        {
            if (_jobDescriptionList != null)
            {
                // Unsubscribing first means the list can no longer call back into this view after
                // it is dropped.
                _jobDescriptionList.SelectedItemChanged -= RaiseSearchCommandChanges;
                _jobDescriptionList.ExternalChanges -= RaiseExternalChanges;
                _jobDescriptionList.Cleanup();
                _jobDescriptionList = null;
            }
        }

        private void CleanupCommands()
        {
            // With the backing fields cleared, a later access to a command property would create a
            // fresh command.
            _searchCommand = null;
            _clearCommand = null;
            _mapJobsCommand = null;
        }

        private void CleanupActions()
        {
            // Clearing both callbacks releases any objects their delegates still refer to.
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
        }

        #endregion
    }
}
