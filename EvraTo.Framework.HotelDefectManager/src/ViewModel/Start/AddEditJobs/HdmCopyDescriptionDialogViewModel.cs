/*
 * Drives a dialog where the user picks a job description and sends it back to whoever opened the
 * dialog. Refresh receives a dictionary of parameters and stores the vessel, parent and job type
 * ids. Once a vessel id is known, it builds the description list and subscribes to the list's
 * selection and job type events. Those events re-evaluate the Search and Select commands, so their
 * enabled state follows the list. Select publishes the chosen item through the default messenger,
 * using the parent id as token, and closes. Cleanup unsubscribes and releases the list and the
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Resource.Language;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    /// <summary>
    /// Represents HDM Copy Description Dialog View Model
    /// </summary>
    public class HdmCopyDescriptionDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Used as the messenger token in Select, so only receivers registered with this same id
        /// get the chosen description.
        /// </summary>
        private string _parentId;
        private string _jobTypeId;
        /// <summary>
        /// Without a non-blank vessel id, InitJobDescriptionList never builds the list, and Search
        /// and Select stay disabled.
        /// </summary>
        private string _vesselId;
        private HdmJobDescriptionCollectionViewModel _jobDescriptionList;
        private bool _hasJobDescription;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region Public Members

        public HdmJobDescriptionCollectionViewModel JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set
            {
                Set(() => JobDescriptionList, ref _jobDescriptionList, value);
            }
        }
        
        public bool HasJobDescription
        {
            get { return _hasJobDescription; }
            set
            {
                Set(() => HasJobDescription, ref _hasJobDescription, value);
            }
        }
        
        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are created on first access. Cleanup nulls the backing fields, so an
                // access after Cleanup creates a fresh command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }
        
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        #endregion

        #region Contructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public HdmCopyDescriptionDialogViewModel() : base("Copy Description", "Copy Description", null)
        {
            // Init job description list only in design mode for visual preview
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();

                JobDescriptionList = new HdmJobDescriptionCollectionViewModel();
                JobDescriptionList.JobName = "Supply";

                JobDescriptionList.Add(new Common.Module.ViewModelBase.HotelDefectJobDescriptionResponseViewModel(new Contracts.Custom.HotelDefectManager.HotelDefectJobDescriptionResponse()
                {
                    JobName = "Check of Alleyways,Doors,Stairs,etc",
                    JobType = "CHK001"
                }, context));

                // Preselecting the sample item gives the designer preview a selected row.
                JobDescriptionList.SelectedItem = JobDescriptionList.FirstOrDefault();
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Select command check
        /// </summary>
        private bool CanSelect()
        {
            // Re-checked whenever OnSelectedItemChanged or a job type change raises command
            // changes, so the button follows the list's selection.
            return JobDescriptionList != null && JobDescriptionList.SelectedItem != null;
        }

        /// <summary>
        /// Select command call back
        /// </summary>
        private void Select()
        {
            // When the base class's CanClose returns false, nothing is sent and the dialog stays
            // open.
            if (CanClose())
            {
                // Send back the selected item
                if (JobDescriptionList != null && JobDescriptionList.SelectedItem != null)
                    Messenger.Default.Send(JobDescriptionList.SelectedItem, _parentId);

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Search Command Callback
        /// </summary>
        protected void Search()
        {
            if (JobDescriptionList != null)
                JobDescriptionList.Refresh();
        }

        /// <summary>
        /// Search command check
        /// </summary>
        protected bool CanSearch()
        {
            // Search needs a selected job type. SelectedJobTypeChanged is wired to
            // RaiseCommandChanges, so this is re-evaluated as the job type changes.
            return JobDescriptionList != null && JobDescriptionList.SelectedJobType != null;
        }

        /// <summary>
        /// Clear Command Callback
        /// </summary>
        private void Clear()
        {
            if (JobDescriptionList != null)
            {
                // Only the search parameters are reset; the list is not refreshed here.
                JobDescriptionList.ResetSearchParameters();
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Extract the parameter object and set to private properties
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParamaters(object parameter)
        {
            // Any other parameter type is ignored and the previous ids stay. A missing key sets
            // its id to null, e.g. a dictionary with only VesselId clears ParentId and JobTypeId.
            if (parameter is Dictionary<string, object>)
            {
                var dict = parameter as Dictionary<string, object>;
                _vesselId = dict.ContainsKey("VesselId") ? Convert.ToString(dict["VesselId"]) : null;
                _parentId = dict.ContainsKey("ParentId") ? Convert.ToString(dict["ParentId"]) : null;

                _jobTypeId = dict.ContainsKey("JobTypeId") ? Convert.ToString(dict["JobTypeId"]) : null;
            }
        }

        /// <summary>
        /// Construct Job Description list object if it has not yet constructed
        /// </summary>
        private void InitJobDescriptionList()
        {
            // Once built, the list is kept: later Refresh calls with different ids do not rebuild
            // it.
            if (JobDescriptionList == null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                JobDescriptionList = new HdmJobDescriptionCollectionViewModel(NavigationContext, _vesselId, _jobTypeId);
                JobDescriptionList.SelectedItemChanged += OnSelectedItemChanged;
                JobDescriptionList.SelectedJobTypeChanged += RaiseCommandChanges;
            }

        }

        /// <summary>
        /// Call back for selected item changed
        /// </summary>
        private void OnSelectedItemChanged()
        {
            // Uses the same condition as CanSelect, exposed as a property for binding.
            HasJobDescription = JobDescriptionList != null && JobDescriptionList.SelectedItem != null;

            RaiseCommandChanges();
        }

        #endregion

        #region Overridden Methods
        /// <summary>
        /// Overridden <see cref="BaseImplementViewModel.Refresh"/>
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // Order matters: the ids must be extracted before the list is constructed from them.
            ExtractParamaters(parameter);
            InitJobDescriptionList();
        }

        public override void RaiseCommandChanges()
        {
            // Reading the properties creates the commands if absent, so both checks pass and both
            // commands are always notified.
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Overridden <see cref="BaseImplementViewModel.Cleanup"/>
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
                // Handlers are detached first so later events from the list no longer reach this
                // view model.
                JobDescriptionList.SelectedItemChanged -= OnSelectedItemChanged;
                JobDescriptionList.SelectedJobTypeChanged -= RaiseCommandChanges;
                JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
                JobDescriptionList.Cleanup();
                // Set through the property so bindings see the change; a later Refresh with a
                // vessel id builds a new list.
                JobDescriptionList = null;
            }

        }
        #endregion
    }
}
