/*
 * Shows the "LINK JOB" tab of a review request, listing the jobs linked to it in a
 * CommonLinkJobMaintainerCollectionViewModel. Refresh reads the linked job id from a
 * PMSNavigationParameter, creates the collection once, records the current vessel user and starts
 * loading that job's details in the background. Each change reported by the collection goes to the
 * owner through OnRaiseActionChange and then updates LinkJobsCount. Validate requires at least one
 * linked job that is not deleted.
 */
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Unity;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkJobMaintainer;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Contracts.Base;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class ReviewRequestLinkJobTabViewModel : TabItemViewModel
    {
        #region Variables

        private string _requestId;
        private string _vesselId;
        private string _linkJobId;
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        private bool _isInViewMode;
        private string _remark;
        private CommonLinkJobMaintainerCollectionViewModel _linkjobs;
        private VesselUserMain _currentUser;

        private int _linkJobsCount;

        #endregion

        #region Properties

        /// <summary>
        /// Callback set by the owner; it is invoked at the end of Refresh and after each change in
        /// the linked-job collection, and cleared in Cleanup.
        /// </summary>
        public Action OnRaiseActionChange { set; get; }

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }

            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        /// <summary>
        /// Marks the tab dirty only when the remark text actually changes.
        /// </summary>
        public string Remarks
        {
            get
            {
                return _remark;
            }

            set
            {
                if (Set(() => Remarks, ref _remark, value))
                    AddIsDirty();
            }
        }

        public CommonLinkJobMaintainerCollectionViewModel LinkJobs
        {
            get
            {
                return _linkjobs;
            }

            set
            {
                Set(() => LinkJobs, ref _linkjobs, value);
            }
        }

        public VesselUserMain CurrentUser
        {
            get
            {
                return _currentUser;
            }

            set
            {
                Set(() => CurrentUser, ref _currentUser, value);
            }
        }

        public int LinkJobsCount
        {
            get
            {
                return _linkJobsCount;
            }

            set
            {
                Set(() => LinkJobsCount, ref _linkJobsCount, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The view-mode flag is stored in the field directly and its change is raised by hand.
        /// </summary>
        public ReviewRequestLinkJobTabViewModel(INavigationContext navigationContext, string requestId, string vesselId, bool isInViewMode) : base(navigationContext, "LINK JOB", true, true)
        {
            _requestId = requestId;
            _vesselId = vesselId;
            _isInViewMode = isInViewMode;

            RaisePropertyChanged(() => IsInViewMode);
        } 
        #endregion

        #region Methods
        /// <summary>
        /// A parameter of any other type leaves the previously stored linked job id in place.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                var p = (PMSNavigationParameter)parameter;
                if (p != null)
                {
                    _linkJobId = p.LinkedJobId;
                }
            }

            // The collection is created only on the first refresh, so later refreshes add to the
            // same list.
            InitLinkCollection();
            InitCurrentUser();
            var cancellationToken = GetCurrentCancellationToken();
            // The detail load is not awaited, so OnRaiseActionChange below fires before the job
            // has been added.
            if (!string.IsNullOrWhiteSpace(_linkJobId))
                _ = GetJobDetailAsync(cancellationToken);

            OnRaiseActionChange?.Invoke();

        }

        /// <summary>
        /// For example, a list holding two jobs that are both IsDeleted fails with a warning, while
        /// a collection that was never created passes.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (_linkjobs != null && !_linkjobs.Any(x => !x.IsDeleted))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please link at least one job.");
            }

            return isValid;
        }

        private void InitLinkCollection()
        {
            if (LinkJobs == null)
            {
                LinkJobs = new CommonLinkJobMaintainerCollectionViewModel(NavigationContext);
                // Changes in the collection go through RaiseActionChange, which tells the owner
                // and then recounts.
                LinkJobs.OnRaiseActionChange = RaiseActionChange;
            }

        }

        private void InitCurrentUser()
        {
            CurrentUser = VMService.ModuleService.VesselUserDetail;
        }

        private void RaiseActionChange()
        {
            if (null != OnRaiseActionChange)
            {
                OnRaiseActionChange.Invoke();
            }

            SetCount();
        }

        private void SetCount()
        {
            // Counts only jobs not flagged deleted; for example, three items with one deleted give
            // 2, and an empty or missing collection gives 0.
            LinkJobsCount = _linkjobs != null && _linkjobs.Any() ? _linkjobs.Count(x => !x.IsDeleted) : 0;
        }

        private async Task GetJobDetailAsync(CancellationToken Token)
        {

            await GetJobDetails(Token);


        }

        /// <summary>
        /// A cancelled request leaves jobDetails null, so nothing is added, but the count is still
        /// recalculated and the busy counter is released.
        /// </summary>
        async Task GetJobDetails(CancellationToken cancelToken)
        {
            AddIsBusy();

            GenericSearchJobResponse jobDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_linkJobId))
                {
                    jobDetails = await VMService.DataService.PMSLibraryService.GetGenericJobDetail(_linkJobId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobDetails != null && LinkJobs != null)
            {
                // The fetched job is wrapped in a view model and appended to the linked jobs.
                LinkJobs.Add(new GenericSearchJobResponseViewModel(jobDetails, NavigationContext));
            }
            SetCount();
        }


        /// <summary>
        /// Cleans up the collection and drops the owner's callback so this tab no longer calls back
        /// into it.
        /// </summary>
        public override void Cleanup()
        {
            
            if (_linkjobs != null)
            {
                _linkjobs.Cleanup();
                _linkjobs = null;
            }
            if (OnRaiseActionChange != null)
            {
                OnRaiseActionChange = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
