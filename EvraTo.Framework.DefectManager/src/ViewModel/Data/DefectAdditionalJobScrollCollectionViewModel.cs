/*
 * Pages through the additional jobs of one vessel that can be mapped to a finding, filtered by job
 * name, job type, category, component and top system area. GetItems overrides the base scroll
 * collection to build each page from the current filter values, and SearchCommand starts a reload
 * after the filters change. Jobs whose ids were passed in as already mapped come back checked and
 * flagged on whichever page holds them. Messages tagged "IsJobMapped" are forwarded to
 * SelectionChanged, and Cleanup drops the delegates, commands and mapped list.
 */
namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.DefectManager;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Resources;

    /// <summary>
    /// The additional job model for mapping the job into a finding.
    /// </summary>
    public class DefectAdditionalJobScrollCollectionViewModel : BaseScrollCollection<DefectAdditionalJobViewModel>
    {
        #region Public Fields

        /// <summary>
        /// Gets or sets a delegate for selection change.
        /// </summary>
        public Action SelectionChanged;

        #endregion Public Fields

        #region Private Fields

        private string _vesselId;
        /// <summary>
        /// Ids of jobs already mapped, compared against each page's PwoId values. When it is null
        /// or empty, no job is pre-checked. Cleanup clears this same list object, so a caller still
        /// holding it sees it emptied.
        /// </summary>
        private List<string> _mappedJobs;
        private string _componentId;
        private string _categoryId;
        private string _topSystemAreaId;
        private string _jobName;
        private string _selectedJobTypeId;
        /// <summary>
        /// Both commands are created on first get and set back to null in Cleanup.
        /// </summary>
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets get or set component id.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return this._componentId;
            }

            set
            {
                // Changing a filter does not reload anything. The value is read by the next
                // GetItems call, for example after SearchCommand runs.
                this.Set(() => this.ComponentId, ref this._componentId, value);
            }
        }

        /// <summary>
        /// Gets or sets category id.
        /// </summary>
        public string CategoryId
        {
            get
            {
                return this._categoryId;
            }

            set
            {
                this.Set(() => this.CategoryId, ref this._categoryId, value);
            }
        }

        /// <summary>
        /// Gets or sets system area id.
        /// </summary>
        public string TopSystemAreaId
        {
            get
            {
                return this._topSystemAreaId;
            }

            set
            {
                this.Set(() => this.TopSystemAreaId, ref this._topSystemAreaId, value);
            }
        }

        /// <summary>
        /// Gets or sets job name.
        /// </summary>
        public string JobName
        {
            get
            {
                return this._jobName;
            }

            set
            {
                this.Set(() => this.JobName, ref this._jobName, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected job type id.
        /// </summary>
        public string SelectedJobTypeId
        {
            get
            {
                return this._selectedJobTypeId;
            }

            set
            {
                this.Set(() => this.SelectedJobTypeId, ref this._selectedJobTypeId, value);
            }
        }

        /// <summary>
        /// Gets search command.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return this._searchCommand ?? (this._searchCommand = new RelayCommand(this.SearchJob));
            }
        }

        /// <summary>
        /// Gets clear command.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return this._clearCommand ?? (this._clearCommand = new RelayCommand(this.ClearSearch));
            }
        }
        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectAdditionalJobScrollCollectionViewModel" /> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="vesselId">
        /// The vessel Id.
        /// </param>
        /// <param name="mappedJobs">
        /// The ids of the jobs already mapped.
        /// </param>
        public DefectAdditionalJobScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> mappedJobs) : base(context, false)
        {
            // Any message tagged "IsJobMapped" fires SelectionChanged through
            // GridSelectionChanged, and the bool payload is ignored.
            Messenger.Default.Register<bool>(this, "IsJobMapped", this.GridSelectionChanged);

            this.AutoPage = true;
            this._vesselId = vesselId;
            this._mappedJobs = mappedJobs;
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// The get additional job items.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// Additional job response.
        /// </returns>
        protected override async Task<ScrollResult<List<DefectAdditionalJobViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null if the call is cancelled, which leads to EmptyResult below.
            var result = default(PagedResponse<List<DefectAdditionalJob>>);
            // The base class supplies paging in request, and these filters travel beside it in a
            // CorePagedRequest with full-text search switched on. CategoryId goes into PgrId and
            // ComponentId into PtrId.
            var jobRequest = new DefectAdditionalJobRequest
            {
                IsFullTextSearch = true,
                JobName = this.JobName,
                JobTypeId = this.SelectedJobTypeId,
                PgrId = this.CategoryId,
                PtrId = this.ComponentId,
#pragma warning disable SA1025 // Code should not contain multiple whitespace in a row
                TopSystemAreaId = this.TopSystemAreaId,               
#pragma warning restore SA1025 // Code should not contain multiple whitespace in a row
                VesselId = this._vesselId
            };

            // Busy is lowered in finally, so cancellation or an exception from the API still
            // clears it. Only OperationCanceledException is swallowed.
            this.AddIsBusy();
            try
            {
                var corePagedRequest = new CorePagedRequest<DefectAdditionalJobRequest>(request, jobRequest);
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetAdditionalJobToMap(corePagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null response, a null list or an empty page gives EmptyResult rather than a result
            // with zero rows.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new DefectAdditionalJobViewModel(x, this.NavigationContext)).ToList();

                if (data != null && data.Any() && this._mappedJobs != null && this._mappedJobs.Any())
                {
                    // For each mapped id, the first job on this page with an equal PwoId is
                    // flagged as already mapped and checked. Example: mapped ids {A, C} and a page
                    // holding A and B marks only A, while C is not on this page and is skipped.
                    foreach (var mappedJobId in this._mappedJobs)
                    {
                        if (data.Any(x => x.PwoId.Equals(mappedJobId)))
                        {
                            var mappedJob = data.Where(x => x.PwoId.Equals(mappedJobId)).FirstOrDefault();

                            mappedJob.IsAlreadyMapped = true;
                            mappedJob.IsChecked = true;
                        }
                    }
                }

                // Total pages, total records, page size and page number are passed through from
                // the response unchanged.
                return new ScrollResult<List<DefectAdditionalJobViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<DefectAdditionalJobViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The bool value is not used, because the delegate takes no arguments.
        /// </summary>
        private void GridSelectionChanged(bool selectionValue)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged.Invoke();
            }
        }

        /// <summary>
        /// The search job.
        /// </summary>
        private void SearchJob()
        {
            // Search reloads through the base collection's Refresh. The filters are only read when
            // GetItems builds its request.
            this.Refresh();
        }

        /// <summary>
        /// Clear the search.
        /// </summary>
        private void ClearSearch()
        {
            // Resets only the job name and job type. Component, category and top system area keep
            // their values, and nothing is reloaded.
            this.JobName = null;
            this.SelectedJobTypeId = null;
        }

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Delegates and commands are dropped, and SelectedJobTypeId is the only filter reset
            // before the base cleanup runs last.
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }

            if (this._searchCommand != null)
            {
                this._searchCommand = null;
            }

            if (this._clearCommand != null)
            {
                this._clearCommand = null;
            }

            if (this.SelectedJobTypeId != null)
            {
                this.SelectedJobTypeId = null;
            }

            if (this._mappedJobs != null)
            {
                this._mappedJobs.Clear();
                this._mappedJobs = null;
            }

            base.Cleanup();
        }

        #endregion Protected Methods
    }
}
