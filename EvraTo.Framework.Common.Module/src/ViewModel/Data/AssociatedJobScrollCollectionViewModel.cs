/*
 * Loads, page by page, the additional jobs that can be mapped for a vessel, and marks the jobs
 * that are already mapped. GetItems builds a request from the filter values and the vessel id,
 * calls the core vessel API, and wraps each returned job in a DefectAdditionalJobViewModel. The
 * Search command reloads the list through Refresh, and the Clear command only resets the job name
 * and job type. "IsJobMapped" messages from the default Messenger are passed on to the
 * SelectionChanged callback. Cleanup removes that registration and releases the mapped-job list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Services;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class AssociatedJobScrollCollectionViewModel : BaseScrollCollection<DefectAdditionalJobViewModel>
    {
        #region Private Fields

        private string _vesselId;
        /// <summary>
        /// Ids of the jobs already mapped, compared against each job's PwoId. The caller's list
        /// object is stored as is, not copied.
        /// </summary>
        private List<string> _mappedJobs;
        private string _componentId;
        private string _categoryId;
        private string _topSystemAreaId;
        private string _jobName;
        private string _selectedJobTypeId;

        #endregion

        #region Public Properties

        /// <summary>
        /// Public callback field that stays null until a consumer sets it. It is invoked for each
        /// "IsJobMapped" message.
        /// </summary>
        public Action SelectionChanged;
        public string ComponentId { get { return _componentId; } }
        public string CategoryId { get { return _categoryId; } }
        public string TopSystemAreaId { get { return _topSystemAreaId; } }
        public string JobName { get { return _jobName; } }
        /// <summary>
        /// Setting this does not raise a change notification. The new value is only used by the
        /// next GetItems call.
        /// </summary>
        public string SelectedJobTypeId { get { return _selectedJobTypeId; } set { _selectedJobTypeId = value; } }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchJob)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        #endregion

        #region Constructor

        public AssociatedJobScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> mappedJobs)
            : base(context, false)
        {
            // Registered with the "IsJobMapped" token. Cleanup must unregister with the same token
            // and handler so the messenger stops calling this instance.
            Messenger.Default.Register<bool>(this, "IsJobMapped", GridSelectionChanged);
            AutoPage = true;
            _vesselId = vesselId;
            _mappedJobs = mappedJobs;
        }

        public AssociatedJobScrollCollectionViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the request from the current filter fields each time, so a filter change takes
        /// effect on the next page load or refresh.
        /// </summary>
        protected override async Task<ScrollResult<List<DefectAdditionalJobViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            DefectAdditionalJobRequest jobRequest = new DefectAdditionalJobRequest()
            {
                IsFullTextSearch = true,
                JobName = JobName,
                JobTypeId = SelectedJobTypeId,
                PgrId = CategoryId,
                PtrId = ComponentId,
                TopSystemAreaId = TopSystemAreaId,
                VesselId = _vesselId
            };

            PagedResponse<List<DefectAdditionalJob>> result = null;
            // The busy marker is removed in finally, so the busy state is balanced even when the
            // call fails or is cancelled.
            AddIsBusy();
            try
            {
                CorePagedRequest<DefectAdditionalJobRequest> corerequest = new CorePagedRequest<DefectAdditionalJobRequest>(request, jobRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetAdditionalJobToMap(corerequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new DefectAdditionalJobViewModel(x, NavigationContext)).ToList();
                // Marking is done per page. For example, with mapped ids J1 and J3 and a page
                // holding J1 and J2, only J1 is flagged as mapped and checked. J3 is flagged when
                // its page loads.
                if (data != null && data.Any() && _mappedJobs != null && _mappedJobs.Any())
                {
                    foreach (var mappedJobId in _mappedJobs)
                    {
                        if (data.Any(x => x.PwoId.Equals(mappedJobId)))
                        {
                            // If several rows on the page share the same PwoId, only the first one
                            // is marked.
                            var mappedJob = data.Where(x => x.PwoId.Equals(mappedJobId)).FirstOrDefault();
                            mappedJob.IsAlreadyMapped = true;
                            mappedJob.IsChecked = true;
                        }
                    }
                }
                // The paging totals come from the service response, not from the number of rows
                // returned.
                return new ScrollResult<List<DefectAdditionalJobViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<DefectAdditionalJobViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The bool payload of the message is ignored. Only the callback is fired.
        /// </summary>
        private void GridSelectionChanged(bool selectionValue)
        {
            if (SelectionChanged != null)
                SelectionChanged();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Reloads from the first page with the search fields as they are.
        /// </summary>
        private void SearchJob()
        {
            Refresh();
        }

        /// <summary>
        /// Clears the job name and job type; no reload happens until Search is run.
        /// </summary>
        private void ClearSearch()
        {
            _jobName = null;
            _selectedJobTypeId = null;
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "IsJobMapped", GridSelectionChanged);

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            if (SelectedJobTypeId != null)
            {
                SelectedJobTypeId = null;
            }
            if (_mappedJobs != null)
            {
                // Clear empties the caller's list as well, because the same list object was stored
                // by the constructor.
                _mappedJobs.Clear();
                _mappedJobs = null;
            }
            base.Cleanup();
        }

        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            // GetItems reads _vesselId when it runs, so a new vessel only shows after the next
            // load.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
