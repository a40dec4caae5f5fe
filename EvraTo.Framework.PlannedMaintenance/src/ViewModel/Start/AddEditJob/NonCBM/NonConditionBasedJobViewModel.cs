/*
 * Backs a tab for editing a maintenance job that is not condition based, for one vessel and one
 * selected schedule task. The constructor takes the vessel id, the schedule task and a shared job
 * object, and listens to the shared object so the certification training grid can be shown or
 * hidden. Initialize starts a background load. The load first reads the vessel header to get its
 * currency, then passes the interval lookup lists into the schedule task. Two commands open the
 * spare-linking and certificate-linking screens, building their parameters from the schedule task
 * and the shared object. Cleanup tears down the task, the lookups, the shared object and the
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.NonCBM
{
    public class NonConditionBasedJobViewModel : BaseViewModel
    {
        #region Declaration
        /// <summary>
        /// Both commands are created lazily by their properties and reset to null in Cleanup.
        /// </summary>
        private RelayCommand _linkSpareCommand;
        private RelayCommand _linkCertificateDocumentCommand;
        /// <summary>
        /// Created on the first load and reused on later loads, with only its VesselId changed.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetails;
        /// <summary>
        /// Set only by the constructor; it feeds both the header load and the certificate
        /// navigation parameter.
        /// </summary>
        private string _vesselId;
        private bool _isJobCodeVisible;
        private ScheduleTaskViewModel _selectedScheduleTask;
        private List<Lookup> _departmentList;
        /// <summary>
        /// The calendar, counter and interval-type lists are handed to the schedule task by
        /// SetIntervalDetails, so they need to be assigned before that call if the dropdowns are to
        /// be filled.
        /// </summary>
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private string _vesselCurrency;
        private bool _showCertificationTrainingGrid;
        /// <summary>
        /// JobId, SystemAreaId and JobType are read through their fields by
        /// LinkCertificateDocument; a blank system area or job type there falls back to the
        /// schedule task or the shared object.
        /// </summary>
        private string _jobId;
        private string _systemAreaId;
        private string _jobType;
        private MaintenanceJobViewModel _sharedObject;
        #endregion

        #region Command
        public RelayCommand LinkSpareCommand
        {
            get
            {
                // RelayCommand calls CanNavigateLinkSpare to decide whether the command is
                // enabled, so NavigateLinkSpare runs only when a non-deleted task with a PtrId is
                // selected.
                return this._linkSpareCommand ?? (this._linkSpareCommand = new RelayCommand(this.NavigateLinkSpare, this.CanNavigateLinkSpare));
            }
        }

        public RelayCommand LinkCertificateDocumentCommand
        {
            get
            {
                return this._linkCertificateDocumentCommand ?? (this._linkCertificateDocumentCommand = new RelayCommand(this.LinkCertificateDocument, this.CanLinkCertificateDocument));
            }
        }
        #endregion

        #region Properties
        public bool IsJobCodeVisible
        {
            get
            {
                return this._isJobCodeVisible;
            }
            set
            {
                this.Set(() => IsJobCodeVisible, ref this._isJobCodeVisible, value);
            }
        }

        public ScheduleTaskViewModel SelectedScheduleTask
        {
            get
            {
                return this._selectedScheduleTask;
            }
            set
            {
                this.Set(() => SelectedScheduleTask, ref this._selectedScheduleTask, value);
            }
        }

        public List<Lookup> DepartmentList
        {
            get
            {
                return this._departmentList;
            }
            set
            {
                this.Set(() => DepartmentList, ref this._departmentList, value);
            }
        }

        public List<Lookup> CalendarBasedList
        {
            get
            {
                return this._calendarBasedList;
            }
            set
            {
                this.Set(() => CalendarBasedList, ref this._calendarBasedList, value);
            }
        }

        public List<Lookup> CounterBasedList
        {
            get
            {
                return this._counterBasedList;
            }
            set
            {
                this.Set(() => CounterBasedList, ref this._counterBasedList, value);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get
            {
                return this._jobIntervalTypeList;
            }
            set
            {
                this.Set(() => JobIntervalTypeList, ref this._jobIntervalTypeList, value);
            }
        }

        public string VesselCurrency
        {
            get
            {
                return this._vesselCurrency;
            }
            set
            {
                this.Set(() => VesselCurrency, ref this._vesselCurrency, value);
            }
        }

        public bool ShowCertificationTrainingGrid
        {
            get
            {
                return this._showCertificationTrainingGrid;
            }
            set
            {
                this.Set(() => ShowCertificationTrainingGrid, ref this._showCertificationTrainingGrid, value);
            }
        }

        public string JobId
        {
            get
            {
                return this._jobId;
            }
            set
            {
                this.Set(() => JobId, ref this._jobId, value);
            }
        }

        public string SystemAreaId
        {
            get
            {
                return this._systemAreaId;
            }
            set
            {
                this.Set(() => SystemAreaId, ref this._systemAreaId, value);
            }
        }

        public string JobType
        {
            get
            {
                return this._jobType;
            }
            set
            {
                this.Set(() => JobType, ref this._jobType, value);
            }
        }

        public MaintenanceJobViewModel SharedObject
        {
            get { return this._sharedObject; }
            set { this.Set(() => SharedObject, ref this._sharedObject, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The schedule task is stored in its field, so no change notification is raised during
        /// construction, while SharedObject goes through its setter.
        /// </summary>
        public NonConditionBasedJobViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string vesselId, ScheduleTaskViewModel selectedScheduleTask, MaintenanceJobViewModel sharedObject)
            : base(navigtionContext)
        {
            _selectedScheduleTask = selectedScheduleTask;
            _vesselId = vesselId;
            this.SharedObject = sharedObject;

            if (this.SharedObject != null)
            {
                // Each change of the certification-required flag on the shared object is copied
                // into ShowCertificationTrainingGrid.
                this.SharedObject.OnCertificationRequiredChanged += SetCertificationGridVisibility;
            }
        }

        /// <summary>
        /// Initializes a new instance of the NonConditionBasedJobViewModel class for design-time.
        /// </summary>
        public NonConditionBasedJobViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Parameterless constructor for the designer, which passes a design navigation context
            // to the base class.
            if (base.IsInDesignMode)
            {
                NavigationContext.DesignContext();
            }

        }
        #endregion

        #region Methods

        private void SetCertificationGridVisibility(bool showGrid)
        {
            ShowCertificationTrainingGrid = showGrid;
        }

        private bool CanLinkCertificateDocument()
        {
            return true;
        }

        private void LinkCertificateDocument()
        {
            // If _systemAreaId is blank and a task is selected, the task's PgrId is sent instead.
            // With no task selected, the blank value is sent unchanged. Mapped certificates are
            // filtered to those not deleted. The list is null when there is no task or when its
            // list is null or empty. A list holding only deleted entries yields an empty list
            // rather than null.
            var navParameter = new CertificateDocumentNavigationParameter
            {
                SystemAreaId = string.IsNullOrWhiteSpace(this._systemAreaId) && this.SelectedScheduleTask != null ? this.SelectedScheduleTask.PgrId : this._systemAreaId,
                JobId = this._jobId,
                VesselId = this._vesselId,
                JobName = this.SharedObject != null ? this.SharedObject.JobName : null,
                JobType = string.IsNullOrWhiteSpace(this._jobType) && this.SharedObject != null ? this.SharedObject.JobTypeName : this._jobType,
                JobSubTypeName = this.SharedObject != null ? this.SharedObject.JobSubTypeName : null,
                IsEnableGroupType = false,
                ParentId = this.SelectedScheduleTask != null ? this.SelectedScheduleTask.ID : null,
                MappedCertificateDocumentsList = this.SelectedScheduleTask != null && this.SelectedScheduleTask.MappedCertificatesList != null && this.SelectedScheduleTask.MappedCertificatesList.Any() ? this.SelectedScheduleTask.MappedCertificatesList.Where(x => x.IsDeleted == false).ToList() : null
            };

            this.VMService.ModuleNavigationService.Common.NavigateToLinkCertificateDocument(this.NavigationContext, navParameter);
        }

        /// <summary>
        /// Steps run in order: the task first sets its interval type, then fills its dropdowns from
        /// the three lookup lists, and only loads stored interval values when its entity has at
        /// least one. Does nothing when no task is selected.
        /// </summary>
        public void SetIntervalDetails()
        {
            if (this.SelectedScheduleTask != null)
            {
                this.SelectedScheduleTask.SetJobIntervalType();
                this.SelectedScheduleTask.SetIntervalTypeDropDowns(this.CalendarBasedList, this.CounterBasedList, this.JobIntervalTypeList);
                if (this.SelectedScheduleTask.Entity != null && this.SelectedScheduleTask.Entity.TaskIntervalValues != null && this.SelectedScheduleTask.Entity.TaskIntervalValues.Any())
                {
                    this.SelectedScheduleTask.SetScheduleTaskIntervalValues();
                }
            }
        }

        private bool CanNavigateLinkSpare()
        {
            // Enabled only for a selected task that has a non-blank PtrId and is not marked
            // deleted.
            return (this.SelectedScheduleTask != null && !string.IsNullOrWhiteSpace(this.SelectedScheduleTask.PtrId) && this.SelectedScheduleTask.IsDeleted == false);
        }

        private void NavigateLinkSpare()
        {
            // Collects the part ids of spares not marked deleted, which the link screen receives.
            // It stays empty when the spares list is null or every spare is deleted.
            List<string> listToBind = new List<string>();

            if (SelectedScheduleTask.SparesList != null && SelectedScheduleTask.SparesList.Any(spare => !spare.IsDeleted))
            {
                listToBind.AddRange((SelectedScheduleTask.SparesList.Where(spare => !spare.IsDeleted)).Select(spare => spare.PartId).ToList());
            }

            // SelectedScheduleTask is dereferenced without a null check here, which relies on
            // CanNavigateLinkSpare having been true.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkSpare(this.NavigationContext, SelectedScheduleTask.VesselId, SelectedScheduleTask.PtrId, SelectedScheduleTask.PtrId, listToBind, false, false);
        }

        public void Initialize()
        {
            // The task is discarded, so the caller does not wait for the load and does not see any
            // exception it raises.
            _ = this.GetData();
        }

        private async Task GetData()
        {
            // Interval details are set only after the header refresh has finished. If the refresh
            // throws, SetIntervalDetails is not reached.
            await this.GetVesselHeaderDetail(_vesselId);
            this.SetIntervalDetails();
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (this._vesselHeaderDetails == null)
            {
                // Built with this view model's ID and navigation context, and created only once
                // per instance.
                this._vesselHeaderDetails = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this._vesselHeaderDetails.VesselId = vesselId;

            // The busy indicator is raised around the refresh, and the finally block lowers it
            // even when the refresh throws.
            this.AddIsBusy();
            try
            {
                await this._vesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Currency is updated only when the refresh produced vessel details; otherwise the
            // previous VesselCurrency value stays in place.
            if (this._vesselHeaderDetails != null && this._vesselHeaderDetails.VesselDetail != null)
            {
                this.VesselCurrency = this._vesselHeaderDetails.VesselDetail.VesselCurrency;
            }
        }

        /// <summary>
        /// Each child is cleaned up before its property is set to null. Nulling the command fields
        /// means a later access through the properties would build new commands. The base cleanup
        /// runs last, after this class's own state has been released.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SelectedScheduleTask != null)
            {
                // Cleanup on the task runs before the reference is dropped, so the task can
                // release its own resources.
                this.SelectedScheduleTask.Cleanup();
                this.SelectedScheduleTask = null;
            }

            if (DepartmentList != null)
            {
                // The list is cleared before being dropped, which empties it for any other holder
                // of the same instance as well.
                this.DepartmentList.Clear();
                this.DepartmentList = null;
            }

            if (this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                this.SharedObject = null;
            }

            this._linkSpareCommand = null;
            this._linkCertificateDocumentCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
