using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls.GanttView;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// One job of the work basket, as a row of the list and as a bar of the Gantt chart. The job's
    /// data is wrapped in <see cref="WorkBasketJobDetail"/>; the bar runs from the given start to
    /// the given end, or over the job's due date when none is given.
    /// </summary>
    public class WorkBasketJobDetailViewModel : GanttTask, ICleanup
    {
        private WorkBasketDetailResponseViewModel _workBasketJobDetail;
        private JobStatus _jobStatus;
        private bool _isGradient;
        private bool _isSelected;
        private Action _selectionChanged;
        private Action<bool> _refreshList;

        /// <summary>
        /// The job's status comes from its work order status key; a key that no status has reads
        /// as a scheduled job.
        /// </summary>
        public WorkBasketJobDetailViewModel(INavigationContext context, WorkBasketDetailResponse workBasketDetails, string title, DateTime? startDate, DateTime? endDate, List<RecurrenceWorkBasketJobDetailViewModel> childList, Action selectionChanged, Action<bool> refreshList = null)
        {
            _workBasketJobDetail = workBasketDetails != null ? new WorkBasketDetailResponseViewModel(workBasketDetails, context) : null;
            _jobStatus = workBasketDetails != null ? workBasketDetails.WorkOrderStatusId.TryGetEnumById<JobStatus>() ?? default(JobStatus) : default(JobStatus);
            _selectionChanged = selectionChanged;
            _refreshList = refreshList;

            DateTime start = startDate ?? (workBasketDetails != null ? workBasketDetails.DueDate : null) ?? DateTime.Now.Date;
            Start = start;
            End = endDate ?? start;
            Title = title;
            Children = childList;
        }

        /// <summary>
        /// The job's data.
        /// </summary>
        public WorkBasketDetailResponseViewModel WorkBasketJobDetail
        {
            get { return _workBasketJobDetail; }
        }

        public JobStatus JobStatus
        {
            get { return _jobStatus; }
        }

        /// <summary>
        /// The child jobs shown under this one in the chart, if any.
        /// </summary>
        public List<RecurrenceWorkBasketJobDetailViewModel> Children { get; private set; }

        /// <summary>
        /// True for the shaded bar that spans an overdue, postponed or ranged stretch.
        /// </summary>
        public bool IsGradient
        {
            get { return _isGradient; }
            set { Set(() => IsGradient, ref _isGradient, value); }
        }

        /// <summary>
        /// Selecting or unselecting the job tells the owner, so that its commands are re-evaluated.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    _selectionChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Stamps the vessel the job belongs to onto the job's data.
        /// </summary>
        public void SetVesselDetails(string vesselId, string vesselName)
        {
            if (_workBasketJobDetail != null)
            {
                _workBasketJobDetail.VesselId = vesselId;
                _workBasketJobDetail.VesselName = vesselName;
            }
        }

        public virtual void Cleanup()
        {
            _selectionChanged = null;
            _refreshList = null;
            if (_workBasketJobDetail != null)
            {
                _workBasketJobDetail.Cleanup();
            }
        }

        /// <summary>
        /// Sets the field and raises the change when the value differs; returns whether it did.
        /// </summary>
        protected bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            OnPropertyChanged(propertyExpression);
            return true;
        }
    }
}
