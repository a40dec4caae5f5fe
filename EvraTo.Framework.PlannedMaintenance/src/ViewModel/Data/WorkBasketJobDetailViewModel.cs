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
    /// One work basket job as a bar of the Gantt view. It wraps the job's response in a
    /// WorkBasketDetailResponseViewModel, spans the given start and end dates, and hands the
    /// selection and list refresh callbacks on to the wrapped job.
    /// </summary>
    public class WorkBasketJobDetailViewModel : GanttTask, ICleanup
    {
        private WorkBasketDetailResponseViewModel _workBasketJobDetail;
        private Action<bool> _refreshList;
        private bool _isGradient;

        /// <summary>
        /// Start and end default to DateTime.MinValue when not given. A null title takes the job
        /// name. The selection callback runs when the job's checked state changes, and the
        /// refresh callback runs with true once a linked requisition has been saved.
        /// </summary>
        public WorkBasketJobDetailViewModel(INavigationContext context, WorkBasketDetailResponse workBasketDetails, string title, DateTime? startDate, DateTime? endDate, List<RecurrenceWorkBasketJobDetailViewModel> childList, Action selectionChanged, Action<bool> refreshList = null)
        {
            NavigationContext = context;
            _refreshList = refreshList;
            _workBasketJobDetail = new WorkBasketDetailResponseViewModel(workBasketDetails, context);
            _workBasketJobDetail.IsCheckedChanged = selectionChanged;
            if (refreshList != null)
            {
                _workBasketJobDetail.RefreshListAfterLinkAction = () => _refreshList(true);
            }

            Title = title ?? (workBasketDetails != null ? workBasketDetails.JobName : null);
            Start = startDate.GetValueOrDefault();
            End = endDate.GetValueOrDefault();
            Children = childList ?? new List<RecurrenceWorkBasketJobDetailViewModel>();
        }

        public INavigationContext NavigationContext { get; private set; }

        /// <summary>
        /// The child jobs given at construction; empty when none were given.
        /// </summary>
        public List<RecurrenceWorkBasketJobDetailViewModel> Children { get; private set; }

        public WorkBasketDetailResponseViewModel WorkBasketJobDetail
        {
            get { return _workBasketJobDetail; }
            set { Set(() => WorkBasketJobDetail, ref _workBasketJobDetail, value); }
        }

        /// <summary>
        /// The job status whose key is the job's work order status id. A job without a known
        /// status reads as a scheduled job.
        /// </summary>
        public JobStatus JobStatus
        {
            get
            {
                var statusId = _workBasketJobDetail != null ? _workBasketJobDetail.WorkOrderStatusId : null;
                return string.IsNullOrWhiteSpace(statusId) ? JobStatus.ScheduledJob : statusId.TryGetEnumById<JobStatus>().GetValueOrDefault(JobStatus.ScheduledJob);
            }
        }

        /// <summary>
        /// Marks the bar of an overdue span, drawn with a gradient rather than solid.
        /// </summary>
        public bool IsGradient
        {
            get { return _isGradient; }
            set { Set(() => IsGradient, ref _isGradient, value); }
        }

        /// <summary>
        /// Puts the vessel's id and display name on the wrapped job.
        /// </summary>
        public void SetVesselDetails(string vesselId, string vesselName)
        {
            if (_workBasketJobDetail != null)
            {
                _workBasketJobDetail.VesselId = vesselId;
                _workBasketJobDetail.VesselName = vesselName;
            }
        }

        /// <summary>
        /// Sets the field and raises PropertyChanged when the value differs; returns whether it
        /// changed.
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

        /// <summary>
        /// Cleans up the wrapped job, which also drops its callbacks, and lets go of the refresh
        /// callback.
        /// </summary>
        public virtual void Cleanup()
        {
            if (_workBasketJobDetail != null)
            {
                _workBasketJobDetail.Cleanup();
            }

            _refreshList = null;
        }
        private JobStatus _jobStatus;
        private bool _isSelected;
        private Action _selectionChanged;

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
    }
}
