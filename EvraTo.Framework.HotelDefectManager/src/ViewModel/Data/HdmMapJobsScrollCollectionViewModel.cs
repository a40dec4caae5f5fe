/*
 * Loads pages of hotel defect jobs for one vessel, filtered by category or top system area, job
 * name, job type, interval type and criticality, and marks which jobs may be picked for mapping.
 * GetItems builds a HotelDefectJobRequest from the filter state on each page fetch. It wraps each
 * returned job in a view model wired back to SelectedItemChanged and sets its IsJobSelectable
 * through CheckIsJobSelectable. That check reads the excluded job ids given to the constructor and
 * the counter flags from SetDataForMapJob, so SetDataForMapJob should be called before a load for
 * its flags to apply. RefreshJobDetails and Search reload through the base Refresh, while a
 * criticality change only raises ExternalChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmMapJobsScrollCollectionViewModel : BaseScrollCollection<HotelDefectJobResponseViewModel>
    {
        #region Events
        /// <summary>
        /// Event to notify if any change in the detail page is made
        /// </summary>
        public Action SelectedItemChanged;

        /// <summary>
        /// Event to notify if any external changes are made
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Fields

        /// <summary>
        /// Category and top system area filters, set only by RefreshJobDetails; _categoryId is left
        /// null whenever a top system area id is present.
        /// </summary>
        private string _vesselId, _categoryId, _topsystemAreaId;
        /// <summary>
        /// Ids of jobs that are never selectable; this holds the caller's list by reference, so the
        /// Clear in Cleanup also empties the caller's list.
        /// </summary>
        private List<string> _jobIds;
        /// <summary>
        /// Counter flags used by CheckIsJobSelectable for Date, Always and OneTime jobs; all are
        /// false until SetDataForMapJob is called.
        /// </summary>
        bool _isRunningHours, _isRevolution, _isEvents;
        #endregion

        #region Properties

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        UserMenuItem _selectedVessel;

        /// <summary>
        /// Gets or sets JobName
        /// </summary>
        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }
        string _jobName;
        /// <summary>
        /// Gets or sets JobTypeId
        /// </summary>
        public string JobTypeId
        {
            get { return _jobTypeId; }
            set { Set(() => JobTypeId, ref _jobTypeId, value); }
        }
        string _jobTypeId;
        /// <summary>
        /// Gets or sets JobIntervalTypeId
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return _jobIntervalTypeId; }
            set { Set(() => JobIntervalTypeId, ref _jobIntervalTypeId, value); }
        }
        string _jobIntervalTypeId;

        /// <summary>
        /// Gets or sets SelectedCriticality
        /// </summary>
        public Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                // Set returns true only when the value differs, so assigning the same criticality
                // again does not raise ExternalChanges.
                if (Set(() => SelectedCriticality, ref _selectedCriticality, value))
                {
                    OnSelectedCriticalityChanged();
                }
            }
        }
        Criticality? _selectedCriticality;

        #endregion

        #region Constructor

        public HdmMapJobsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> jobIds)
               : base(context, false)
        {
            _vesselId = vesselId;
            _jobIds = jobIds;
        }

        #endregion

        /// <summary>
        /// Without a vessel id no request is made and an empty page is returned. A cancelled
        /// request is swallowed and leaves result null, so it also yields the empty result; the
        /// busy count is released in finally in every case.
        /// </summary>
        protected async override Task<ScrollResult<List<HotelDefectJobResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                PagedResponse<List<HotelDefectJobResponse>> result = null;

                var searchRequest = new HotelDefectJobRequest
                {
                    VesselId = _vesselId,
                    PgrId = _categoryId,
                    JobName = JobName,
                    TopSystemArea = _topsystemAreaId,
                    JobTypeId = JobTypeId,
                    JobIntervalTypeId = JobIntervalTypeId
                };

                // A null criticality sends no IsCritical filter; otherwise the enum's key value is
                // converted to a short.
                if (SelectedCriticality.HasValue)
                {
                    searchRequest.IsCritical = Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedCriticality.Value));
                }

                try
                {
                    result = await VMService.DataService.VesselHDMService.GetHotelDefectJobDetail(new CorePagedRequest<HotelDefectJobRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    // Every job view model reports its selection toggles through
                    // RaiseSelectedItemChanged, which forwards them to SelectedItemChanged
                    // subscribers.
                    var data = result.Result.Select(x => new HotelDefectJobResponseViewModel(x, NavigationContext)
                    {
                        IsSelectedChanged = RaiseSelectedItemChanged
                    }).ToList();

                    if (data != null && data.Any())
                    {
                        // Selectability is fixed at load time, so later changes to the counter
                        // flags or job ids only show after a reload.
                        data.ForEach(job => job.IsJobSelectable = CheckIsJobSelectable(job));
                    }

                    return new ScrollResult<List<HotelDefectJobResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<HotelDefectJobResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// To get the job for category
        /// </summary>
        /// <param name="selectedCategory">Category which is been selected</param>
        public void RefreshJobDetails(ComponentCategoryTreeResponseViewModel selectedCategory)
        {
            // When the node has a system area id, the filter uses the area only and drops the
            // category; otherwise it uses the category, and the area takes the node's blank SyaId.
            _categoryId = string.IsNullOrWhiteSpace(selectedCategory.SyaId) ? selectedCategory.CategoryId : null;
            _topsystemAreaId = selectedCategory.SyaId;

            Search();
        }

        #region Private Events

        void OnSelectedCriticalityChanged()
        {
            RaiseExternalChanges();
        }

        void RaiseExternalChanges()
        {
            if (ExternalChanges != null) ExternalChanges();
        }
              
        void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null) SelectedItemChanged();
        }

        /// <summary>
        /// A job already in _jobIds is never selectable. If a job's interval type matches none of
        /// the Date, Always and OneTime descriptions, it is selectable when its interval type is
        /// not blank. A job of one of those three types needs a non-blank counter whose flag is on.
        /// For example, a Date job with only RunningHoursCounter filled becomes selectable only
        /// after SetDataForMapJob(true, false, false) and a reload.
        /// </summary>
        private bool CheckIsJobSelectable(HotelDefectJobResponseViewModel job) 
        {
            return !_jobIds.Contains(job.JobId) &&
                    (job.JobIntervalType != ScheduleJobIntervalType.Date.GetDescription() && job.JobIntervalType != ScheduleJobIntervalType.Always.GetDescription() && job.JobIntervalType != ScheduleJobIntervalType.OneTime.GetDescription()
                    ? !string.IsNullOrWhiteSpace(job.JobIntervalType)
                    : (!string.IsNullOrWhiteSpace(job.EventCounter) && _isEvents) || (!string.IsNullOrWhiteSpace(job.RunningHoursCounter) && _isRunningHours)
                    || (!string.IsNullOrWhiteSpace(job.RevolutionCounter) && _isRevolution));
        }
        #endregion
        #region

        public void SetDataForMapJob(bool isRunningHours, bool isRevolution, bool isEvents)
        {
            _isEvents = isEvents;
            _isRunningHours = isRunningHours;
            _isRevolution = isRevolution;
        }

        /// <summary>
        /// To refresh the grid on search click
        /// </summary>
        public void Search()
        {
            Refresh();
        }

        /// <summary>
        /// To clear out all controls
        /// </summary>
        public void ResetSearchParameters()
        {
            JobName = null;
            JobTypeId = null;
            JobIntervalTypeId = null;
            // Reset uses Criticality.All rather than null, so IsCritical is still sent on the next
            // load, and it raises ExternalChanges if another criticality was selected.
            SelectedCriticality = Criticality.All;
        }

        /// <summary>
        /// Dispose all commands and unregister all messages
        /// </summary>
        public override void Cleanup()
        {
            SelectedItemChanged = null;
            ExternalChanges = null;
            _selectedVessel = null;
            // The backing fields are cleared directly, so no property change notification is
            // raised here.
            _selectedCriticality = null;
           
            if (_jobIds != null)
            {
                _jobIds.Clear();
                _jobIds = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
