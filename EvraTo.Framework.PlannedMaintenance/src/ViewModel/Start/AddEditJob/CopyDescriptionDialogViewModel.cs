/*
 * Runs a dialog that lets the user search job descriptions for a vessel and send either one
 * selected description or a set of checked jobs back to whoever opened it. Refresh reads the
 * opening parameters from a dictionary, builds the searchable description list and hooks its
 * selection change to update the command states. Search and Clear pass straight through to the
 * list. Select publishes the result through the MVVM Light messenger, using the parent id as the
 * token, so only a recipient registered with that token receives it. In map-job mode the title
 * changes and a list of the checked items is sent instead of the single selected item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Properties;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public class CopyDescriptionDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Messenger token taken from the "ParentId" parameter; Select sends its result under this
        /// token.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Job type from the parameters, passed to the description list to narrow its search.
        /// </summary>
        private string _jobTypeId;

        private JobDescriptionScrollCollectionViewModel _jobDescriptionList;
        public JobDescriptionScrollCollectionViewModel JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set { Set(() => JobDescriptionList, ref _jobDescriptionList, value); }
        }

        /// <summary>
        /// Chooses what Select sends: false sends the one SelectedItem, true sends every item whose
        /// IsSelected is set.
        /// </summary>
        private bool _isMapJob;
        public bool IsMapJob
        {
            get { return _isMapJob; }
            set { Set(() => IsMapJob, ref _isMapJob, value); }
        }

        /// <summary>
        /// Set to true the first time an item is selected; no code here sets it back to false.
        /// </summary>
        private bool _hasJobDescription;
        public bool HasJobDescription
        {
            get { return _hasJobDescription; }
            set { Set(() => HasJobDescription, ref _hasJobDescription, value); }
        }


        /// <summary>
        /// Commands are created on first access and cached, so the view and RaiseCommandChanges
        /// share the same instances.
        /// </summary>
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {

                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        /// <summary>
        /// Design-time constructor: fills the list with one sample map-job description and selects
        /// it so the layout can be previewed.
        /// </summary>
        public CopyDescriptionDialogViewModel() : base("Copy Description", "Copy Description", null)
        {
            if (IsInDesignMode)
            {
                var navigation = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                JobDescriptionList = new JobDescriptionScrollCollectionViewModel(navigation, "", "",null);
                JobDescriptionList.JobName = "Supply";
                IsMapJob = true;

                JobDescriptionList.Add(new JobDescriptionResponseViewModel(new JobDescriptionResponse()
                {
                    JobName = "Check of Alleyways,Doors,Stairs,etc",
                    JobType = "CHK001",
                    JobDescription = "Continuous Survey - Machinery:\n" +
                        "In accordance with Classification Society Rules and requirements,\n" +
                        "the component is to be opened up and surveyed by the attending Classification Surveyor at intervals not exceeding 60 months from\n" +
                        "the date of last survey.\n" +
                        "Main overhaul and/or inspection to be scheduled to coincide\n" +
                        "with Survey.\n" +
                        "In cases where the Chief Engineer is authorized tocarry out survey,\n" +
                        "then, details of overhaul, inspection, work done and spare parts\n" +
                        "used is tobe filled in the history section.\n" +
                        "Complete the appropriate Machinery Survey report. Confirmatory\n" +
                        "Surveys are to be arranged as required by the Classification\n" +
                        "Main overhaul and/or inspection to be scheduled to coincide\n" +
                        "with Survey.\n" +
                        "In cases where the Chief Engineer is authorized tocarry out survey,\n" +
                        "then, details of overhaul, inspection, work done and spare parts\n" +
                        "used is tobe filled in the history section.\n" +
                        "Complete the appropriate Machinery Survey report. Confirmatory\n" +
                        "Surveys are to be arranged as required by the Classification\n" +
                        "Society.",
                },navigation));

                JobDescriptionList.SelectedItem = JobDescriptionList.FirstOrDefault();
                JobDescriptionList.IsSelectAll = true;
                JobDescriptionList.IsMapJob = false;
            }
        }


        /// <summary>
        /// Enables Select only once a list exists and something is selected; RaiseCommandChanges
        /// re-evaluates this whenever the selection changes.
        /// </summary>
        private bool CanSelect()
        {
            return JobDescriptionList != null && JobDescriptionList.SelectedItem != null;
        }

        /// <summary>
        /// Nothing is sent or closed unless the base view model allows closing. If it does, the
        /// dialog closes even when there is nothing to send.
        /// </summary>
        private void Select()
        {
            if (base.CanClose())
            {
                if (JobDescriptionList != null && JobDescriptionList.SelectedItem != null)
                {
                    if (!this._isMapJob)
                    {
                        Messenger.Default.Send(JobDescriptionList.SelectedItem, this._parentId);
                    }
                    else
                    {                      
                        // Only the checked items are sent, so a map-job selection may be an empty
                        // list if nothing is ticked.
                        Messenger.Default.Send(JobDescriptionList.Where(x=>x.IsSelected).ToList(), this._parentId);
                    }
                }
                base.CloseAfterSave();
            }
        }

        protected void Search()
        {
            if (JobDescriptionList != null)
            {
                JobDescriptionList.SearchJob();
            }
        }
       
        /// <summary>
        /// Search needs a job type to be chosen in the list first.
        /// </summary>
        protected bool CanSearch()
        {
            return JobDescriptionList != null && JobDescriptionList.SelectedJobType != null;
        }

        private void Clear()
        {
            if (JobDescriptionList != null)
            {
                JobDescriptionList.ResetSearchParameters();
            }
        }
        /// <summary>
        /// The dictionary must contain the keys VesselId, ParentId, IsMapJobKey, JobTypeId and
        /// JobIdListKey. A missing key throws from the dictionary indexer, and IsMapJobKey must
        /// hold a bool or the cast throws. A parameter that is not a dictionary leaves the dialog
        /// with no list.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            AddIsBusy();
            var param = parameter as Dictionary<string, object>;
            var jobIdList = new List<string>();
            if (param != null)
            {
                var _vesselId = Convert.ToString(param["VesselId"]);
                _parentId = Convert.ToString(param["ParentId"]);
                IsMapJob = (bool)param["IsMapJobKey"];

                if(IsMapJob)
                {
                    Title = "Map Jobs";
                }

                _jobTypeId = Convert.ToString(param["JobTypeId"]);

                // A missing or non-list value becomes an empty list, so the collection always
                // receives a non-null job id list.
                jobIdList = param["JobIdListKey"] as List<string> ?? new List<string>();

                // With a blank vessel id no list is built, so Search and Select stay disabled.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    JobDescriptionList = new JobDescriptionScrollCollectionViewModel(NavigationContext, _vesselId, _jobTypeId,jobIdList);
                    JobDescriptionList.IsMapJob = IsMapJob;
                    // On each selection change, records that a description exists and refreshes
                    // the CanExecute state of Search and Select.
                    JobDescriptionList.SelectedItemChanged += () =>
                    {
                        if (JobDescriptionList.SelectedItem != null)
                        {
                            HasJobDescription = true;
                        }
                        RaiseCommandChanges();
                    };
                }

            }
            RemoveIsBusy();
        }

        /// <summary>
        /// The getters build the commands if needed, so both commands are always notified here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Drops the cached commands, then empties and cleans the description list before releasing
        /// it.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_selectCommand != null)
            {
                _selectCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (JobDescriptionList != null)
            {
                JobDescriptionList.SelectedItemChanged -= RaiseCommandChanges;
                JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
                JobDescriptionList.Cleanup();
                JobDescriptionList = null;
            }
        }
    }
}
