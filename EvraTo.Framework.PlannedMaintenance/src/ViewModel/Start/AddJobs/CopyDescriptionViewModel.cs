/*
 * A dialog for choosing job descriptions to copy or map, hosting a
 * JobDetailsDescriptionScrollCollectionViewModel that does the searching. Refresh reads the
 * navigation parameters and builds that list for the vessel and job type. It also hooks the list's
 * selection change, so HasJobDescription and the command states follow the selected item. Select
 * sends either the single selected item (copy mode) or every checked item (map mode) through the
 * MvvmLight Messenger on the parent id token, then closes the dialog. Search and Clear do nothing
 * until Refresh has created the list.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class CopyDescriptionViewModel : BaseNavigationViewModel
    {
        private string _parentId;
        private string _jobTypeId;
        /// <summary>
        /// Created in Refresh; null until then, except in the designer.
        /// </summary>
        private JobDetailsDescriptionScrollCollectionViewModel _jobDescriptionList;
        /// <summary>
        /// Switches between copying one description and mapping several, and also retitles the
        /// dialog.
        /// </summary>
        private bool _isMapJob;
        /// <summary>
        /// Set true by a selection after Refresh; nothing here sets it back to false.
        /// </summary>
        private bool _hasJobDescription;
        /// <summary>
        /// Gets or sets JobDetailsDescriptionScrollCollectionViewModel .
        /// </summary>
        public JobDetailsDescriptionScrollCollectionViewModel JobDescriptionList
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

        public bool IsMapJob
        {
            get
            {
                return _isMapJob;
            }

            set
            {
                Set(() => IsMapJob, ref _isMapJob, value);
            }
        }

        public bool HasJobDescription
        {
            get
            {
                return _hasJobDescription;
            }

            set
            {
                Set(() => HasJobDescription, ref _hasJobDescription, value);
            }

        }

        /// <summary>
        /// Command for Search
        /// </summary>
        private RelayCommand _searchCommand;
        /// <summary>
        /// Gets the <see cref="SearchCommand"/>.
        /// </summary>
        /// <value>The search command</value>
        public RelayCommand SearchCommand
        {
            get
            {
                // Enabled only once the list exists and a job type is chosen in it.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        /// Command for Select
        /// </summary>
        private RelayCommand _selectCommand;
        /// <summary>
        /// Gets the <see cref="SelectCommand"/>.
        /// </summary>
        /// <value>The select command</value>
        public RelayCommand SelectCommand
        {
            get
            {
                // Enabled only when the list exists and has a selected item.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        /// <summary>
        /// Command for Clear
        /// </summary>
        private RelayCommand _clearCommand;
        /// <summary>
        /// Gets the <see cref="ClearCommand"/>.
        /// </summary>
        /// <value>The clear command</value>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        /// <summary>
        /// Test data
        /// </summary>
        public CopyDescriptionViewModel() : base("Copy Description", "Copy Description", null)
        {
            // Sample data is built only in the designer; at runtime the list stays null until
            // Refresh runs.
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                JobDescriptionList = new JobDetailsDescriptionScrollCollectionViewModel(context, "", "", null);
                JobDescriptionList.JobName = "Supply";
                IsMapJob = true;
                JobDescriptionList.Add(new JobDescriptionResponseViewModel(new JobDescriptionResponse()
                {
                    JobName = "Check of Alleyways,Doors,Stairs,etc",
                    JobType = "CHK001",
                    JobDescription = "Continuous Survey - Machinery:\nIn accordance with Classification Society Rules and requirements,\nthe component is to be opened up and surveyed by the attending Classification Surveyor at intervals not exceeding 60 months from\nthe date of last survey.\nMain overhaul and/or inspection to be scheduled to coincide\nwith Survey.\nIn cases where the Chief Engineer is authorized tocarry out survey,\nthen, details of overhaul, inspection, work done and spare parts\nused is tobe filled in the history section.\nComplete the appropriate Machinery Survey report. Confirmatory\nSurveys are to be arranged as required by the Classification\nMain overhaul and/or inspection to be scheduled to coincide\nwith Survey.\nIn cases where the Chief Engineer is authorized tocarry out survey,\nthen, details of overhaul, inspection, work done and spare parts\nused is tobe filled in the history section.\nComplete the appropriate Machinery Survey report. Confirmatory\nSurveys are to be arranged as required by the Classification\nSociety."
                }, context));
                JobDescriptionList.SelectedItem = JobDescriptionList.FirstOrDefault();
                JobDescriptionList.IsSelectAll = true;

                JobDescriptionList.IsMapJob = false;
            }
        }

        private bool CanSelect()
        {
            return (JobDescriptionList != null ? JobDescriptionList.SelectedItem != null : false);
        }

        private void Select()
        {
            // CanClose is a base-class check; if it fails, nothing is sent and the dialog stays
            // open.
            if (CanClose())
            {
                if (JobDescriptionList != null && JobDescriptionList.SelectedItem != null)
                {
                    // Copy mode sends one item and map mode sends a list, so recipients must
                    // register for the matching message type with the _parentId token.
                    if (_isMapJob==false)
                    {
                        Messenger.Default.Send<JobDescriptionResponseViewModel>(JobDescriptionList.SelectedItem, _parentId);    
                    }else
                    {
                        Messenger.Default.Send<List<JobDescriptionResponseViewModel>>(JobDescriptionList.Where(x=>x.IsSelected).ToList(), _parentId);    
                    }
                }

                // Closes after sending, or without sending when there is no list or no selected
                // item.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Search
        /// </summary>
        protected void Search()
        {
            if (JobDescriptionList != null)
            {
                JobDescriptionList.SearchJob();
            }
        }

        protected bool CanSearch()
        {
            return (JobDescriptionList != null ? JobDescriptionList.SelectedJobType != null: false);
        }

        private void Clear()
        {
            if (JobDescriptionList !=null)
            {
                // Resets the list's search fields only; results are not reloaded here.
                JobDescriptionList.ResetSearchParameters();
            }

        }
        #region Refresh

        /// <summary>
        /// Override refresh to display the selected record
        /// </summary>
        /// <param name="parameter">Parameter</param>
        protected override void Refresh(object parameter)
        {
            AddIsBusy();
            // Any parameter that is not a string-keyed dictionary leaves the dialog without a
            // list.
            Dictionary<string, object> navigationDictionary = parameter as Dictionary<string, object>;
            var jobIdList = new List<string>();
            if (navigationDictionary != null)
            {
                // The indexer reads VesselId, ParentId, IsMapJobKey, JobTypeId and JobIdListKey.
                // Each key must exist, or the indexer throws. IsMapJobKey must hold a bool, or the
                // cast throws. A null JobIdListKey value becomes an empty list.
                string vesselId = Convert.ToString(navigationDictionary["VesselId"]);

                _parentId = Convert.ToString(navigationDictionary["ParentId"]);
                IsMapJob = (bool)navigationDictionary["IsMapJobKey"];
                if(IsMapJob)
                {
                    Title = "Map Jobs";
                }
                _jobTypeId = Convert.ToString(navigationDictionary["JobTypeId"]);
                jobIdList = (List<string>)(navigationDictionary["JobIdListKey"] ?? new List<string>());
                // Without a vessel id no list is built, so Search and Select stay disabled.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    JobDescriptionList = new JobDetailsDescriptionScrollCollectionViewModel(NavigationContext, vesselId, _jobTypeId, jobIdList);
                    JobDescriptionList.IsMapJob = IsMapJob;
                    // Runs on every selection change of the list and re-evaluates both commands.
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
         #endregion  Refresh

        #region Raise Command
        /// <summary>
        /// Raise changes for all commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading the properties creates the commands if needed, so both are re-evaluated on
            // every call.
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
        #endregion
        /// <summary>
        /// Releases the three commands and the nested list; the list's items are cleaned and
        /// removed before the list itself is cleaned and dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if(_selectCommand != null)
            {
                _selectCommand=null;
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
